using System;
using UnityEngine;

namespace WelroRix.Unity
{
	/// <summary>
	/// Represents a generic collider component that supports Box, Sphere, and Capsule collider types.
	/// </summary>
	[Serializable]
	public class GenericCollider : MonoBehaviour
	{
		/// <summary>
		/// Enumeration defining supported collider types.
		/// </summary>
		public enum ColliderType
		{
			/// <summary>
			/// Box collider type.
			/// </summary>
			Box,
			/// <summary>
			/// Sphere collider type.
			/// </summary>
			Sphere,
			/// <summary>
			/// Capsule collider type.
			/// </summary>
			Capsule
		}

		/// <summary>
		/// The selected collider type, editable in the Inspector.
		/// </summary>
		[SerializeField]
		private ColliderType m_eColliderType;

		/// <summary>
		/// Whether the auto generated collider detects physic Collisions or just the Trigger. Editable in the Inspector.
		/// </summary>
		[SerializeField]
		private bool m_bIsTrigger;

		/// <summary>
		/// Whether the Collider should be generated on Awake. Editable in the Inspector.
		/// </summary>
		[SerializeField]
		private bool m_bGenerateOnAwake;

		/// <summary>
		/// Stores the Unity Collider component.
		/// </summary>
		private Collider m_collider;

		/// <summary>
		/// The local position of the Collider, editable in the Inspector.
		/// </summary>
		[SerializeField]
		private Vector3 m_v3ColliderCenter;

		/// <summary>
		/// The dimensions of the Collider that is only applied, if <see cref="ColliderType.Box"/> is selected. Editable in the Inspector.
		/// </summary>
		[SerializeField]
		private Vector3 m_v3BoxColliderSize;

		/// <summary>
		/// The radius of the Collider that is only applied, if <see cref="ColliderType.Sphere"/> is selected. Editable in the Inspector.
		/// </summary>
		[SerializeField]
		private float m_fSphereRadius;

		/// <summary>
		/// The radius of the Collider that is only applied, if <see cref="ColliderType.Capsule"/> is selected. Editable in the Inspector.
		/// </summary>
		[SerializeField]
		private float m_fCapsuleRadius;

		/// <summary>
		/// The height of the Collider that is only applied, if <see cref="ColliderType.Capsule"/> is selected. Editable in the Inspector.
		/// </summary>
		[SerializeField]
		private float m_fCapsuleHeight;

		/// <summary>
		/// Reference used for scaling the collider size. Editable in the Inspector.
		/// </summary>
		[SerializeField]
		private Transform m_tScaleReference;

		/// <summary>
		/// The <see cref="ColliderType"/> of the Collider.
		/// </summary>
		public ColliderType eColliderType => m_eColliderType;

		/// <summary>
		/// The generated Collider.
		/// </summary>
		public Collider Collider => m_collider;

		/// <summary>
		/// The <see cref="v3ColliderCenter"/> of the Collider.
		/// </summary>
		public Vector3 v3ColliderCenter => m_v3ColliderCenter;

		/// <summary>
		/// The <see cref="v3BoxColliderSize"/> of the Collider.
		/// </summary>
		public Vector3 v3BoxColliderSize => m_v3BoxColliderSize;

		/// <summary>
		/// The <see cref="fSphereRadius"/> of the Collider.
		/// </summary>
		public float fSphereRadius => m_fSphereRadius;

		/// <summary>
		/// The <see cref="fCapsuleRadius"/> of the Collider.
		/// </summary>
		public float fCapsuleRadius => m_fCapsuleRadius;

		/// <summary>
		/// The <see cref="fCapsuleHeight"/> of the Collider.
		/// </summary>
		public float fCapsuleHeight => m_fCapsuleHeight;

		/// <summary>
		/// Unity Awake function.
		/// </summary>
		private void Awake()
		{
			// With the flag off nothing is created, and Collider stays null until GenerateCollider
			// is called.
			if (m_bGenerateOnAwake)
			{
				GenerateCollider();
			}
		}

		/// <summary>
		/// Generate the Collider depending on the serialized settings.
		/// </summary>
		/// <returns>The generated Collider.</returns>
		public Collider GenerateCollider()
		{
			// Only the collider created here is removed, and any others on the GameObject stay.
			// Destroy takes effect at the end of the frame, so the old and new collider both exist
			// until then.
			if (m_collider != null)
			{
				Destroy(m_collider);
			}
			AdaptColliderSizeToReference();
			// Only the size fields of the selected type are applied. The values for the other
			// shapes are kept but ignored.
			switch (eColliderType)
			{
			case ColliderType.Box:
			{
				BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
				boxCollider.center = m_v3ColliderCenter;
				boxCollider.size = m_v3BoxColliderSize;
				m_collider = boxCollider;
				break;
			}
			case ColliderType.Sphere:
			{
				SphereCollider sphereCollider = gameObject.AddComponent<SphereCollider>();
				sphereCollider.center = m_v3ColliderCenter;
				sphereCollider.radius = m_fSphereRadius;
				m_collider = sphereCollider;
				break;
			}
			case ColliderType.Capsule:
			{
				CapsuleCollider capsuleCollider = gameObject.AddComponent<CapsuleCollider>();
				capsuleCollider.center = m_v3ColliderCenter;
				capsuleCollider.height = m_fCapsuleHeight;
				capsuleCollider.radius = m_fCapsuleRadius;
				m_collider = capsuleCollider;
				break;
			}
			}
			// Set after the switch so it applies to whichever shape was created.
			m_collider.isTrigger = m_bIsTrigger;
			return m_collider;
		}

		/// <summary>
		/// The method that applies the scale and local position of the scale reference to <see cref="v3BoxColliderSize"/> and <see cref="v3ColliderCenter"/>.
		/// </summary>
		private void AdaptColliderSizeToReference()
		{
			// Does nothing without a reference. Box size takes the reference's localScale and the
			// center takes its localPosition, while sphere and capsule values stay as they are.
			// Example: localScale (2, 1, 3) gives a box size of (2, 1, 3).
			if (m_tScaleReference != null)
			{
				m_v3BoxColliderSize.x = m_tScaleReference.localScale.x;
				m_v3BoxColliderSize.y = m_tScaleReference.localScale.y;
				m_v3BoxColliderSize.z = m_tScaleReference.localScale.z;
				m_v3ColliderCenter.x = m_tScaleReference.localPosition.x;
				m_v3ColliderCenter.y = m_tScaleReference.localPosition.y;
				m_v3ColliderCenter.z = m_tScaleReference.localPosition.z;
			}
		}
	}
}
