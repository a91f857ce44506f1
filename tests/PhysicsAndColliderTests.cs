/*
 * Tests collider and physics helpers: CustomEnableCollider, which switches an object's layer;
 * GenericCollider and GenericColliderData, which build collider components from serialized
 * settings; and UnityHelper's physics blocker count, layer-mask conversion and line-of-sight
 * raycast. Private settings are written by field name through TestHost.SetFields, and the tests
 * destroy the objects they make at the end.
 */
using UnityEngine;
using WelroRix.Unity;
using WelroRix.Unity.Colliders;
using WelroRix.Unity.Extensions;
using Xunit;

namespace WelroRix.Tests
{
	public class PhysicsAndColliderTests
	{
		[Fact]
		public void CustomEnableCollider_MovesToIgnoreRaycastAndBack_KeepingTheSavedLayer()
		{
			GameObject gameObject = new GameObject("Mine") { layer = 5 };
			int iSavedLayer = gameObject.layer;
			gameObject.CustomEnableCollider(false, ref iSavedLayer);
			// Disabling a second time must not overwrite the saved layer 5 with the current layer
			// 2.
			gameObject.CustomEnableCollider(false, ref iSavedLayer);
			Assert.Equal((2, 5), (gameObject.layer, iSavedLayer));
			Assert.False(gameObject.bColliderEnabled());
			// The third argument makes the call log the object name, the new state and the
			// restored layer.
			string strLog = TestHost.strCaptureLog(() => gameObject.CustomEnableCollider(true, ref iSavedLayer, true));
			Assert.Equal(5, gameObject.layer);
			Assert.True(gameObject.bColliderEnabled());
			Assert.Contains("Mine CustomEnableCollider True new Layer 5", strLog);
			Object.DestroyImmediate(gameObject);
		}

		[Fact]
		public void GenericCollider_GeneratesTheSerializedShape_ReplacingTheOneItMadeBefore()
		{
			// With generate-on-awake set, the box is built during Create, and the Collider
			// property returns it.
			GenericCollider generic = TestHost.Create<GenericCollider>(("m_eColliderType", GenericCollider.ColliderType.Box), ("m_bGenerateOnAwake", true),
				("m_bIsTrigger", true), ("m_v3ColliderCenter", Vector3.up), ("m_v3BoxColliderSize", new Vector3(1f, 2f, 3f)));
			BoxCollider box = Assert.IsType<BoxCollider>(generic.Collider);
			Assert.Equal((Vector3.up, new Vector3(1f, 2f, 3f), true), (box.center, box.size, box.isTrigger));

			// New settings take effect on the next GenerateCollider call. The center stays
			// Vector3.up because only these fields changed.
			TestHost.SetFields(generic, ("m_eColliderType", GenericCollider.ColliderType.Sphere), ("m_fSphereRadius", 2f), ("m_bIsTrigger", false));
			SphereCollider sphere = Assert.IsType<SphereCollider>(generic.GenerateCollider());
			Assert.Equal((Vector3.up, 2f, false), (sphere.center, sphere.radius, sphere.isTrigger));
			TestHost.SetFields(generic, ("m_eColliderType", GenericCollider.ColliderType.Capsule), ("m_fCapsuleRadius", 0.3f), ("m_fCapsuleHeight", 4f));
			CapsuleCollider capsule = Assert.IsType<CapsuleCollider>(generic.GenerateCollider());
			Assert.Equal((0.3f, 4f), (capsule.radius, capsule.height));
			Assert.True(box != null && sphere != null);
			PlayerLoop.RunFrame(0.1f);
			// The earlier box and sphere still exist right after being replaced and compare equal
			// to null only after a frame. Only the newest capsule stays.
			Assert.True(box == null && sphere == null && capsule != null);

			// Without generate-on-awake no collider is made, and GenerateCollider below still
			// gives a box.
			GenericCollider idle = TestHost.Create<GenericCollider>();
			Assert.Null(idle.Collider);
			Assert.Null(idle.GetComponent<Collider>());
			Transform tReference = new GameObject("Reference").transform;
			(tReference.localScale, tReference.localPosition) = (new Vector3(2f, 1f, 3f), Vector3.up);
			TestHost.SetFields(idle, ("m_tScaleReference", tReference));
			BoxCollider boxScaled = Assert.IsType<BoxCollider>(idle.GenerateCollider());
			// The reference's local scale becomes the box size and its local position becomes the
			// center.
			Assert.Equal((Vector3.up, new Vector3(2f, 1f, 3f)), (boxScaled.center, boxScaled.size));
			Object.DestroyImmediate(tReference.gameObject);
			Object.DestroyImmediate(generic.gameObject);
			Object.DestroyImmediate(idle.gameObject);
		}

