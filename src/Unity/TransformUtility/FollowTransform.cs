/*
 * Copies a target's world position onto this object every LateUpdate; until a target is set, it
 * does nothing.
 */
using UnityEngine;

namespace WelroRix.Unity.TransformUtility
{
    public class FollowTransform : MonoBehaviour
    {
        private Transform m_tFollowTarget;

        private void LateUpdate()
        {
            if (m_tFollowTarget == null)
                return;

            // Only the position is copied; rotation and scale stay as they are.
            transform.position = m_tFollowTarget.position;
        }

        public void SetFollowTarget(Transform _tFollowTarget)
        {
            m_tFollowTarget = _tFollowTarget;
        }
    }
}
