/*
 * Tests the Transform and RectTransform extension methods in a live scene: child search and
 * end-of-frame destruction filtered by active state and component, coroutine tweens advanced one
 * frame at a time, and setters that change one axis of a position or scale. tMovedParent gives
 * children a parent that is moved, turned and scaled, so local and world results differ and each
 * expected value shows which space a method used.
 */
using System.Collections;
using UnityEngine;
using WelroRix.Unity.Extensions;
using Xunit;

namespace WelroRix.Tests
{
	public class TransformExtensionTests
	{
		/// <summary>
		/// An empty MonoBehaviour that exists only to run the tween coroutines through
		/// StartCoroutine.
		/// </summary>
		public class Runner : MonoBehaviour { }

		private static Transform tChild(Transform _tParent, string _strName, bool _bActive = true)
		{
			GameObject gameObject = new GameObject(_strName);
			gameObject.transform.SetParent(_tParent);
			// Parented before it is deactivated, so an inactive child still counts in its parent's
			// childCount.
			gameObject.SetActive(_bActive);
			return gameObject.transform;
		}

		/// <summary>A parent moved to (10, 0, 0), turned 90 degrees about y and scaled 2.</summary>
		private static Transform tMovedParent()
		{
			Transform tParent = new GameObject("Parent").transform;
			tParent.SetPositionAndRotation(new Vector3(10f, 0f, 0f), Quaternion.Euler(0f, 90f, 0f));
			tParent.localScale = Vector3.one * 2f;
			return tParent;
		}

		[Fact]
		public void DestroyAllChildren_ActiveOnlyOrAll_OrThoseWithAComponent_AndFindByName()
		{
			Transform tRoot = new GameObject("Root").transform;
			Transform tActive = tChild(tRoot, "Active");
			Transform tInactive = tChild(tRoot, "Inactive", false);
			Transform tNested = tChild(tActive, "Wanted");
			tChild(tInactive, "Wanted");
			// The search includes the transform it starts from. Of the two children named Wanted,
			// it returns the one under Active, which is child 0.
			Assert.Same(tRoot, tRoot.tFindChildByName("Root"));
			Assert.Same(tNested, tRoot.tFindChildByName("Wanted"));
			Assert.Null(tRoot.tFindChildByName("Missing"));

			tRoot.DestroyAllChildren();
			// Destruction waits for the end of the frame, so both children are still counted until
			// RunFrame.
			Assert.Equal(2, tRoot.childCount);
			PlayerLoop.RunFrame(0.1f);
			Assert.Same(tInactive, tRoot.GetChild(0));
			// Unity's overloaded == reports the destroyed child as null, even though the C#
			// reference itself is not null.
			Assert.True(tNested == null);

			Transform tCollider = tChild(tRoot, "WithCollider", false);
			tCollider.gameObject.AddComponent<BoxCollider>();
			tRoot.DestroyAllChildren<BoxCollider>();
			PlayerLoop.RunFrame(0.1f);
			// Without the flag, the inactive WithCollider child is skipped and both children
			// survive. With true it goes, and Inactive, which has no BoxCollider, stays.
			Assert.Equal(2, tRoot.childCount);
			tRoot.DestroyAllChildren<BoxCollider>(true);
			PlayerLoop.RunFrame(0.1f);
			Assert.Same(tInactive, tRoot.GetChild(0));
			tRoot.DestroyAllChildren(true);
			PlayerLoop.RunFrame(0.1f);
			Assert.Equal(0, tRoot.childCount);
			Object.DestroyImmediate(tRoot.gameObject);
		}

