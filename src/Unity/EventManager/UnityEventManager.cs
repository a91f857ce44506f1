using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using WelroRix.Singletons;

namespace WelroRix.Unity.EventManager
{
    /// <summary>
    /// Central event manager for the game.
    /// 
    /// Can have listeners added and removed as needed.
    /// </summary>
    public class UnityEventManager<TEvent> : MonoBehaviourSingleton<UnityEventManager<TEvent>>, IOrderedInitializable where TEvent : GameEvent
    {
        #region -- Queue Limiting --
        /// <summary>If checked, will actively process queue events to around a maximum amount of time.
        /// If unchecked, all events in the queue will be fired every frame.</summary>
        [SerializeField] private bool LimitQueueProcesing = false;

        /// <summary>How much accumulated delta time is generous to process queue events.</summary>
        [SerializeField] private float QueueProcessTime = 0f;
        #endregion //Queue Limiting

        #region -- Event Storage --
        private Queue m_eventQueue = new Queue();
        private Dictionary<Type, GameEventDelegateBase> m_dictInvokeDelegates = new Dictionary<Type, GameEventDelegateBase>();
        private Dictionary<Delegate, GameEventDelegateBase> m_dictDelegateLookup = new Dictionary<Delegate, GameEventDelegateBase>();
        /// <summary>
        /// Maps each one-shot internal wrapper to the listener the caller passed in, so both
        /// lookups can be cleared after firing.
        /// </summary>
        private Dictionary<Delegate, Delegate> m_dictOnceLookups = new Dictionary<Delegate, Delegate>();
        #endregion //Event Storage

        #region --INITIALIZATION--

        protected override void OnDestroy()
        {
            base.OnDestroy();

            this.RemoveAll();
        }

        public void OrderedAwake(OrderedInitializer.InitializationCallback _finishedCallback)
        {
            CreateInstance();

            if (_finishedCallback != null)
                _finishedCallback();
        }

        public void OrderedStart(OrderedInitializer.InitializationCallback _finishedCallback)
        {
            if (_finishedCallback != null)
                _finishedCallback();
        }
        #endregion // INITIALIZATION

        #region -- DELEGATES --
        /// <summary>
        /// Signature of a listener for events of type T.
        /// </summary>
        public delegate void GameEventDelegate<T> (T _event) where T : TEvent;
        /// <summary>
        /// A non-generic wrapper lets listeners of different T share one multicast delegate per
        /// event type.
        /// </summary>
        private delegate void GameEventDelegateBase(GameEvent _event);
        #endregion //DELEGATES

        #region Event Listener Logic
        private GameEventDelegateBase AddDelegate<T> (GameEventDelegate<T> _delegate) where T : TEvent
        {
            // Early-out if we already had this listener
            if (m_dictDelegateLookup.ContainsKey(_delegate))
                return null;

            // Create a new non-generic delegate which calls our generic one.
            // This is the delegate we actually invoke.
            GameEventDelegateBase internalDelegate = (e) => _delegate((T)e);
            // The caller's delegate maps to its wrapper so RemoveListener can find the exact
            // instance to subtract.
            m_dictDelegateLookup[_delegate] = internalDelegate;

            // Listeners are keyed by the exact static T. TriggerEvent uses the runtime type, so a
            // listener for a base event type never receives subclasses.
            Type genericEventType = typeof(T);
            GameEventDelegateBase eventDelegateBase;
            if (m_dictInvokeDelegates.TryGetValue(genericEventType, out eventDelegateBase))
            {
                m_dictInvokeDelegates[genericEventType] = eventDelegateBase += internalDelegate;
            }
            else
            {
                m_dictInvokeDelegates[genericEventType] = internalDelegate;
            }
            return internalDelegate;
        }

        /// <summary>
        /// Start listening for an event of type T.
        /// </summary>
        public void AddListener<T> (GameEventDelegate<T> _delegate) where T : TEvent
        {
            AddDelegate(_delegate);
        }

        /// <summary>
        /// Start listening for an event of type T ... but only handle the event once, then stop listening for it.
        /// </summary>
        public void AddListenerOnce<T> (GameEventDelegate<T> _delegate) where T : TEvent
        {
            GameEventDelegateBase internalDelegate = AddDelegate(_delegate);
            if (internalDelegate != null)
                m_dictOnceLookups[internalDelegate] = _delegate;
        }

        /// <summary>
        /// Stop listening for an event of type T.
        /// </summary>
        public void RemoveListener<T> (GameEventDelegate<T> _delegate) where T : TEvent
        {
            GameEventDelegateBase internalDelegate;
            if (m_dictDelegateLookup.TryGetValue(_delegate, out internalDelegate))
            {
                Type eventType = typeof(T);
                GameEventDelegateBase tempDel;

                if (m_dictInvokeDelegates.TryGetValue(eventType, out tempDel))
                {
                    // Subtracting the last delegate leaves null, so the type entry is dropped and
                    // the type no longer counts as having listeners.
                    tempDel -= internalDelegate;
                    if (tempDel == null)
                    {
                        m_dictInvokeDelegates.Remove(eventType);
                    }
                    else
                    {
                        m_dictInvokeDelegates[eventType] = tempDel;
                    }
                }
                m_dictDelegateLookup.Remove(_delegate);
            }
        }

