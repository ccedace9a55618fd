// Stand-in for the Unity engine: Object, GameObject and Component, with creation, lookup, copy and
// end-of-frame destruction as the engine does them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }

        /// <summary>A destroyed object compares equal to null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        /// <summary>
        /// Only reference identity counts here, so a destroyed object's Equals(null) is false,
        /// while Unity's Equals treats a destroyed object as null just as its == operator does.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) { if (obj != null) Host.MarkDestroy(obj); }
        public static void DestroyImmediate(Object obj) { if (obj != null) Host.DestroyNow(obj); }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
            => Copy.Of(original, parent, worldPositionStays, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => Copy.Of(original, parent, false, Tuple.Create(position, rotation));

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
            => Host.Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool _active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            components.Add(new Transform { gameObject = this });
            if (!asset) Host.Scene.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// A plain string compare in this stub: Unity logs an error when the tag is not defined,
        /// and here an unknown tag just gives false.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            _active = value;
            if (!was && activeInHierarchy) Host.Activated(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Serializer.FillEmpty(c);
            components.Add(c);
            Host.Added(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type t) => components.FirstOrDefault(t.IsInstanceOfType);
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(transform, found, includeInactive);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t) Collect(child, found, includeInactive);
        }
        public T GetComponentInParent<T>()
        {
            // Inactive objects are not skipped here, while Unity's GetComponentInParent by default
            // returns only components on active game objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString() };
            go.AddComponent<MeshRenderer>();
            // Every primitive gets a box collider and an empty named mesh here, with a flat box
            // for Quad, whereas Unity gives spheres, capsules and cylinders their own collider
            // shapes, planes and quads a mesh collider, and real mesh data.
            var box = go.AddComponent<BoxCollider>();
            if (type == PrimitiveType.Quad) box.size = new Vector3(1, 1, 0);
            return go;
        }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>Fills and copies fields as the engine's serializer does.</summary>
    static class Serializer
    {
        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized)
                        yield return f;
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool IsPlainSerializable(Type t)
            => t.IsClass && t.IsSerializable && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
               && !t.IsArray && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t);

        /// <summary>Lists, arrays and [Serializable] classes start empty, not null.</summary>
        internal static void FillEmpty(object o)
        {
            foreach (var f in Fields(o.GetType()))
            {
                if (f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t)) f.SetValue(o, Activator.CreateInstance(t));
                else if (IsPlainSerializable(t)) { var v = Activator.CreateInstance(t); FillEmpty(v); f.SetValue(o, v); }
            }
        }

        internal static void CopyFields(object from, object to, Func<Object, Object> map)
        {
            foreach (var f in Fields(from.GetType()))
                f.SetValue(to, Value(f.GetValue(from), f.FieldType, map));
        }

        static object Value(object v, Type t, Func<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map(o);
            if (t.IsArray)
            {
                var src = (Array)v;
                var dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(Value(src.GetValue(i), t.GetElementType(), map), i);
                return dst;
            }
            if (IsList(t))
            {
                var dst = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) dst.Add(Value(e, t.GetGenericArguments()[0], map));
                return dst;
            }
            if (IsPlainSerializable(v.GetType()))
            {
                var copy = Activator.CreateInstance(v.GetType());
                CopyFields(v, copy, map);
                return copy;
            }
            // A public field of a reference type the serializer does not handle, such as a
            // Dictionary, becomes null in the copy, whereas Unity leaves the copy's own initial
            // value.
            return t.IsValueType || t == typeof(string) ? v : null;
        }
    }

    /// <summary>Instantiate: a deep copy whose references into the copied hierarchy point at the copies.</summary>
    static class Copy
    {
        internal static T Of<T>(T original, Transform parent, bool worldPositionStays, Tuple<Vector3, Quaternion> place) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Unity can also instantiate other objects, such as materials, but this stub throws
            // for anything that is not a game object or a component.
            if (source == null) throw new ArgumentException("Instantiate: not a GameObject or Component: " + original);
            var map = new Dictionary<Object, Object>();
            bool wasLoading = Host.Loading;
            Host.Loading = true;
            GameObject root = Clone(source.transform, map).gameObject;
            Host.Loading = wasLoading;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    Serializer.CopyFields(c, pair.Value, o => o != null && map.TryGetValue(o, out var m) ? m : o);
            root.name = source.name + "(Clone)";
            Transform t = root.transform;
            if (place != null)
            {
                t.SetParent(parent, false);
                t.position = place.Item1;
                t.rotation = place.Item2;
            }
            else if (parent != null) t.SetParent(parent, worldPositionStays);
            else
            {
                t.position = source.transform.position;
                t.rotation = source.transform.rotation;
            }
            if (!Host.Loading) Host.AwakeTree(root);
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        static Transform Clone(Transform src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.gameObject.tag, layer = src.gameObject.layer };
            go.SetActive(src.gameObject.activeSelf);
            map[src.gameObject] = go;
            map[src] = go.transform;
            go.transform.localPosition = src.localPosition;
            go.transform.localRotation = src.localRotation;
            go.transform.localScale = src.localScale;
            foreach (var c in src.gameObject.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                Host.Added(copy);
                map[c] = copy;
            }
            foreach (Transform child in src)
                Clone(child, map).SetParent(go.transform, false);
            return go.transform;
        }
    }
}
