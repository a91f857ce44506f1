using WelroRix.Unity.Extensions;
using UnityEngine;

namespace WelroRix.Unity.TransformUtility
{
	/// <summary>
	/// MonoBehaviour that makes the attached GameObject face the main camera.
	/// </summary>
	public class BillboardRotation : MonoBehaviour
	{
		/// <summary>
		/// Reference to the main camera.
		/// </summary>
		private Transform m_tMainCamera;

		/// <summary>
		/// Unity callback when the component is destroyed.
		/// </summary>
		private void OnDestroy()
		{
			m_tMainCamera = null;
		}

		/// <summary>
		/// Unity callback called when the component is started.
		/// </summary>
		private void Start()
		{
			//Cache the reference to the main camera when the component starts.
			m_tMainCamera = Camera.main?.transform;
		}

		/// <summary>
		/// Unity callback called once per frame.
		/// </summary>
		private void Update()
		{
			// The camera is looked up once in Start, so if no main camera exists then, the object
			// never turns. Forward is set from the camera toward the object, so the object's
			// forward axis points away from the camera.
			if (m_tMainCamera == null)
			{
				return;
			}

			//Set the rotation of the GameObject to face the main camera.
			this.transform.rotation = Quaternion.LookRotation(this.transform.position - m_tMainCamera.position);
		}
	}
}
