using UnityEngine;

namespace WelroRix.Unity
{
	public static class UnityHelper
	{
		//Cache the default gravity on load.
		private static readonly Vector3 s_v3DefaultGravity = Physics.gravity;

		/// <summary>
		/// Counts nested callers. Physics resumes only when every AddPhysicsBlocker has had a
		/// matching RemovePhysicsBlocker.
		/// </summary>
		static int s_iPhysicsBlockers = 0;

		/// <summary>
		/// Resets the count on load, so a value left over from an earlier play session does not
		/// keep physics paused.
		/// </summary>
		[RuntimeInitializeOnLoadMethod]
		static void ResetPhysicsBlockers()
		{
			s_iPhysicsBlockers = 0;
		}

		/// <summary>
		/// Causes Unity's Physics engine to stop doing all of its processing,
		/// if there are no existing blocking instances.
		/// </summary>
		public static void AddPhysicsBlocker()
		{
			s_iPhysicsBlockers++;
			// Only the change from 0 to 1 blocker alters the physics settings.
			if (s_iPhysicsBlockers == 1)
			{
				Physics.gravity = Vector3.zero;
				Physics.autoSimulation = false;
			}
		}

		/// <summary>
		/// Removes a Physics blocker, and re-enables the physics engine if validity conditions are met,
		/// which include no remaining blockers existing.
		/// </summary>
		public static void RemovePhysicsBlocker()
		{
			// Extra removals are ignored so the count never drops below 0.
			if (s_iPhysicsBlockers == 0)
			{
				return;
			}
			s_iPhysicsBlockers--;
			if (s_iPhysicsBlockers == 0)
			{
				// Restores the gravity read when this class was first initialized. A gravity
				// change made after that is lost here.
				Physics.gravity = s_v3DefaultGravity;
				Physics.autoSimulation = true;
			}
		}

		/// <summary>
		/// Returns the index of the "on" (i.e. "1") bit of a layermask that has had its participants restricted to one.
		/// </summary>
		/// <param name='_layermask'>
		/// A layermask that should only have a value equal to a power of two.
		/// </param>
		public static int SingularLayerMaskToLayerNumber(LayerMask _layermask)
		{
			// Returns the index of the highest set bit. Example: mask 8 (1000) gives 3, and mask 0
			// gives -1. The uint cast lets layer 31's sign bit shift out like any other bit.
			int iBitCount = 0;
			uint curMask = (uint)_layermask.value;
			while (curMask > 0)
			{
				curMask = curMask >> 1;
				iBitCount++;
			}
			return iBitCount - 1;
		}

		/// <summary>
		/// Whether a straight line from the first position to the second is colliding with anything on that layer mask
		/// without that raycast being adjusted to prioritise uneven terrain.
		/// </summary>
		/// <param name="_v3Sender">The start of the raycast that is occuring in <see cref="bIsLineOfSightToTargetObstructed"/>.</param>
		/// <param name="_v3Target">The end of the raycast that is occuring in <see cref="bIsLineOfSightToTargetObstructed"/></param>
		/// <param name="_layer">The LayerMask of obstructing objects.</param>
		/// <returns></returns>
		public static bool bIsLineOfSightToTargetObstructed(Vector3 _v3Sender, Vector3 _v3Target, LayerMask _layer)
		{
			Vector3 v3TargetDirection = _v3Target - _v3Sender;
			// The ray length is the distance between the two points, so colliders beyond the
			// target are not counted.
			return Physics.Raycast(_v3Sender, v3TargetDirection, v3TargetDirection.magnitude, _layer);
		}
	}
}
