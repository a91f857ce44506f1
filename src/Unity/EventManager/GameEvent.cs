using System;
using UnityEngine;

namespace WelroRix.Unity.EventManager
{
    /// <summary>
    /// Abstract class that all game events must inherit from.
    /// </summary>
    public abstract class GameEvent : IDisposable
    {
        /// <summary>
        /// This is a base class for event payloads. The dispatcher calls Dispose on every triggered
        /// event, whether or not it had listeners.
        /// </summary>
        public GameEvent() { }

        /// <summary>
        /// By default this does nothing, but can be overridden for a particular event type to do some final processing after
        /// <see cref="UnityEventManager{TEvent}.TriggerEvent(TEvent)"/> has passed the event to its listeners.
        /// 
        /// However as this is called directly afterwards by <see cref="UnityEventManager{TEvent}.TriggerEvent(TEvent)"/>, anything you might need for this can be done
        /// at the time you call <see cref="UnityEventManager{TEvent}.TriggerEvent(TEvent)"/>.
        /// </summary>
        public virtual void Dispose() { }
    }
}
