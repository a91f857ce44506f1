using System;
using System.Collections.Generic;
using WelroRix.Unity.Extensions;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

namespace WelroRix.Unity
{
	/// <summary>
	/// <para>
	/// Derive from this class and override its <see cref="OnAfterInitialized"/> method, which is called after all of the IOrderedInitializable have initialized.
	/// </para>
	/// <para>
	/// In order to force the initializer to wait for something, so the callbacks aren't called until said thing has happened, you must start coroutines on your 
	/// IOrderedInitializable until they are finished before calling the provided InitializationCallback.
	/// </para>
	/// </summary>
	public class OrderedInitializer : SerializedMonoBehaviour
	{
		/// <summary>
		/// Delegate for initialization callbacks.
		/// </summary>
		public delegate void InitializationCallback();

		/// <summary>
		/// Odin serializes this list so it can hold interface references, which Unity's own
		/// serializer cannot store.
		/// </summary>
		[OdinSerialize]
		private List<IOrderedInitializable> m_liInitializables;

		private bool m_bOrderedAwakeFinished;

		private bool m_bStartCalled;

		/// <summary>
		/// -1 means no step has run yet. Each DoNext call increments before indexing, so the first
		/// item used is 0.
		/// </summary>
		private int m_iInitializationIndex = -1;

		/// <summary>
		/// Unity Awake method, overridden to start orderedAwake initialization queue.
		/// </summary>
		protected virtual void Awake()
		{
			StartOrderedAwake();
		}

		/// <summary>
		/// Resets and starts the orderedAwake initialization.
		/// </summary>
		private void StartOrderedAwake()
		{
			m_iInitializationIndex = -1;
			DoNextOrderedAwake();
		}

		/// <summary>
		/// Processes the next step in the orderedAwake initialization.
		/// </summary>
		private void DoNextOrderedAwake()
		{
			// Each item gets DoNextOrderedAwake as its callback, so the next one starts only when
			// the current one calls it. An item that never calls back stops the chain, and one
			// that calls twice skips the following item.
			m_iInitializationIndex++;
			if (m_liInitializables == null || m_liInitializables.Count <= m_iInitializationIndex)
			{
				m_bOrderedAwakeFinished = true;
				// Start may already have run while awake steps were waiting. Whichever of the two
				// finishes last begins the Start chain, so it begins only once.
				if (m_bStartCalled)
				{
					StartOrderedStart();
				}
			}
			else
			{
				// A throwing item is logged and skipped so later items still initialize. If it had
				// already invoked the callback before throwing, the chain advances twice.
				try
				{
					m_liInitializables[m_iInitializationIndex].OrderedAwake(DoNextOrderedAwake);
				}
				catch (Exception exception)
				{
					Debug.LogException(exception, this);
					DoNextOrderedAwake();
				}
			}
		}

		/// <summary>
		/// Unity Start method, overridden to start ordered Start initialization queue.
		/// </summary>
		private void Start()
		{
			m_bStartCalled = true;
			if (m_bOrderedAwakeFinished)
			{
				StartOrderedStart();
			}
		}

		/// <summary>
		/// Resets and starts the ordered Start initialization.
		/// </summary>
		private void StartOrderedStart()
		{
			// Reuses the same counter as the Awake chain, which has finished by this point.
			m_iInitializationIndex = -1;
			DoNextOrderedStart();
		}

		/// <summary>
		/// Processes the next step in the ordered Start initialization.
		/// </summary>
		private void DoNextOrderedStart()
		{
			m_iInitializationIndex++;
			if (m_liInitializables == null || m_liInitializables.Count <= m_iInitializationIndex)
			{
				// Also reached for a null or empty list, so OnAfterInitialized fires whenever the
				// Start chain runs.
				OnAfterInitialized();
				return;
			}
			try
			{
				m_liInitializables[m_iInitializationIndex].OrderedStart(DoNextOrderedStart);
			}
			catch (Exception exception)
			{
				Debug.LogException(exception, this);
				DoNextOrderedStart();
			}
		}

		/// <summary>
		/// Called after the initialization is complete.
		/// </summary>
		protected virtual void OnAfterInitialized()
		{
		}
	}

	/// <summary>
	/// Generic version of <see cref="OrderedInitializer"/>.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public abstract class OrderedInitializer<T> : OrderedInitializer where T : MonoBehaviour
	{
		/// <summary>
		/// Gets the instance of the current generic type.
		/// </summary>
		public static OrderedInitializer<T> Instance { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the ordered initialization is complete.
		/// </summary>
		public static bool bInitialized { get; private set; }

		/// <summary>
		/// Event that triggers after the ordered initialization is complete.
		/// </summary>
		private static event Action OnInitialized;

		/// <summary>
		/// Unity Awake method, overridden to set the instance and initialize ordered Awake.
		/// </summary>
		protected override void Awake()
		{
			// Static members exist separately for each T, so every derived initializer has its own
			// Instance, flag and event. Instance is set before the Awake chain so items can
			// already reach it.
			Instance = this;
			base.Awake();
		}

		/// <summary>
		/// Unity OnDestroy method, overridden to reset the initialization state.
		/// </summary>
		private void OnDestroy()
		{
			// Only the flag resets. Instance keeps the destroyed object until another Awake
			// replaces it.
			bInitialized = false;
		}

		/// <summary>
		/// Marks the initialization as finished, triggers the OnInitialized event, and resets it. 
		/// Override this method to add specific actions to be taken after all managers are initialized. 
		/// Always call the base method to ensure the initialization state is properly set.
		/// </summary>
		protected override void OnAfterInitialized()
		{
			// Set the initialization state to true
			bInitialized = true;

			// Trigger the OnInitialized event
			OnInitialized?.Invoke();
			// Listeners run once and are then dropped. Later subscribers are invoked at once by
			// AddInitializedListener while bInitialized is true.
			OnInitialized = null;
		}

		/// <summary>
		/// Adds a listener to the initialized event. If already initialized, invokes the listener immediately.
		/// </summary>
		/// <param name="_delegate">The action to invoke on initialization.</param>
		public static void AddInitializedListener(Action _delegate)
		{
			// After OnDestroy clears the flag, new listeners wait for the next completed
			// initialization.
			if (bInitialized)
			{
				_delegate?.Invoke();
			}
			else
			{
				OnInitialized += _delegate;
			}
		}
	}
}
