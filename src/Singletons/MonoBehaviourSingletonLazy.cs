/*
 * Gives one T that is created on the first read of Instance, on a new GameObject named
 * LazySingleton, when no copy exists yet. A copy placed in a scene that wakes first claims the
 * slot instead, and duplicates destroy their GameObject.
 */
using UnityEngine;

namespace WelroRix.Singletons
{
    public class MonoBehaviourSingletonLazy<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    var gameObject = new GameObject("LazySingleton");
                    // AddComponent runs Awake at once, so for a T derived from this class the slot
                    // is already set there, along with the scene-survival step.
                    s_instance = gameObject.AddComponent<T>();
                }

                return s_instance;
            }
        }

        protected virtual void Awake()
        {
            if (s_instance == null)
            {
                s_instance = this as T;

                if (transform.parent != null)
                {
                    transform.SetParent(null);
                }

                DontDestroyOnLoad(gameObject);
            }
            else if (s_instance != this)
            {
                Destroy(gameObject);
            }
        }

        private void OnDestroy()
        {
            if (s_instance == this)
            {
                s_instance = null;
            }
        }
    }
}