		[Fact]
		public void GenericColliderData_GeneratesCopiesAndScalesColliders()
		{
			GameObject gameObject = new GameObject("Zone");
			GenericColliderData data = new GenericColliderData();
			CapsuleCollider capsule = Assert.IsType<CapsuleCollider>(data.GenerateCollider(gameObject));
			// A new data object defaults to a capsule of radius 0.5 and height 2.
			Assert.Equal((0.5f, 2f), (capsule.radius, capsule.height));

			TestHost.SetFields(data, ("m_eColliderType", GenericColliderData.ColliderType.Box), ("m_v3Center", Vector3.one), ("m_bIsTrigger", true));
			// Scaling by 2 turns the center of one into 2, makes the box size 2 on each axis, and
			// turns the capsule values 0.5 and 2 into 1 and 4.
			data.ScaleCollider(2f);
			BoxCollider box = Assert.IsType<BoxCollider>(data.GenerateCollider(gameObject));
			Assert.Equal((new Vector3(2f, 2f, 2f), new Vector3(2f, 2f, 2f), true), (box.center, box.size, box.isTrigger));
			// The data's center, capsule sizes and trigger flag are written onto an existing
			// capsule, which is not the data's current box type.
			data.CopyDataToCollider(capsule);
			Assert.Equal((new Vector3(2f, 2f, 2f), 1f, 4f, true), (capsule.center, capsule.radius, capsule.height, capsule.isTrigger));

			// The copy carries the scaled values, so its sphere has radius 1. Changing the copy's
			// type leaves the original a box, as the last assertion shows.
			GenericColliderData copy = new GenericColliderData(data);
			Mesh mesh = new Mesh();
			TestHost.SetFields(copy, ("m_eColliderType", GenericColliderData.ColliderType.Sphere));
			Assert.Equal(1f, Assert.IsType<SphereCollider>(copy.GenerateCollider(gameObject)).radius);
			TestHost.SetFields(copy, ("m_eColliderType", GenericColliderData.ColliderType.Mesh), ("m_sharedMesh", mesh));
			MeshCollider meshCollider = Assert.IsType<MeshCollider>(copy.GenerateCollider(gameObject));
			Assert.True(meshCollider.convex && meshCollider.sharedMesh == mesh);
			Assert.Equal(GenericColliderData.ColliderType.Box, data.eColliderType);
			Object.DestroyImmediate(gameObject);
		}

		[Fact]
		public void UnityHelper_PhysicsBlockersNest_LayerNumbers_AndLineOfSight()
		{
			// Blockers are counted. After two adds and one remove, gravity is still zero and
			// simulation is off; the second remove restores gravity and simulation.
			UnityHelper.AddPhysicsBlocker();
			UnityHelper.AddPhysicsBlocker();
			UnityHelper.RemovePhysicsBlocker();
			Assert.Equal((Vector3.zero, false), (Physics.gravity, Physics.autoSimulation));
			UnityHelper.RemovePhysicsBlocker();
			// A remove with no blockers left must not push the count below zero, since the single
			// add after it blocks again.
			UnityHelper.RemovePhysicsBlocker();
			Assert.Equal((new Vector3(0f, -9.81f, 0f), true), (Physics.gravity, Physics.autoSimulation));
			UnityHelper.AddPhysicsBlocker();
			Assert.False(Physics.autoSimulation);
			UnityHelper.RemovePhysicsBlocker();

			// 8 is 1 << 3, giving 3; an empty mask gives -1; 1 << 31, a negative int, still gives
			// 31.
			Assert.Equal((3, -1, 31), (UnityHelper.SingularLayerMaskToLayerNumber(8), UnityHelper.SingularLayerMaskToLayerNumber(0), UnityHelper.SingularLayerMaskToLayerNumber(1 << 31)));

			// The wall is a default box at x = 5 on layer 4. The ray along x at height 1000 hits
			// it only when the mask includes layer 4 and the target lies beyond it; a target at x
			// = 4 stops before it.
			GameObject goWall = new GameObject("Wall") { layer = 4 };
			goWall.transform.position = new Vector3(5f, 1000f, 0f);
			goWall.AddComponent<BoxCollider>();
			Vector3 v3From = new Vector3(0f, 1000f, 0f);
			Assert.True(UnityHelper.bIsLineOfSightToTargetObstructed(v3From, new Vector3(10f, 1000f, 0f), 1 << 4));
			Assert.False(UnityHelper.bIsLineOfSightToTargetObstructed(v3From, new Vector3(10f, 1000f, 0f), 1 << 3));
			Assert.False(UnityHelper.bIsLineOfSightToTargetObstructed(v3From, new Vector3(4f, 1000f, 0f), 1 << 4));
			Object.DestroyImmediate(goWall);
		}
	}
}
