/*
 * Drives three transform components through PlayerLoop.RunFrame and checks the pose each leaves on
 * its own GameObject: a billboard that turns away from the main camera, copy and follow components
 * that take a target's position or rotation, and a rotation lock that undoes outside changes.
 * Every object made in a test is destroyed at its end, so the next test starts from an empty
 * scene.
 */
using UnityEngine;
using WelroRix.Unity.TransformUtility;
using Xunit;

namespace WelroRix.Tests
{
	public class TransformComponentTests
	{
		[Fact]
		public void BillboardRotation_FacesAwayFromTheMainCamera_OrStaysWithoutOne()
		{
			// Made before any camera exists, so the frame finds no main camera and the 30-degree
			// yaw must come through unchanged.
			BillboardRotation lonely = TestHost.Create<BillboardRotation>();
			lonely.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
			PlayerLoop.RunFrame(0.1f);
			TestHost.AssertNear(Quaternion.Euler(0f, 30f, 0f) * Vector3.forward, lonely.transform.rotation * Vector3.forward);

			// An inactive camera with the tag, made first, is not the main camera.
			GameObject goInactive = new GameObject("InactiveCamera", typeof(Camera)) { tag = "MainCamera" };
			goInactive.transform.position = new Vector3(-10f, 0f, 0f);
			goInactive.SetActive(false);
			Camera camera = new GameObject("MainCamera") { tag = "MainCamera" }.AddComponent<Camera>();
			camera.transform.position = new Vector3(10f, 0f, 0f);
			BillboardRotation billboard = TestHost.Create<BillboardRotation>();
			PlayerLoop.RunFrame(0.1f);
			// The billboard is at the origin and the camera at (10, 0, 0), so facing away means
			// forward (-1, 0, 0); had the inactive camera at (-10, 0, 0) been used, forward would
			// be (1, 0, 0).
			TestHost.AssertNear(new Vector3(-1f, 0f, 0f), billboard.transform.rotation * Vector3.forward);
			camera.transform.position = new Vector3(0f, 0f, -10f);
			PlayerLoop.RunFrame(0.1f);
			// Moving the camera to (0, 0, -10) turns the billboard to +z on the next frame, so the
			// facing is worked out again each frame.
			TestHost.AssertNear(Vector3.forward, billboard.transform.rotation * Vector3.forward);
			Object.DestroyImmediate(camera.gameObject);
			Object.DestroyImmediate(goInactive);
			Object.DestroyImmediate(billboard.gameObject);
			Object.DestroyImmediate(lonely.gameObject);
		}

		[Fact]
		public void CopyAndFollowComponents_CopyTheirTargetsInLateUpdate()
		{
			Transform tTarget = new GameObject("Target").transform;
			tTarget.SetPositionAndRotation(new Vector3(1f, 2f, 3f), Quaternion.Euler(0f, 90f, 0f));
			CopyPositionAndRotation copyBoth = TestHost.Create<CopyPositionAndRotation>(("m_tPositionTarget", tTarget), ("m_tRotationTarget", tTarget));
			CopyPositionAndRotation copyPosition = TestHost.Create<CopyPositionAndRotation>(("m_tPositionTarget", tTarget));
			// copyPosition has only a position target and copyRotation only a rotation target, so
			// each keeps the origin or identity rotation it was created with for the other half.
			CopyPositionAndRotation copyRotation = TestHost.Create<CopyPositionAndRotation>();
			copyRotation.SetTarget(null, tTarget);
			FollowTransform follow = TestHost.Create<FollowTransform>();
			follow.SetFollowTarget(tTarget);
			PlayerLoop.RunFrame(0.1f);

			Assert.Equal((tTarget.position, tTarget.rotation), (copyBoth.transform.position, copyBoth.transform.rotation));
			Assert.Equal((tTarget.position, Quaternion.identity), (copyPosition.transform.position, copyPosition.transform.rotation));
			Assert.Equal((Vector3.zero, tTarget.rotation), (copyRotation.transform.position, copyRotation.transform.rotation));
			Assert.Equal((tTarget.position, Quaternion.identity), (follow.transform.position, follow.transform.rotation));
			tTarget.position = new Vector3(-4f, 0f, 0f);
			PlayerLoop.RunFrame(0.1f);
			// After the target moves to (-4, 0, 0), the follower matches it on the next frame, so
			// it keeps tracking.
			Assert.Equal(tTarget.position, follow.transform.position);
			foreach (Component component in new Component[] { tTarget, copyBoth, copyPosition, copyRotation, follow })
			{
				Object.DestroyImmediate(component.gameObject);
			}
		}

		[Fact]
		public void TransformLockRotation_ReappliesItsRotation_LocalOrWorld()
		{
			Transform tParent = new GameObject("Parent").transform;
			tParent.rotation = Quaternion.Euler(0f, 90f, 0f);
			TransformLockRotation local = TestHost.Create<TransformLockRotation>(("m_v3Rotation", new Vector3(0f, 90f, 0f)));
			TransformLockRotation world = TestHost.Create<TransformLockRotation>(("m_v3Rotation", new Vector3(0f, 90f, 0f)), ("m_bLocalSpace", false));
			local.transform.SetParent(tParent);
			world.transform.SetParent(tParent);
			// The first frame runs with both locks already parented; the identity rotation written
			// next is the outside change the second frame must undo.
			PlayerLoop.RunFrame(0.1f);
			local.transform.rotation = Quaternion.identity;
			PlayerLoop.RunFrame(0.1f);

			// Local 90 under a parent at 90 faces back (-z); world 90 faces x.
			TestHost.AssertNear(new Vector3(0f, 0f, -1f), local.transform.rotation * Vector3.forward);
			TestHost.AssertNear(new Vector3(1f, 0f, 0f), world.transform.rotation * Vector3.forward);
			Object.DestroyImmediate(tParent.gameObject);
		}
	}
}
