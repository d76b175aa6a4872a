// Stand-in for the maker's NLib: the singletons (a component made on first use, and a plain object).
using UnityEngine;

namespace NLib
{
    /// <summary>The component's object is made on first use and lives on through scene loads.</summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_instance;

        public static T instance
        {
            get
            {
                // A destroyed instance compares equal to null, so a new one is found or made after it.
                if (s_instance == null)
                    s_instance = FindObjectOfType<T>();
                if (s_instance == null)
                {
                    var obj = new GameObject(typeof(T).Name);
                    s_instance = obj.AddComponent<T>();
                }
                return s_instance;
            }
        }

        public static T i { get { return instance; } }
    }

    public class NonMonoSingleton<T> where T : class, new()
    {
        private static T s_instance;

        public static T instance { get { return s_instance ?? (s_instance = new T()); } }
        public static T i { get { return instance; } }
    }
}
