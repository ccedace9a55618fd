// Stand-in for the Unity engine's UI (UnityEngine.UI), events (UnityEngine.Events) and scene
// loading (UnityEngine.SceneManagement): they keep what is set on them; a button runs its listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [System.Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();
        internal static System.Action pending;

        /// <summary>Host: the builder of the scene at a build index.</summary>
        public static void Register(int buildIndex, System.Action build) => scenes[buildIndex] = build;

        /// <summary>The scene loads at the end of the frame, replacing the current one.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            var build = scenes[sceneBuildIndex];
            pending = () => Host.Load(build);
        }
    }
}
