/*
 * Creates one T with its parameterless constructor on the first read of Instance and returns that
 * object on later reads. Subclasses can call InitializeInstance to create it early.
 */
using UnityEngine;

namespace WelroRix.Singletons
{
    public class Singleton<T> where T : class, new()
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                InitializeInstance();
                return s_instance;
            }
        }

        protected static void InitializeInstance()
        {
            if (s_instance == null)
            {
               
                s_instance = new T();
            }
        }
    }
}
