// Stand-in for Unity's engine (UnityEngine): the base of every engine object, with Unity's null rules.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value; } }

        internal Object cloneAsset() { var copy = (Object)MemberwiseClone(); copy.m_destroyed = false; return copy; }

        /// <summary>
        /// The type's plain name is used here, so an engine object prints as "Cube (GameObject)".
        /// Unity's ToString also gives the namespace, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && isNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        static bool isNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static bool operator ==(Object a, Object b) { return isNull(a) ? isNull(b) : !isNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !isNull(o); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Prefab.instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Prefab.instantiate(original, parent); }

        /// <summary>Destroys at the end of the frame (or once t seconds have passed).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) EngineLoop.s_destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_time + t));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in EngineLoop.allObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (typeof(T) == typeof(GameObject)) return go as T;
                var c = go.GetComponent(typeof(T)) as T;
                if (c) return c;
            }
            return null;
        }
    }
}
