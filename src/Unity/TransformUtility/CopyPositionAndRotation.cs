using UnityEngine;

namespace WelroRix.Unity.TransformUtility
{
    /// <summary>
    /// MonoBehaviour that copies the position and rotation from target Transforms to the attached GameObject.
    /// <para><see cref="m_tPositionTarget"/> and <see cref="m_tRotationTarget"/> are updated in <see cref="LateUpdate"/>.</para>
    /// </summary>
    public class CopyPositionAndRotation : MonoBehaviour
    {
        /// <summary>
        /// Target Transform for copying position.
        /// </summary>
        [SerializeField]
        private Transform m_tPositionTarget;

        /// <summary>
        /// Target Transform for copying rotation.
        /// </summary>
        [SerializeField]
        private Transform m_tRotationTarget;

        /// <summary>
        /// Unity callback called once per frame, but after all Update's are called.
        /// </summary>
        private void LateUpdate()
        {
            //If both targets are assigned, copy both position and rotation.
            if (m_tPositionTarget != null && m_tRotationTarget != null)
            {
                // Runs in LateUpdate, so targets moved during Update are read at their new pose.
                // World values are copied, so this object's parent does not change the result.
                // Setting both in one call saves a second transform update.
                transform.SetPositionAndRotation(m_tPositionTarget.position, m_tRotationTarget.rotation);
            }
            else if (m_tPositionTarget != null)
            {
                //Copy only position if target is assigned.
                transform.position = m_tPositionTarget.position;
            }
            else if (m_tRotationTarget != null)
            {
                //Copy only rotation if target is assigned.
                transform.rotation = m_tRotationTarget.rotation;
            }
        }

        /// <summary>
        /// Sets the same target Transform for both position and rotation copying.
        /// </summary>
        /// <param name="_tTarget">Target Transform.</param>
        public void SetTarget(Transform _tTarget)
        {
            //Set the same Transform as target for both position and rotation.
            SetTarget(_tTarget, _tTarget);
        }

        /// <summary>
        /// Sets separate target Transforms for position and rotation copying.
        /// </summary>
        /// <param name="_tPositionTarget">Target Transform for position copying.</param>
        /// <param name="_tRotationTarget">Target Transform for rotation copying.</param>
        public void SetTarget(Transform _tPositionTarget, Transform _tRotationTarget)
        {
            //Set the target Transforms for position and rotation copying.
            m_tPositionTarget = _tPositionTarget;
            // Passing null stops copying for that part. The object keeps the pose it was last
            // given.
            m_tRotationTarget = _tRotationTarget;
        }
	}
}