		[Fact]
		public void Tweens_RunOverFrames_AndEndExactlyOnTheirTargets()
		{
			Runner runner = TestHost.Create<Runner>();
			Transform tParent = tMovedParent();
			Transform tMoved = tChild(tParent, "Moved");
			RectTransform rtMoved = new GameObject("Rect", typeof(RectTransform)).GetComponent<RectTransform>();
			AnimationCurve curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
			PlayerLoop.RunFrame(0.25f);

			runner.StartCoroutine(tMoved.coroLerpLocalScale(1f, Vector3.one, new Vector3(3f, 3f, 3f), curve));
			runner.StartCoroutine(tMoved.coroLerpPosition(1f, Vector3.zero, new Vector3(4f, 0f, 0f), curve));
			runner.StartCoroutine(rtMoved.coroLerpAnchoredPosition(1f, Vector2.zero, new Vector2(8f, 4f), curve));
			runner.StartCoroutine(tMoved.coroLerpRotation(1f, Vector3.zero, new Vector3(0f, 90f, 0f), curve));
			PlayerLoop.RunFrame(0.25f);
			// With a linear curve, 0.25 s of a 1 s tween is a quarter of the way: scale 1 + 0.25 x
			// 2 = 1.5, position 0.25 x 4 = 1, anchored position (2, 1).
			Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), tMoved.localScale);
			Assert.Equal(new Vector3(1f, 0f, 0f), tMoved.localPosition);
			Assert.Equal(new Vector2(2f, 1f), rtMoved.anchoredPosition);
			// Normalised lerp: a quarter of the way turns by 2 atan(0.25 sin 45 / (0.75 + 0.25 cos 45)).
			float fTurn = 2f * System.MathF.Atan2(0.25f * System.MathF.Sin(System.MathF.PI / 4f), 0.75f + 0.25f * System.MathF.Cos(System.MathF.PI / 4f));
			TestHost.AssertNear(new Vector3(System.MathF.Sin(fTurn), 0f, System.MathF.Cos(fTurn)), tMoved.localRotation * Vector3.forward);
			for (int i = 0; i < 3; i++)
			{
				PlayerLoop.RunFrame(0.25f);
			}
			// Four frames of 0.25 s bring each tween exactly onto its target, with no rounding
			// left over.
			Assert.Equal(new Vector3(3f, 3f, 3f), tMoved.localScale);
			Assert.Equal(new Vector3(4f, 0f, 0f), tMoved.localPosition);
			Assert.Equal(new Vector2(8f, 4f), rtMoved.anchoredPosition);
			TestHost.AssertNear(new Vector3(1f, 0f, 0f), tMoved.localRotation * Vector3.forward);

			// World space: the parent's pose does not change where the tween ends.
			runner.StartCoroutine(tMoved.coroLerpPosition(0.5f, tMoved.position, new Vector3(1f, 2f, 3f), curve, false));
			runner.StartCoroutine(tMoved.coroLerpRotation(0.5f, tMoved.rotation, Quaternion.identity, curve, false, true));
			Time.timeScale = 0f;
			PlayerLoop.RunFrame(0.25f);
			PlayerLoop.RunFrame(0.25f);
			// Paused: the unscaled turn has ended, the scaled move waits halfway from (10, 0, -8).
			TestHost.AssertNear(Vector3.forward, tMoved.rotation * Vector3.forward);
			// Halfway from (10, 0, -8) to (1, 2, 3) is (5.5, 1, -2.5).
			TestHost.AssertNear(new Vector3(5.5f, 1f, -2.5f), tMoved.position);
			// timeScale is global, so it is put back to 1 before the test ends and later tests run
			// at normal speed.
			Time.timeScale = 1f;
			PlayerLoop.RunFrame(0.25f);
			PlayerLoop.RunFrame(0.25f);
			TestHost.AssertNear(new Vector3(1f, 2f, 3f), tMoved.position);
			Object.DestroyImmediate(runner.gameObject);
			Object.DestroyImmediate(tParent.gameObject);
			Object.DestroyImmediate(rtMoved.gameObject);
		}

		[Fact]
		public void SetOneAxis_OfLocalOrWorldPosition_ScaleAndAnchoredPosition()
		{
			Transform tParent = tMovedParent();
			Transform tMoved = tChild(tParent, "Moved");
			tMoved.localPosition = new Vector3(1f, 1f, 1f);

			tMoved.SetPositionX(5f);
			Assert.Equal(new Vector3(5f, 1f, 1f), tMoved.localPosition);
			tMoved.SetPositionY(2f);
			tMoved.SetPositionZ(3f);
			Assert.Equal(new Vector3(5f, 2f, 3f), tMoved.localPosition);
			// World (10, 0, 0) + turned (2 x (5, 2, 3)) = (16, 4, -10).
			TestHost.AssertNear(new Vector3(16f, 4f, -10f), tMoved.position);
			tMoved.SetPositionX(0f, false);
			// With false, only world x changes; world y 4 and z -10 are kept.
			TestHost.AssertNear(new Vector3(0f, 4f, -10f), tMoved.position);
			tMoved.SetPositionY(1f, false);
			tMoved.SetPositionZ(1f, false);
			TestHost.AssertNear(new Vector3(0f, 1f, 1f), tMoved.position);

			tMoved.SetLocalScaleX(2f);
			tMoved.SetLocalScaleY(3f);
			tMoved.SetLocalScaleZ(4f);
			// Local scale axes are set as given, untouched by the parent's scale of 2.
			Assert.Equal(new Vector3(2f, 3f, 4f), tMoved.localScale);

			RectTransform rtMoved = new GameObject("Rect", typeof(RectTransform)).GetComponent<RectTransform>();
			rtMoved.SetAnchoredPositionX(7f);
			rtMoved.SetAnchoredPositionY(8f);
			Assert.Equal(new Vector2(7f, 8f), rtMoved.anchoredPosition);
			Object.DestroyImmediate(tParent.gameObject);
			Object.DestroyImmediate(rtMoved.gameObject);
		}
	}
}
