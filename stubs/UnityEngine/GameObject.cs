// Stand-in for Unity's engine (UnityEngine): GameObject, a named node holding components and a transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_isSceneRoot;
        RectTransform m_transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            EngineLoop.s_roots.Add(this);
            m_isSceneRoot = true;
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components) AddComponent(type);
        }

        /// <summary>A detached object (a prefab or an instance being built): outside the scene, never active.</summary>
        internal GameObject(string name, bool detached)
        {
            this.name = name;
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf || m_destroyed) return false;
                var p = m_transform.m_parent;
                return p == null ? m_isSceneRoot : p.m_gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool before = activeInHierarchy;
            m_activeSelf = value;
            EngineLoop.activationChanged(this, before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return m_transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (activeInHierarchy) EngineLoop.wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_components)
                if (!c.m_destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy || !m_transform.root.m_gameObject.m_isSceneRoot) collect(this, list, includeInactive);
            return list.ToArray();
        }

        // Inactive objects are left out unless asked for (in a prefab, by their own active flags).
        static void collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.m_activeSelf) return;
            foreach (var c in go.m_components)
                if (!c.m_destroyed && c is T t) list.Add(t);
            foreach (var child in go.m_transform.m_children)
                collect(child.m_gameObject, list, includeInactive);
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (var go in EngineLoop.allObjects())
                if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
    }
}
