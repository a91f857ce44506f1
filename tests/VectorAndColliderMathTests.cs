/*
 * Checks the vector, quaternion and collider math extensions against values worked out by hand.
 * The vector helpers take plain values. The sphere and closest-point tests build colliders whose
 * position, rotation, scale, center and parent vary, so each expected point shows how those enter
 * the world-space result.
 */
using System;
using UnityEngine;
using WelroRix.Unity.Extensions;
using Xunit;

namespace WelroRix.Tests
{
	public class VectorAndColliderMathTests
	{
		[Fact]
		public void VectorExtensions_ClampAbsAverageAndConvert()
		{
			// (3, 4) has length 5, so clamping to 2 scales it by 2/5, giving (1.2, 1.6).
			Assert.Equal(new Vector2(1.2f, 1.6f), new Vector2(3f, 4f).ClampMagnitude(2f));
			Assert.Equal(new Vector3(0f, 0f, 2f), new Vector3(0f, 0f, 5f).ClampMagnitude(2f));
			Assert.Equal(new Vector3(0f, 0f, 2f), new Vector3(0f, 0f, 1f).ClampMagnitude(2f, 3f));
			Assert.Equal(new Vector3(0f, 0f, 3f), new Vector3(0f, 0f, 5f).ClampMagnitude(2f, 3f));
			Assert.Equal(new Vector3(0f, 0f, 2.5f), new Vector3(0f, 0f, 2.5f).ClampMagnitude(2f, 3f));
			// The two-argument form raises 1 to the minimum 2, lowers 5 to the maximum 3 and keeps
			// 2.5. The zero vector stays zero, since it has no direction to scale.
			Assert.Equal(Vector3.zero, Vector3.zero.ClampMagnitude(2f, 3f));

			Assert.Equal(new Vector2(1f, -5f), new Vector2(5f, -5f).ClampX(0f, 1f));
			Assert.Equal(new Vector2(5f, 0f), new Vector2(5f, -5f).ClampY(0f, 1f));
			// The arguments are per-axis ranges: x 5 clamped to [0, 1] gives 1, and y -5 clamped
			// to [2, 3] gives 2.
			Assert.Equal(new Vector2(1f, 2f), new Vector2(5f, -5f).ClampXY(new Vector2(0f, 1f), new Vector2(2f, 3f)));
			Assert.Equal(new Vector2(1f, 2f), new Vector2(-1f, -2f).Abs());
			Assert.Equal(new Vector3(1f, 2f, 3f), new Vector3(-1f, 2f, -3f).Abs());
			Assert.Equal(2f, new Vector3(1f, 2f, 3f).fAverage());
			Color color = new Vector3(0.1f, 0.2f, 0.3f).colorConvert();
			// x, y and z become red, green and blue, and alpha is set to 1.
			Assert.Equal((0.1f, 0.2f, 0.3f, 1f), (color.r, color.g, color.b, color.a));

			// Bounds are inclusive: x 1 and y 3 lie on the lower bounds, yet the point counts as
			// inside.
			Assert.True(new Vector2(1f, 3f).bIsWithinBounds(1f, 2f, 3f, 4f));
			Assert.False(new Vector2(2.1f, 3f).bIsXWithinBounds(1f, 2f));
			Assert.False(new Vector2(1f, 2.9f).bIsYWithinBounds(3f, 4f));
			for (int i = 0; i < 20; i++)
			{
				// x is the lower and y the upper bound, and twenty draws are checked against [2,
				// 3].
				Assert.InRange(new Vector2(2f, 3f).fGetRandomBetweenXY(), 2f, 3f);
			}
		}

		[Fact]
		public void NaNAndInfinityChecks_CoverVectorsAndQuaternions()
		{
			Assert.True(new Vector3(0f, float.NaN, 0f).bHasNaNValue());
			// NaN does not count as infinity; the combined check accepts either.
			Assert.False(new Vector3(0f, float.NaN, 0f).bHasInfinityValue());
			Assert.True(new Vector3(float.NegativeInfinity, 0f, 0f).bHasNaNOrInfinityValue());
			Assert.False(Vector3.one.bHasNaNOrInfinityValue());
			Assert.True(new Quaternion(0f, 0f, 0f, float.NaN).bHasNaNValue());
			Assert.True(new Quaternion(float.PositiveInfinity, 0f, 0f, 1f).bHasInfinityValue());
			Assert.True(new Quaternion(0f, float.NaN, 0f, 1f).bHasNaNOrInfinityValue());
			Assert.False(Quaternion.identity.bHasNaNOrInfinityValue());
		}

