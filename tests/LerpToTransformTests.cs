/*
 * Tests LerpToTransform, which moves its own object toward a target Transform, in Lerp and
 * SmoothDamp modes. Private serialized fields are set by name through TestHost.Create, and frames
 * are stepped with PlayerLoop.RunFrame. Both Initialize and SetLerpTarget start the movement;
 * SetLerpTarget keeps the elapsed time only when the target is unchanged.
 */
using UnityEngine;
using WelroRix.Unity;
using Xunit;

namespace WelroRix.Tests
{
	public class LerpToTransformTests
	{
		[Fact]
		public void LerpMode_DetachesAndMovesLinearlyOverTheDuration_ThenFollowsTheTarget()
		{
			GameObject goParent = new GameObject("Parent");
			goParent.transform.position = new Vector3(1f, 0f, 0f);
			// The field names given as strings must match the component's private fields.
			LerpToTransform lerp = TestHost.Create<LerpToTransform>(("m_eLerpMode", LerpToTransform.LerpMode.Lerp), ("m_fLerpDuration", 1f));
			lerp.transform.SetParent(goParent.transform, false);
			Transform tTarget = new GameObject("Target").transform;
			tTarget.position = new Vector3(5f, 4f, 0f);

			// Initialize removes the parent but keeps the world position of (1, 0, 0) that the
			// parent gave.
			lerp.Initialize(tTarget);
			Assert.Null(lerp.transform.parent);
			Assert.Equal(new Vector3(1f, 0f, 0f), lerp.transform.position);

			// From (1, 0, 0) to (5, 4, 0) over 1 s, each 0.25 s frame covers a quarter of the way,
			// so x goes 2, 3, 4, 5.
			float[] arExpectedX = { 2f, 3f, 4f, 5f };
			foreach (float fX in arExpectedX)
			{
				PlayerLoop.RunFrame(0.25f);
				Assert.Equal(fX, lerp.transform.position.x, 4);
			}
			Assert.Equal(tTarget.position, lerp.transform.position);

			// Once reached, a moving target is followed exactly.
			tTarget.position = new Vector3(9f, 9f, 9f);
			PlayerLoop.RunFrame(0.25f);
			Assert.Equal(tTarget.position, lerp.transform.position);
			Object.DestroyImmediate(goParent);
			Object.DestroyImmediate(lerp.gameObject);
			Object.DestroyImmediate(tTarget.gameObject);
		}

		[Fact]
		public void SmoothDamp_ApproachesWithoutOvershoot_AndSnapsOnceReachedWhenAsked()
		{
			LerpToTransform lerp = TestHost.Create<LerpToTransform>(("m_eLerpMode", LerpToTransform.LerpMode.SmoothDamp), ("m_fSmoothTime", 0.2f), ("m_bSnapOnReachTarget", true));
			Transform tTarget = new GameObject("Target").transform;
			tTarget.position = new Vector3(10f, 0f, 0f);
			lerp.Initialize(tTarget);

			float fPreviousX = 0f;
			// The 40 frames of 0.05 s add up to 2 s, ten times the smooth time. x must never go
			// back and never pass 10, and the object ends within 0.001 squared distance of the
			// target.
			for (int i = 0; i < 40; i++)
			{
				PlayerLoop.RunFrame(0.05f);
				Assert.True(lerp.transform.position.x >= fPreviousX && lerp.transform.position.x <= 10f);
				fPreviousX = lerp.transform.position.x;
			}
			Assert.True((tTarget.position - lerp.transform.position).sqrMagnitude < 0.001f);

			// Reached and snapping: the object is pinned to the target, even one that jumps away.
			tTarget.position = new Vector3(-3f, 2f, 1f);
			PlayerLoop.RunFrame(0.05f);
			Assert.Equal(tTarget.position, lerp.transform.position);
			Object.DestroyImmediate(lerp.gameObject);
			Object.DestroyImmediate(tTarget.gameObject);
		}

		[Fact]
		public void SetLerpTarget_KeepsProgressForTheSameTarget_AndRestartsForANewOne()
		{
			LerpToTransform lerp = TestHost.Create<LerpToTransform>(("m_eLerpMode", LerpToTransform.LerpMode.Lerp), ("m_fLerpDuration", 1f));
			Transform tFirst = new GameObject("First").transform;
			tFirst.position = new Vector3(4f, 0f, 0f);
			Transform tSecond = new GameObject("Second").transform;
			tSecond.position = new Vector3(2f, 4f, 0f);
			lerp.SetLerpTarget(tFirst);

			PlayerLoop.RunFrame(0.5f);
			// Setting the same target again keeps the elapsed 0.5 s. Another 0.25 s makes 0.75 of
			// the way from 0 to 4, which is x = 3; a restart from x = 2 would give 2.5.
			lerp.SetLerpTarget(tFirst);
			PlayerLoop.RunFrame(0.25f);
			Assert.Equal(3f, lerp.transform.position.x, 4);

			// A new target starts over from where the object is now.
			lerp.SetLerpTarget(tSecond);
			PlayerLoop.RunFrame(0.5f);
			// From (3, 0, 0) toward (2, 4, 0), 0.5 s of the 1 s duration is halfway, which gives
			// (2.5, 2, 0).
			Assert.Equal(new Vector3(2.5f, 2f, 0f), lerp.transform.position);
			Object.DestroyImmediate(lerp.gameObject);
			Object.DestroyImmediate(tFirst.gameObject);
			Object.DestroyImmediate(tSecond.gameObject);
		}
	}
}
