// Stand-in for Unity's engine (UnityEngine): how prefabs are built from views and how objects are cloned.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A prefab is a detached object tree: the root with its component, each serialized Component/GameObject field that
    /// is still null given a blank child named after the field (recursively, skipping a type already on the way down),
    /// and the view's values applied. Instantiating clones a tree as Unity does (serialized fields copied, references
    /// inside the tree pointed at the copies) and then wakes it.
    /// </summary>
    internal static class Prefab
    {
        const BindingFlags fieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly object skip = new object();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        /// <summary>A component type by full or plain name, from every loaded assembly.</summary>
        internal static Type findType(string name)
        {
            if (s_types.TryGetValue(name, out var found)) return found;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                found = types.FirstOrDefault(t => (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t));
                if (found != null) break;
            }
            return s_types[name] = found;
        }

        #region Build
        internal static GameObject build(Type type, JObject view, string name, List<Type> way)
        {
            var go = new GameObject(name, true);
            way = new List<Type>(way);
            if (type != null && !typeof(Transform).IsAssignableFrom(type))
            {
                way.Add(type);
                fill(go.AddComponent(type), view, go, way);
            }
            if (view == null) return go;
            foreach (var prop in view.Properties())
            {
                switch (prop.Name)
                {
                    case "name": go.name = (string)prop.Value; break;
                    case "active": go.m_activeSelf = (bool)prop.Value; break;
                    case "tag": go.tag = (string)prop.Value; break;
                    case "position": go.transform.localPosition = (Vector3)convert(prop.Value, typeof(Vector3), prop.Name, go, way); break;
                    case "components":
                        foreach (var extra in prop.Value) fill(go.AddComponent(findType((string)extra)), null, go, way);
                        break;
                    case "children":
                        foreach (JObject child in prop.Value)
                            build(child["type"] != null ? findType((string)child["type"]) : null, child, (string)child["name"], way).transform.attachDetached(go.transform);
                        break;
                }
            }
            return go;
        }

        static readonly string[] objectKeys = { "type", "name", "active", "tag", "position", "components", "children" };

        /// <summary>Gives a component (or a serializable object) its view values and blank parts.</summary>
        static void fill(object target, JObject view, GameObject owner, List<Type> way)
        {
            var type = target.GetType();
            var done = new HashSet<string>(objectKeys);
            foreach (var f in serializedFields(type))
            {
                var token = view?[f.Name];
                object value = token != null ? convert(token, f.FieldType, f.Name, owner, way)
                    : f.GetValue(target) == null ? blank(f.FieldType, f.Name, owner, way) : skip;
                if (value != skip) f.SetValue(target, value);
                done.Add(f.Name);
            }
            if (view == null) return;
            foreach (var prop in view.Properties())
            {
                if (done.Contains(prop.Name)) continue;
                var pi = type.GetProperty(prop.Name, BindingFlags.Instance | BindingFlags.Public);
                if (pi != null && pi.CanWrite) pi.SetValue(target, convert(prop.Value, pi.PropertyType, prop.Name, owner, way));
                else Debug.LogWarning("view key " + prop.Name + " names no field of " + type.Name);
            }
        }

        static IEnumerable<FieldInfo> serializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(fieldFlags))
                    if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        static bool isReference(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

        static bool isSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && !typeof(Object).IsAssignableFrom(t) && !t.FullName.StartsWith("System.") && t.GetConstructor(Type.EmptyTypes) != null;
        }

        static Type listElement(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        /// <summary>What Unity's deserializer leaves in a field the prefab does not set: a blank child for a reference, "" for a string, empty collections.</summary>
        static object blank(Type t, string name, GameObject owner, List<Type> way)
        {
            // Unity leaves a GameObject or Component field that the prefab does not assign set to
            // null. This stub instead builds a blank child named after the field and stores that
            // child, or its component of the field's type.
            if (isReference(t)) return blankChild(t, name, owner, way);
            if (t == typeof(string)) return "";
            var elem = t.IsArray ? t.GetElementType() : listElement(t);
            if (elem != null)
            {
                var items = new List<object>();
                if (isReference(elem))
                {
                    var child = blankChild(elem, name, owner, way);
                    if (child != null) items.Add(child);
                }
                return collection(t, elem, items);
            }
            // A serializable class that is already on the way down is left unset, so the nesting
            // stops at its first repeat. Unity instead keeps nesting such classes until it reaches
            // its serialization depth limit.
            if (isSerializableClass(t) && !way.Contains(t))
            {
                var o = Activator.CreateInstance(t);
                fill(o, null, owner, new List<Type>(way) { t });
                return o;
            }
            return skip;
        }

        static object blankChild(Type t, string name, GameObject owner, List<Type> way)
        {
            bool plain = t == typeof(GameObject) || typeof(Transform).IsAssignableFrom(t);
            if (!plain && (t.IsAbstract || way.Contains(t))) return null;
            var child = build(plain ? null : t, null, name, way);
            child.transform.attachDetached(owner.transform);
            return pick(child, t);
        }

        static object pick(GameObject go, Type t) { return t == typeof(GameObject) ? (object)go : go.GetComponent(t); }

        static object collection(Type t, Type elem, List<object> items)
        {
            if (t.IsArray)
            {
                var arr = Array.CreateInstance(elem, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            var list = (IList)Activator.CreateInstance(t);
            foreach (var item in items) list.Add(item);
            return list;
        }

        /// <summary>A view value: a number, string, enum name, [x, y, z] vector, nested view, prefab path, or an array of these.</summary>
        static object convert(JToken token, Type t, string name, GameObject owner, List<Type> way)
        {
            if (token.Type == JTokenType.Null) return null;
            if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color))
            {
                var n = token.Select(v => (float)v).ToArray();
                float at(int i, float d) => i < n.Length ? n[i] : d;
                if (t == typeof(Vector2)) return new Vector2(at(0, 0f), at(1, 0f));
                if (t == typeof(Vector3)) return new Vector3(at(0, 0f), at(1, 0f), at(2, 0f));
                return new Color(at(0, 1f), at(1, 1f), at(2, 1f), at(3, 1f));
            }
            if (typeof(Object).IsAssignableFrom(t) && token.Type == JTokenType.String) return Resources.Load((string)token, t);
            if (isReference(t) && token is JObject jo)
            {
                var childType = jo["type"] != null ? findType((string)jo["type"]) : t == typeof(GameObject) || typeof(Transform).IsAssignableFrom(t) ? null : t;
                var child = build(childType, jo, name, way);
                child.transform.attachDetached(owner.transform);
                return pick(child, t);
            }
            if (typeof(Events.UnityEvent).IsAssignableFrom(t) && token is JArray calls)
            {
                var e = (Events.UnityEvent)Activator.CreateInstance(t);
                foreach (var call in calls.Select(c => ((string)c).Split('.')))
                    e.m_persistentCalls.Add(new Events.PersistentCall { target = owner.GetComponent(findType(call[0])), methodName = call[1] });
                return e;
            }
            var elem = t.IsArray ? t.GetElementType() : listElement(t);
            if (elem != null && token is JArray arr)
                return collection(t, elem, arr.Select(v => convert(v, elem, name, owner, way)).ToList());
            if (isSerializableClass(t) && token is JObject data)
            {
                var o = Activator.CreateInstance(t);
                fill(o, data, owner, way);
                return o;
            }
            return token.ToObject(t);
        }
        #endregion

        #region Instantiate
        internal static Object instantiate(Object original, Transform parent)
        {
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // MemberwiseClone is a shallow copy, so a reference-type field such as a list or a
                // [Serializable] class object stays shared with the original. Unity's Instantiate
                // of an asset gives the clone its own copy of that serialized data.
                var copy = original.cloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var go = cloneTree(src, map);
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform) || pair.Key is RectTransform)
                    copyFields(pair.Key, pair.Value, map);
            go.name = src.name + "(Clone)";
            if (parent != null) go.transform.SetParent(parent, false);
            else
            {
                EngineLoop.s_roots.Add(go);
                go.m_isSceneRoot = true;
                EngineLoop.activationChanged(go, false);
            }
            return map[original];
        }

        static GameObject cloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { tag = src.tag, m_activeSelf = src.m_activeSelf };
            map[src] = go;
            Transform from = src.transform, to = go.transform;
            map[from] = to;
            to.m_localPosition = from.m_localPosition;
            to.m_localRotation = from.m_localRotation;
            to.m_localScale = from.m_localScale;
            foreach (var c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).m_enabled = b.m_enabled;
                go.m_components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in from.m_children)
                cloneTree(child.gameObject, map).transform.attachDetached(to);
            return go;
        }

        /// <summary>Copies serialized fields (every field of an engine type), pointing references inside the clone at the copies.</summary>
        static void copyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(fieldFlags))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    var value = cloneValue(f.GetValue(src), map);
                    if (value != skip) f.SetValue(dst, value);
                }
            }
        }

        static object cloneValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            var t = v.GetType();
            var elem = t.IsArray ? t.GetElementType() : listElement(t);
            if (elem != null) return collection(t, elem, ((IEnumerable)v).Cast<object>().Select(x => cloneValue(x, map)).ToList());
            if (!isSerializableClass(t)) return skip;
            var n = Activator.CreateInstance(t);
            copyFields(v, n, map);
            return n;
        }
        #endregion
    }
}
