using UnityEngine;

namespace WelroRix.Unity
{
	/// <summary>
	/// Component for smoothly lerping the position of a GameObject towards a target Transform.
	/// </summary>
	public class LerpToTransform : MonoBehaviour
	{
		/// <summary>
		/// Defines the lerp mode when interpolating
		/// </summary>
		public enum LerpMode
		{
			/// <summary>
			/// Uses unity's SmoothDamp to lerp
			/// </summary>
			SmoothDamp,
			/// <summary>
			/// Lerps at a consistent speed
			/// </summary>
			Lerp
		}

		/// <summary>
		/// The lerp mode used to interpolate the position of this instance
		/// </summary>
		[SerializeField]
		private LerpMode m_eLerpMode;

		/// <summary>
		/// The Transform to lerp towards.
		/// </summary>
		private Transform m_tTarget;

		/// <summary>
		/// Whether the position snaps to the target once the target has been reached.
		/// </summary>
		public bool m_bSnapOnReachTarget;

		/// <summary>
		/// Indicates whether the target has been reached.
		/// </summary>
		private bool m_bReachedTarget;

		/// <summary>
		/// Specifies the duration over which the lerping occurs. Editable in the Inspector.
		/// </summary>
		[SerializeField]
		[Min(0.0f)]
		private float m_fLerpDuration;

		/// <summary>
		/// Cumulative time spent lerping since the beginning of the lerping process. Readonly.
		/// </summary>
		private float m_fLerpTime; // (Run level calculation)

		/// <summary>
		/// Stores the initial position at the start of the lerping process. Readonly
		/// </summary>
		private Vector3 m_v3LerpStartPosition; // (Run level calculation)

		/// <summary>
		/// The velocity used for smoothing movement towards the target position.
		/// Readonly
		/// </summary>
		private Vector3 m_v3Velocity = Vector3.zero; // (Run level calculation)

		/// <summary>
		/// Specifies the speed at which the lerping occurs. Editable in the Inspector.
		/// </summary>
		[SerializeField]
		[Min(0.0f)]
		private float m_fSmoothTime;

		/// <summary>
		/// Gets the Transform of the lerping target.
		/// </summary>
		public Transform tTarget => m_tTarget;

		/// <summary>
		/// Initializes the lerping with the specified target Transform.
		/// </summary>
		/// <param name="_tTarget">The Transform to lerp towards.</param>
		public void Initialize(Transform _tTarget)
		{
			// Detaching keeps the parent's movement out of the interpolated world position. The
			// current world position is kept.
			SetLerpTarget(_tTarget);
			transform.SetParent(null);
		}

		/// <summary>
		/// Handles the lerping logic in LateUpdate.
		/// </summary>
		private void LateUpdate()
		{
			// A destroyed target also compares equal to null, so movement simply stops.
			if (m_tTarget != null)
			{
				// Check if configured to snap to target upon reaching it; if so, snap and return.
				if (m_bSnapOnReachTarget && m_bReachedTarget)
				{
					// Once reached, the object is pinned to the target every frame. Without
					// snapping it keeps interpolating and may trail a moving target.
					transform.position = m_tTarget.position;
					return;
				}

				switch (m_eLerpMode)
				{
					case LerpMode.SmoothDamp:
					// Velocity carries over between frames through the field, and SetLerpTarget
					// resets it. The reach test below uses a squared distance of 0.001, which is
					// about 0.0316 units.
					transform.position = Vector3.SmoothDamp(transform.position, m_tTarget.position, ref m_v3Velocity, m_fSmoothTime);

					// Check if target position reached.
					m_bReachedTarget = (m_tTarget.position - transform.position).sqrMagnitude < 0.001f;
					break;
					case LerpMode.Lerp:
					// Lerping logic continues if lerp duration has not been reached yet.
					m_fLerpTime += Time.deltaTime;
					// Interpolates toward the target's current position, so a moving target is
					// still met at the end. Example: a duration of 0.5 s with 0.2 s elapsed gives
					// t = 0.4. A duration of 0 skips this branch and goes straight to the target.
					if (m_fLerpTime < m_fLerpDuration)
					{
						transform.position = Vector3.Lerp(m_v3LerpStartPosition, m_tTarget.position, m_fLerpTime / m_fLerpDuration);
					}
					else
					{
						transform.position = m_tTarget.position;
						// Elapsed time keeps growing after this point, so every later frame takes
						// this branch and follows the target exactly.
						m_bReachedTarget = true;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Sets the target Transform for lerping.
		/// </summary>
		/// <param name="_tTransform">The Transform to lerp towards.</param>
		public void SetLerpTarget(Transform _tTransform)
		{
			// Assigning the same target again keeps the current progress. Only a different target
			// restarts time, velocity and start position.
			if (_tTransform != m_tTarget)
			{
				m_bReachedTarget = false;
				m_tTarget = _tTransform;

				m_v3Velocity = Vector3.zero;
				m_fLerpTime = 0.0f;
				m_v3LerpStartPosition = transform.position;
			}
		}

		/// <summary>
		/// Sets the lerp mode.
		/// </summary>
		/// <param name="_eLerpMode">The lerp mode to set</param>
		public void SetLerpMode(LerpMode _eLerpMode)
		{
			m_eLerpMode = _eLerpMode;
		}

		/// <summary>
		/// Sets the time smoothed above which the lerping will be reached
		/// </summary>
		/// <param name="_fSmoothTime">Time smoothened above which the lerping will be reached</param>
		public void SetSmoothTime(float _fSmoothTime)
		{
			// Used from the next frame on, without restarting the current movement.
			m_fSmoothTime = _fSmoothTime;
		}

		/// <summary>
		/// Sets the duration above which the lerping will be reached
		/// </summary>
		/// <param name="_fLerpDuration">Duration above which the lerping will be reached</param>
		public void SetLerpDuration(float _fLerpDuration)
		{
			// Used from the next frame on. A value below the elapsed time ends the lerp at once.
			m_fLerpDuration = _fLerpDuration;
		}
	}
}
