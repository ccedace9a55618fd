// Stand-in for the Unity engine: cameras (perspective and orthographic projections, no drawing) and
// Input, which the host feeds between frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;
        public Color backgroundColor;
        /// <summary>Width over height of what the camera draws into; 0 means the screen's.</summary>
        public float aspect;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera"));

        float Aspect => aspect > 0 ? aspect : (float)Screen.width / Screen.height;

        /// <summary>A viewport point (0..1) at depth z, in the camera's local space.</summary>
        Vector3 Local(float vx, float vy, float z)
        {
            float nx = vx * 2 - 1, ny = vy * 2 - 1;
            if (orthographic) return new Vector3(nx * orthographicSize * Aspect, ny * orthographicSize, z);
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3(nx * h * Aspect * z, ny * h * z, z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p) => transform.position + transform.rotation * Local(p.x, p.y, p.z);
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));

        public Ray ViewportPointToRay(Vector3 p)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            return new Ray(near, orthographic ? transform.forward : near - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(new Vector3(p.x / Screen.width, p.y / Screen.height));

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            if (orthographic) return new Vector3((l.x / (orthographicSize * Aspect) + 1) / 2, (l.y / orthographicSize + 1) / 2, l.z);
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3((l.x / (l.z * h * Aspect) + 1) / 2, (l.y / (l.z * h) + 1) / 2, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        /// <summary>
        /// Only these keys exist here, with the same numbers as Unity's KeyCode.
        /// </summary>
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Host: the pointer's screen position, in pixels from the bottom left.</summary>
        public static void SetMousePosition(Vector3 p) { mousePosition = p; }
        /// <summary>Host: presses (true) or releases a mouse button; its down or up lasts one frame.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !held[button]) down[button] = true;
            if (!pressed && held[button]) up[button] = true;
            held[button] = pressed;
        }
        /// <summary>Host: a key pressed for the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        internal static void EndFrame()
        {
            Array.Clear(down, 0, 3); Array.Clear(up, 0, 3);
            keysDown.Clear();
        }
        internal static void Clear()
        {
            EndFrame();
            Array.Clear(held, 0, 3);
            mousePosition = Vector3.zero;
        }
    }
}
