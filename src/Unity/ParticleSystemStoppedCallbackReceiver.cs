using System;
using UnityEngine;

namespace WelroRix.Unity
{
	/// <summary>
	/// MonoBehaviour that receives and invokes events when the attached ParticleSystem stops.
	/// </summary>
	[RequireComponent(typeof(ParticleSystem))]
	[DisallowMultipleComponent]
	public class ParticleSystemStoppedCallbackReceiver : MonoBehaviour
	{
		/// <summary>
		/// The attached ParticleSystem.
		/// </summary>
		[SerializeField]
		private ParticleSystem m_particleSystem;

		/// <summary>
		/// Event triggered when the ParticleSystem stops.
		/// </summary>
		public Action ParticleSystemStoppedEvent;

		/// <summary>
		/// Gets the attached ParticleSystem.
		/// </summary>
		public ParticleSystem ParticleSystem => m_particleSystem;

		/// <summary>
		/// Resets the component by automatically referencing the ParticleSystem.
		/// </summary>
		private void Reset()
		{
			// Reset runs when the component is added or reset in the editor. It fills the
			// reference with the ParticleSystem that RequireComponent guarantees.
			m_particleSystem = GetComponent<ParticleSystem>();
		}
		
		/// <summary>
		/// Initializes the component and sets the ParticleSystem's stop action to Callback.
		/// </summary>
		private void Awake()
		{
			// main returns a module struct that writes through to the system, so changing the copy
			// takes effect. Unity sends OnParticleSystemStopped only with the Callback stop
			// action, so this overrides any stop action set in the Inspector.
			ParticleSystem.MainModule mainModule = m_particleSystem.main;
			mainModule.stopAction = ParticleSystemStopAction.Callback;
		}

		/// <summary>
		/// Unity's callback when the ParticleSystem stops.
		/// </summary>
		private void OnParticleSystemStopped()
		{
			// Invoke the ParticleSystemStoppedEvent if it has any subscribers.
			ParticleSystemStoppedEvent?.Invoke();
		}
	}
}
