// Stand-in for Unity's engine (UnityEngine): Transform/RectTransform, the object tree with local and world placement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        /// <summary>
        /// Each axis is multiplied straight through and parent rotations are ignored. Unity folds a
        /// rotated parent's scale into the result, so a rotated child under a non-uniformly scaled
        /// parent gets a skewed value there that this stub does not reproduce.
        /// </summary>
        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            var w = m_localRotation * Vector3.Scale(m_localScale, p) + m_localPosition;
            return m_parent == null ? w : m_parent.TransformPoint(w);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent != null) p = m_parent.InverseTransformPoint(p);
            var v = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
            return new Vector3(div(v.x, m_localScale.x), div(v.y, m_localScale.y), div(v.z, m_localScale.z));
        }

        static float div(float a, float b) { return b == 0f ? 0f : a / b; }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }

        public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (parent == m_parent) return;
            var go = m_gameObject;
            bool before = go.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            detach();
            m_parent = parent;
            if (parent != null) parent.m_children.Add(this);
            else { EngineLoop.s_roots.Add(go); go.m_isSceneRoot = true; }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = parent == null ? Vector3.one : parent.lossyScale;
                m_localScale = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
            }
            EngineLoop.activationChanged(go, before);
        }

        /// <summary>Hangs a detached object under another while a prefab or clone is built (no activation).</summary>
        internal void attachDetached(Transform parent)
        {
            m_parent = parent;
            parent.m_children.Add(this);
        }

        internal void detach()
        {
            if (m_parent != null) m_parent.m_children.Remove(this);
            else EngineLoop.s_roots.Remove(m_gameObject);
            m_parent = null;
            m_gameObject.m_isSceneRoot = false;
        }

        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here. In Unity, SetSiblingIndex also reorders root
            // objects among the scene's roots.
            if (m_parent == null) return;
            var list = m_parent.m_children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        /// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.m_children.Find(c => c.m_gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    /// <summary>Every transform is one. The anchored position is the local x, y (anchors at the parent's centre); no layout runs.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_localPosition.x, m_localPosition.y); }
            set { m_localPosition = new Vector3(value.x, value.y, m_localPosition.z); }
        }
    }
}
