// Stand-in for the Unity engine's physics: settings, colliders with world bounds, and a raycast
// against those bounds. There is no simulation.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		public static bool autoSimulation { get; set; } = true;

		/// <summary>
		/// Whether the ray meets, within maxDistance, the world bounds of a collider of an active
		/// object on a layer of the mask; colliders the ray starts inside are not met.
		/// </summary>
		public static bool Raycast(Vector3 _v3Origin, Vector3 _v3Direction, float _fMaxDistance, int _iLayerMask)
		{
			Vector3 v3Direction = _v3Direction.normalized;
			return PlayerLoop.s_liComponents.OfType<Collider>().Any((Collider c) =>
				c.gameObject.activeInHierarchy && (_iLayerMask & (1 << c.gameObject.layer)) != 0 && bRayMeets(c.bounds, _v3Origin, v3Direction, _fMaxDistance));
		}

		private static bool bRayMeets(Bounds _bounds, Vector3 _v3Origin, Vector3 _v3Direction, float _fMaxDistance)
		{
			float fEnter = 0f;
			float fExit = _fMaxDistance;
			float[] arOrigin = { _v3Origin.x, _v3Origin.y, _v3Origin.z };
			float[] arDirection = { _v3Direction.x, _v3Direction.y, _v3Direction.z };
			float[] arMin = { _bounds.min.x, _bounds.min.y, _bounds.min.z };
			float[] arMax = { _bounds.max.x, _bounds.max.y, _bounds.max.z };
			if (_bounds.Contains(_v3Origin))
			{
				return false;
			}
			for (int i = 0; i < 3; i++)
			{
				if (MathF.Abs(arDirection[i]) < 1E-8f)
				{
					if (arOrigin[i] < arMin[i] || arOrigin[i] > arMax[i])
					{
						return false;
					}
					continue;
				}
				float fNear = (arMin[i] - arOrigin[i]) / arDirection[i];
				float fFar = (arMax[i] - arOrigin[i]) / arDirection[i];
				fEnter = MathF.Max(fEnter, MathF.Min(fNear, fFar));
				fExit = MathF.Min(fExit, MathF.Max(fNear, fFar));
			}
			return fEnter <= fExit;
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;

		/// <summary>The centre and size of the shape's box in local space.</summary>
		internal abstract Bounds localBox { get; }

		/// <summary>The world axis-aligned box around the shape's transformed local box.</summary>
		public Bounds bounds
		{
			get
			{
				Bounds box = localBox;
				Vector3 v3Min = Vector3.one * float.MaxValue;
				Vector3 v3Max = -v3Min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 v3Corner = transform.TransformPoint(box.center + Vector3.Scale(box.extents, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f)));
					v3Min = Vector3.Min(v3Min, v3Corner);
					v3Max = Vector3.Max(v3Max, v3Corner);
				}
				return new Bounds((v3Min + v3Max) * 0.5f, v3Max - v3Min);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Bounds localBox => new Bounds(center, size);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Bounds localBox => new Bounds(center, Vector3.one * radius * 2f);
	}

	/// <summary>A capsule along the local y axis.</summary>
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>The axis of the capsule: 0 is X, 1 is Y, 2 is Z.</summary>
		public int direction = 1;

		internal override Bounds localBox
		{
			get
			{
				Vector3 v3Size = Vector3.one * (radius * 2f);
				v3Size[direction] = MathF.Max(height, radius * 2f);
				return new Bounds(center, v3Size);
			}
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;

		internal override Bounds localBox
		{
			get
			{
				Vector3[] arVertices = sharedMesh != null ? sharedMesh.vertices : new Vector3[0];
				if (arVertices.Length == 0)
				{
					return default;
				}
				Vector3 v3Min = arVertices.Aggregate(Vector3.Min);
				Vector3 v3Max = arVertices.Aggregate(Vector3.Max);
				return new Bounds((v3Min + v3Max) * 0.5f, v3Max - v3Min);
			}
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];

		public void Clear()
		{
			vertices = new Vector3[0];
		}
	}
}
