/*
 * Forces this object's rotation to fixed Euler angles, in local or world space, every LateUpdate.
 * This overrides any rotation set earlier in the frame.
 */
using UnityEngine;

namespace WelroRix.Unity.TransformUtility
{
    [RequireComponent(typeof(Transform))]
    public class TransformLockRotation : MonoBehaviour
    {
        [SerializeField]
        private bool m_bLocalSpace = true;

        [SerializeField]
        private Vector3 m_v3Rotation;

        private void LateUpdate()
        {
            UpdateRotation();
        }

        /// <summary>
        /// Can also be called directly to apply the angles at once.
        /// </summary>
        public void UpdateRotation()
        {
            if (m_bLocalSpace)
            {
                transform.localRotation = Quaternion.Euler(m_v3Rotation);
            }
            else
            {
                transform.rotation = Quaternion.Euler(m_v3Rotation);
            }
        }
    }
}
