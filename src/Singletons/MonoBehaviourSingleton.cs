/*
 * Keeps one live component of type T: the first copy to run Awake claims the static slot, runs and
 * clears any queued creation callbacks and, when flagged, survives scene loads, while later copies
 * destroy their own GameObject. Callbacks added before that point wait in OnInstanceCreated, and
 * those added after run at once. OnDestroy frees the slot only for its holder, so a new copy can
 * claim it later.
 */
using System;
using UnityEngine;

namespace WelroRix.Singletons
{
    public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {       
        public bool m_bDontDestroyOnLoad;

        private static T s_instance;

        public static T Instance { get { return s_instance; } }

        public static Action OnInstanceCreated;

        protected virtual void Awake()
        {
            CreateInstance();
        }

        protected void CreateInstance()
        {
            if (s_instance == null)
            {
                s_instance = this as T;
                OnInstanceCreated?.Invoke();
                // Clearing means each queued callback runs once, and a later replacement instance
                // does not fire them again.
                OnInstanceCreated = null;

                if (m_bDontDestroyOnLoad == true)
                {
                    if (transform.parent != null)
                    {
                        // Unity keeps only root objects across scene loads, so the object is
                        // detached from its parent first.
                        transform.SetParent(null);
                    }
                    

                    DontDestroyOnLoad(gameObject);
                }

            }
            else if (s_instance != this)
            {
                Destroy(gameObject);
            }
        }

        public static void AddInstanceCreatedListener(Action _delegate)
        {
            if (s_instance != null)     // not listener: process
            {
                _delegate?.Invoke();
            }
            else        // is listener: add
            {
                OnInstanceCreated += _delegate;
            }

            
        }


        public static void RemoveInstanceCreatedListener(Action _delegate)
        {
            if (s_instance == null)      // is listener: remove
            {
                OnInstanceCreated -= _delegate;
            }
        }

        protected virtual void OnDestroy()
        {
            if (s_instance == this)
            {
                s_instance = null;
            }
        }
    }

}
