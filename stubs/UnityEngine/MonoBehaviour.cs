// Stand-in for the Unity engine: MonoBehaviour with coroutines and Invoke, the yield instructions,
// the attributes the scripts use, Debug, Time, Screen and Cursor.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Host.Invocation> invokes = new List<Host.Invocation>();
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in coroutines) c.stopped = true;
            coroutines.Clear();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
            => invokes.Add(new Host.Invocation { method = methodName, at = Time.time + time, every = repeatRate });
        public void CancelInvoke() => invokes.Clear();
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool stopped, done;
        float resumeAt;
        int stepFrame;
        Coroutine inner;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal bool Ready => !stopped && !done && (inner == null ? stepFrame < Host.FrameCount && Time.time >= resumeAt : inner.done || inner.stopped);

        internal void Step()
        {
            stepFrame = Host.FrameCount;
            inner = null;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Host.LogException(e); more = false; }
            if (!more || stopped) { done = true; owner.coroutines.Remove(this); return; }
            object y = routine.Current;
            resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
            if (y is IEnumerator e2) inner = owner.StartCoroutine(e2);
            else if (y is Coroutine c) inner = c;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// Both bounds are dropped in this stub, whereas Unity's RangeAttribute keeps them in its
        /// min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;
        public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print(message?.ToString());
        public static void LogError(object message) => Host.Print("ERROR: " + message);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        /// <summary>
        /// A plain field fixed at 1280 by 720 here, unlike Unity, where Screen.width and
        /// Screen.height are read-only and follow the real window.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }
}