        /// <summary>
        /// Stop listening for any and all events.
        /// </summary>
        public void RemoveAll ()
        {
            m_dictInvokeDelegates.Clear();
            m_dictDelegateLookup.Clear();
            m_dictOnceLookups.Clear();
        }

        /// <summary>
        /// Check if this exact delegate is listening for event of type T.
        /// </summary>
        public bool bHasListener<T> (GameEventDelegate<T> _delegate) where T : TEvent
        {
            return m_dictDelegateLookup.ContainsKey(_delegate);
        }
        #endregion //EVENT LISTENER LOGIC

        #region Invoke Methods
        /// <summary>
        /// Fire an event instantly passing it to all listeners.
        /// 
        /// Calling this yourself is preferred over <see cref="QueueEvent(GameEvent)"/> due to less allocation overhead
        /// however, if you want the event to be distributed to listeners on the next update you can use the Queue method.
        /// </summary>
        public void TriggerEvent (TEvent _event)
        {
            if (_event == null)
                return;

            // Dispatch goes by runtime type; a TEvent variable holding a subclass reaches only
            // that subclass's listeners.
            Type eventType = _event.GetType();
            GameEventDelegateBase gameEventDelegate;
            if (m_dictInvokeDelegates.TryGetValue(eventType, out gameEventDelegate))
            {
                // If a listener throws, the one-shot cleanup and Dispose below are skipped.
                gameEventDelegate(_event);

                // A listener may have removed every listener for this type while running, so the
                // entry is checked again before reading it.
                if (m_dictInvokeDelegates.ContainsKey(eventType))
                {
                    // Remove listeners which should only be called once, of those that were called:
                    // a once listener added while the event was delivered stays for the next trigger.
                    Delegate[] arCalled = gameEventDelegate.GetInvocationList();
                    foreach (GameEventDelegateBase del in m_dictInvokeDelegates[eventType].GetInvocationList())
                    {
                        // One-shot listeners are removed only after the whole invocation list has
                        // run, so each fires exactly once per trigger.
                        if (m_dictOnceLookups.ContainsKey(del) && Array.IndexOf(arCalled, del) >= 0)
                        {
                            m_dictInvokeDelegates[eventType] -= del;
                            if (m_dictInvokeDelegates[eventType] == null)
                            {
                                m_dictInvokeDelegates.Remove(eventType);
                            }
                            m_dictDelegateLookup.Remove(m_dictOnceLookups[del]);
                            m_dictOnceLookups.Remove(del);
                        }
                    }
                }
            }

            //call this on the event afterwards to do any cleanup.
            _event.Dispose();
        }

        /// <summary>
        /// Enqueues an event to be distributed next <see cref="Update"/> call.
        /// 
        /// Returns true if the event was successfully queued, false if there were no listeners.
        /// </summary>
        public bool QueueEvent (GameEvent _event)
        {
            // Listeners are checked only when the event is queued; if they are removed before the
            // next Update, the event is still triggered, but to no one.
            if (!m_dictInvokeDelegates.ContainsKey(_event.GetType()))
            {
                Debug.LogWarning("EventManager: QueueEvent failed due to no listeners for event: " + _event.GetType());
                return false;
            }

            m_eventQueue.Enqueue(_event);
            return true;
        }

        private void Update ()
        {
            OnBeforeEventQueueUpdate();

            HandleEventQueue();

            OnAfterEventQueueUpdate();
        }

        private void HandleEventQueue ()
        {
            float fCurrentQueueProcessTime = 0f;
            while (m_eventQueue.Count > 0)
            {
                // The limit counts frame deltaTime once per event, not real time spent. Example:
                // with deltaTime 0.016 and a limit of 0.05, four events run before the check
                // breaks.
                if (LimitQueueProcesing)
                {
                    if(fCurrentQueueProcessTime > QueueProcessTime)
                        break;
                }

                // The `as` cast gives null for non-TEvent objects, and TriggerEvent ignores null,
                // so those entries are dropped without Dispose.
                TEvent eventFromQueue = m_eventQueue.Dequeue() as TEvent;
                TriggerEvent(eventFromQueue);

                if (LimitQueueProcesing) { fCurrentQueueProcessTime += Time.deltaTime; }
            }
        }

        protected virtual void OnBeforeEventQueueUpdate ()
        { 
        
        }

        protected virtual void OnAfterEventQueueUpdate ()
        { 
        
        }

        private void OnApplicationQuit ()
        {
            this.RemoveAll();
            m_eventQueue.Clear();
        }
        #endregion
    }
}
