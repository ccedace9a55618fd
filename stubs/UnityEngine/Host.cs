// Stand-in for the Unity engine: the player loop. The host program (example/) calls Frame to advance
// time; everything else here is what the engine does between its calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation { public string method; public float at, every; }

        internal static readonly List<GameObject> Scene = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<Object> toDestroy = new HashSet<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        /// <summary>Where Debug.Log lines go; the host prints them.</summary>
        public static Action<string> Output = Console.WriteLine;
        internal static bool Loading;
        public static int FrameCount { get; private set; }
        /// <summary>Every live scene object, roots and children.</summary>
        public static IEnumerable<GameObject> Objects => Scene.Where(g => g != null);

        internal static void Print(string s) => Output?.Invoke(s);
        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Print("EXCEPTION: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>A prefab asset: it and what is added under it never run until instantiated.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        internal static void MakeAsset(GameObject go)
        {
            foreach (var t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.asset = true;
                Scene.Remove(t.gameObject);
                foreach (var c in t.gameObject.components) behaviours.Remove(c as MonoBehaviour);
            }
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.asset || !(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (!Loading && c.gameObject.activeInHierarchy) Awake(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static void AwakeTree(GameObject root)
        {
            foreach (var mb in root.GetComponentsInChildren<MonoBehaviour>()) Awake(mb);
        }

        internal static void Activated(GameObject go)
        {
            if (!go.asset && !Loading) AwakeTree(go);
        }

        /// <summary>Builds a scene: objects made inside build wake together once it is done.</summary>
        public static void Load(System.Action build)
        {
            foreach (var g in Scene.ToList()) if (g.transform.parent == null) DestroyNow(g);
            Loading = true;
            try { build(); }
            finally { Loading = false; }
            foreach (var mb in behaviours.ToList()) if (mb.gameObject.activeInHierarchy) Awake(mb);
        }

        /// <summary>Resets the engine as a new play session does, static fields of the scripts included.</summary>
        public static void Reset(params Assembly[] scripts)
        {
            foreach (var g in Scene.ToList()) DestroyNow(g);
            Scene.Clear(); behaviours.Clear(); toDestroy.Clear();
            Time.time = 0; fixedTime = 0; FrameCount = 0;
            Input.Clear();
            SceneManagement.SceneManager.pending = null;
            DG.Tweening.DOTween.tweens.Clear();
            // Only static reference fields that are not readonly are reset, and they are set to
            // null. A Unity domain reload reruns static initializers instead. So here a list
            // created in its declaration comes back null rather than empty, and static numbers and
            // bools keep the last session's values.
            foreach (var a in scripts)
                foreach (var t in a.GetTypes().Where(t => typeof(Object).IsAssignableFrom(t) && !t.IsGenericTypeDefinition))
                    foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsValueType) f.SetValue(null, null);
        }

        static bool Live(MonoBehaviour mb) => mb != null && mb.enabled && mb.gameObject.activeInHierarchy;

        /// <summary>One frame of dt seconds: Start, FixedUpdate and physics, mouse events, Update,
        /// coroutines, Invoke, tweens, LateUpdate, then the frame's destructions and scene load.</summary>
        public static void Frame(float dt)
        {
            FrameCount++;
            Time.time += dt;
            foreach (var mb in behaviours.ToArray())
                if (Live(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }

            Time.deltaTime = Time.fixedDeltaTime;
            // Nothing caps the number of fixed steps here, unlike Unity, where
            // Time.maximumDeltaTime limits how much time one frame catches up. Frame(2) with
            // fixedDeltaTime at 0.02 runs a hundred FixedUpdate and physics steps.
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                fixedTime += Time.fixedDeltaTime;
                foreach (var mb in behaviours.ToArray()) if (Live(mb) && mb.started) Call(mb, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;

            // Only OnMouseDown is sent, for the left button, on the frame it goes down. Unity also
            // sends OnMouseUp, OnMouseDrag, OnMouseEnter, OnMouseOver and OnMouseExit, which this
            // loop does not send.
            if (Input.GetMouseButtonDown(0) && Camera.main != null
                && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                SendMessage(hit.collider.gameObject, "OnMouseDown");

            var snapshot = behaviours.ToArray();
            foreach (var mb in snapshot) if (Live(mb) && mb.started) Call(mb, "Update");
            foreach (var mb in behaviours.ToArray())
            {
                if (mb == null) continue;
                foreach (var c in mb.coroutines.ToArray())
                {
                    if (!mb.gameObject.activeInHierarchy) { mb.StopAllCoroutines(); break; }
                    if (c.Ready) c.Step();
                }
                foreach (var inv in mb.invokes.ToArray())
                    while (mb.invokes.Contains(inv) && Time.time >= inv.at && mb != null)
                    {
                        if (inv.every > 0) inv.at += inv.every; else mb.invokes.Remove(inv);
                        Call(mb, inv.method);
                    }
            }
            DG.Tweening.DOTween.Update(dt);
            foreach (var mb in behaviours.ToArray()) if (Live(mb) && mb.started) Call(mb, "LateUpdate");

            foreach (var o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
            var load = SceneManagement.SceneManager.pending;
            SceneManagement.SceneManager.pending = null;
            load?.Invoke();
        }

        internal static void SendMessage(GameObject go, string method, params object[] args)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (Live(mb)) Call(mb, method, args);
        }

        static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
            catch (Exception e) { LogException(e); }
        }

        /// <summary>The magic method, private or public, declared on the type or on a base class.</summary>
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
                if (found != null) break;
            }
            return methods[(type, name)] = found;
        }

        internal static void MarkDestroy(Object o) => toDestroy.Add(o);

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                go.transform._parent?.children.Remove(go.transform);
                go.transform._parent = null;
                foreach (var c in go.components.ToArray()) Remove(c);
                Scene.Remove(go);
                go.destroyed = true;
            }
            else if (o is Component c && !(c is Transform)) { c.gameObject.components.Remove(c); Remove(c); }
            else o.destroyed = true;
        }

        /// <summary>
        /// Removal stops coroutines and invokes but calls no OnDisable or OnDestroy, which Unity
        /// calls when it destroys an active script.
        /// </summary>
        static void Remove(Component c)
        {
            if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.invokes.Clear(); behaviours.Remove(mb); }
            c.destroyed = true;
        }
    }
}