		[Fact]
		public void InsideSphere_IsStrict_AndScalesTheColliderRadius()
		{
			Assert.True(new Vector3(0.9f, 0f, 0f).bInsideSphere(Vector3.zero, 1f));
			// The test is strict: a point at exactly the radius is outside.
			Assert.False(new Vector3(1f, 0f, 0f).bInsideSphere(Vector3.zero, 1f));

			// Radius 0.5 on a root scaled (1, 2, 3): the mean scale 2 gives 1.
			SphereCollider sphere = new GameObject("Sphere").AddComponent<SphereCollider>();
			sphere.transform.position = new Vector3(5f, 0f, 0f);
			sphere.transform.localScale = new Vector3(1f, 2f, 3f);
			// (5.9, 0, 0) lies 0.9 from the centre (5, 0, 0), within the radius of 1.
			Assert.True(new Vector3(5.9f, 0f, 0f).bInsideSphere(sphere));
			// Under a parent scaled 2 the lossy scale (2, 4, 6) gives a radius of 2.
			GameObject goParent = new GameObject("Parent");
			goParent.transform.localScale = Vector3.one * 2f;
			// The local position (5, 0, 0) is kept, so the centre moves to world (10, 0, 0). With
			// radius 2, 11.9 is 1.9 away and inside, while 12.1 is 2.1 away and outside.
			sphere.transform.SetParent(goParent.transform, false);
			Assert.True(new Vector3(11.9f, 0f, 0f).bInsideSphere(sphere));
			Assert.False(new Vector3(12.1f, 0f, 0f).bInsideSphere(sphere));
			UnityEngine.Object.DestroyImmediate(goParent);

			// The collider's center, not the transform's position, is the sphere's centre.
			SphereCollider sphereRaised = new GameObject("Raised").AddComponent<SphereCollider>();
			(sphereRaised.center, sphereRaised.radius) = (new Vector3(0f, 2f, 0f), 1f);
			Assert.True(new Vector3(0f, 2.5f, 0f).bInsideSphere(sphereRaised));
			// (0, 0.2, 0) is within 1 of the transform at the origin but 1.8 from the center (0,
			// 2, 0), so it is outside.
			Assert.False(new Vector3(0f, 0.2f, 0f).bInsideSphere(sphereRaised));
			UnityEngine.Object.DestroyImmediate(sphereRaised.gameObject);
		}

		[Fact]
		public void ClosestPointOnSurface_OfTransformedSphereBoxAndCapsule()
		{
			GameObject gameObject = new GameObject("Shapes");
			gameObject.transform.position = new Vector3(1f, 2f, 3f);
			gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
			SphereCollider sphere = gameObject.AddComponent<SphereCollider>();
			// Radius 0.5 scaled by 2 is 1, so the point straight along +z from the centre (1, 2,
			// 3) is (1, 2, 4). The cast makes the call go through the Collider overload.
			TestHost.AssertNear(new Vector3(1f, 2f, 4f), ((Collider)sphere).ClosestPointOnSurface(new Vector3(1f, 2f, 10f)));

			// Moved to x 10, turned 90 degrees about y (local z is world x) and scaled 2.
			gameObject.transform.SetPositionAndRotation(new Vector3(10f, 0f, 0f), Quaternion.Euler(0f, 90f, 0f));
			BoxCollider box = gameObject.AddComponent<BoxCollider>();
			TestHost.AssertNear(new Vector3(11f, 0f, 0f), ((Collider)box).ClosestPointOnSurface(new Vector3(20f, 0f, 0f)));
			// From inside, (10.4, 0.2, 0) is 0.6 from the face at x 11, 0.8 from the y faces and 1
			// from the z faces, so it snaps to the x face and keeps y.
			TestHost.AssertNear(new Vector3(11f, 0.2f, 0f), box.ClosestPointOnSurface(new Vector3(10.4f, 0.2f, 0f)));

			// Turned 90 degrees about z (local y is world -x): height 2, radius 0.5, scaled 2.
			gameObject.transform.SetPositionAndRotation(Vector3.zero, Quaternion.Euler(0f, 0f, 90f));
			CapsuleCollider capsule = gameObject.AddComponent<CapsuleCollider>();
			// Scaled by 2, the height is 4 and the radius 1. The cap centres sit at x ±1, so the
			// cap ends at -2.
			TestHost.AssertNear(new Vector3(-2f, 0f, 0f), ((Collider)capsule).ClosestPointOnSurface(new Vector3(-10f, 0f, 0f)));
			// The point projects onto the axis at (-0.4, 0, 0) and moves out one radius toward
			// itself, to z 1.
			TestHost.AssertNear(new Vector3(-0.4f, 0f, 1f), capsule.ClosestPointOnSurface(new Vector3(-0.4f, 0f, 5f)));

			// A MeshCollider throws NotImplementedException rather than returning a point.
			Assert.Throws<NotImplementedException>(() => gameObject.AddComponent<MeshCollider>().ClosestPointOnSurface(Vector3.zero));
			UnityEngine.Object.DestroyImmediate(gameObject);

			// Off-centre colliders: the sphere also takes its parent's scale; the long box snaps to
			// its nearest face, from outside and inside.
			GameObject goOffCentre = new GameObject("OffCentre");
			SphereCollider sphereOffCentre = goOffCentre.AddComponent<SphereCollider>();
			(sphereOffCentre.center, sphereOffCentre.radius) = (new Vector3(0f, 1.6f, 0f), 0.25f);
			TestHost.AssertNear(new Vector3(0f, 1.6f, 0.25f), sphereOffCentre.ClosestPointOnSurface(new Vector3(0f, 1.6f, 5f)));
			BoxCollider boxLong = goOffCentre.AddComponent<BoxCollider>();
			boxLong.size = new Vector3(10f, 1f, 1f);
			TestHost.AssertNear(new Vector3(4f, 0.5f, 0f), boxLong.ClosestPointOnSurface(new Vector3(4f, 0.6f, 0f)));
			// Half extents are (5, 0.5, 0.5). From inside at (4, 0.4, 0), the y face is 0.1 away,
			// closer than the z face at 0.5 or the x face at 1.
			TestHost.AssertNear(new Vector3(4f, 0.5f, 0f), boxLong.ClosestPointOnSurface(new Vector3(4f, 0.4f, 0f)));
			CapsuleCollider capsuleStanding = goOffCentre.AddComponent<CapsuleCollider>();
			capsuleStanding.center = new Vector3(0f, 1f, 0f);
			goOffCentre.transform.position = new Vector3(5f, 0f, 5f);
			// Height 2 and radius 0.5 give an axis from y 0.5 to 1.5 about (5, 1, 5). The nearest
			// axis point, (5, 1, 5), plus one radius toward +x gives 5.5.
			TestHost.AssertNear(new Vector3(5.5f, 1f, 5f), capsuleStanding.ClosestPointOnSurface(new Vector3(8f, 1f, 5f)));
			capsuleStanding.direction = 0;
			// direction 0 lays the axis along x from 4.5 to 5.5. The nearest axis point is the end
			// (5.5, 1, 5), so the surface is at x 6.
			TestHost.AssertNear(new Vector3(6f, 1f, 5f), capsuleStanding.ClosestPointOnSurface(new Vector3(8f, 1f, 5f)));

			GameObject goParent = new GameObject("Parent");
			goParent.transform.localScale = Vector3.one * 2f;
			goOffCentre.transform.SetParent(goParent.transform, false);
			goOffCentre.transform.position = new Vector3(12f, 0f, 0f);
			(sphereOffCentre.center, sphereOffCentre.radius) = (Vector3.zero, 0.5f);
			// Radius 0.5 times the parent's scale of 2 is 1, so the surface toward -z is at (12,
			// 0, -1).
			TestHost.AssertNear(new Vector3(12f, 0f, -1f), sphereOffCentre.ClosestPointOnSurface(new Vector3(12f, 0f, -10f)));
			// Destroying the parent also removes the OffCentre child and its colliders.
			UnityEngine.Object.DestroyImmediate(goParent);
		}
	}
}
