using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host: registers the scenes, loads scene 0 (or the index given), then reads one command a
/// line from standard input and runs frames of FrameTime seconds.
/// </summary>
public static class Program
{
    public const float FrameTime = 0.02f;

    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Output = s => Console.WriteLine("[{0:F2}] {1}", Time.time, s);
        Scenes.Register();
        Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("//")) continue;
            if (line == "quit") break;
            try { Console.Write(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    /// <summary>Opens a scene with the mouse resting at the screen's centre, as a player's does.</summary>
    public static void Start(int scene)
    {
        Input.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f));
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Host.Frame(FrameTime);
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        string[] w = line.Split(new[] { ' ' }, 2);
        string arg = w.Length > 1 ? w[1].Trim() : "";
        switch (w[0])
        {
            case "wait":
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                return "";
            case "mouse":
                var xy = arg.Split(' ');
                Input.SetMousePosition(new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                Host.Frame(FrameTime);
                return "";
            case "point":
                Vector3 p = ScreenPointOf(Find(arg));
                Input.SetMousePosition(p);
                Host.Frame(FrameTime);
                return string.Format("mouse at {0:F0} {1:F0}\n", p.x, p.y);
            case "press":
            case "release":
                Input.SetMouseButton(Button(arg), w[0] == "press");
                Host.Frame(FrameTime);
                return "";
            case "click":
                Input.SetMouseButton(Button(arg), true);
                Host.Frame(FrameTime);
                Input.SetMouseButton(Button(arg), false);
                Host.Frame(FrameTime);
                return "";
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Host.Frame(FrameTime);
                return "";
            case "button":
                var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == arg
                    || b.GetComponentsInChildren<TMP_Text>().Any(t => t.text == arg));
                if (button == null) return "no button " + arg + "\n";
                button.onClick.Invoke();
                Host.Frame(FrameTime);
                return "";
            case "print":
                return arg == "" ? Tree() : Describe(Find(arg));
            case "type":
                return Type(arg);
            default:
                return "unknown command " + w[0] + "\n";
        }
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Host.Frame(FrameTime);
    }

    static int Button(string name) => name == "right" ? 1 : 0;

    /// <summary>The first live object of that name, active ones first.</summary>
    public static GameObject Find(string name)
    {
        var all = Host.Objects.Where(g => g.name == name).ToList();
        var found = all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
        if (found == null) throw new ArgumentException("no object " + name);
        return found;
    }

    /// <summary>Where the object shows on the screen; an object of the console's game world is
    /// pointed at through the console's monitor.</summary>
    public static Vector3 ScreenPointOf(GameObject go)
    {
        var box = go.GetComponentInChildren<BoxCollider>();
        Vector3 world = box != null ? box.transform.TransformPoint(box.center) : go.transform.position;
        var hv = HyperVisionCore.HVCore;
        if (hv != null && go.transform.IsChildOf(hv.GameSpaceAnchor))
        {
            Vector3 v = hv.screenCapture.WorldToViewportPoint(world);
            Transform screen = hv.Screen.transform;
            world = screen.position + new Vector3((v.x - .5f) * screen.localScale.x, (v.y - .5f) * screen.localScale.y, 0);
        }
        return Camera.main.WorldToScreenPoint(world);
    }

    static bool IsChildOf(this Transform t, Transform ancestor)
    {
        for (; t != null; t = t.parent) if (t == ancestor) return true;
        return false;
    }

    static string Tree()
    {
        var sb = new StringBuilder();
        foreach (var root in Host.Objects.Where(g => g.transform.parent == null)) Tree(root.transform, 0, sb);
        return sb.ToString();
    }

    static void Tree(Transform t, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(t.name).Append(t.gameObject.activeSelf ? "" : " (inactive)").Append('\n');
        foreach (Transform c in t) Tree(c, depth + 1, sb);
    }

    /// <summary>The object and what it shows: transform, texts, images, sprites, lights, sound,
    /// animator values, and the plain fields of its scripts.</summary>
    public static string Describe(GameObject go)
    {
        var sb = new StringBuilder();
        var t = go.transform;
        sb.AppendFormat("{0} active={1} position={2} rotation={3} scale={4}\n", go.name, go.activeInHierarchy, t.position, t.eulerAngles, t.localScale);
        foreach (var c in go.GetComponents())
        {
            string s = Show(c);
            if (s != null) sb.Append("  ").Append(c.GetType().Name).Append(": ").Append(s).Append('\n');
        }
        foreach (Transform child in t)
            sb.Append("  child ").Append(child.name).Append(child.GetComponentInChildren<TMP_Text>() is TMP_Text label ? " \"" + label.text + "\"" : "").Append('\n');
        return sb.ToString();
    }

    static string Show(Component c)
    {
        switch (c)
        {
            case Transform _: return null;
            case TMP_Text x: return string.Format("text=\"{0}\" color={1} size={2}", x.text, x.color, x.fontSize);
            case Text x: return "text=\"" + x.text + "\" color=" + x.color;
            case Image x: return string.Format("sprite={0} color={1} fill={2:F2}", x.sprite?.name, x.color, x.fillAmount);
            case SpriteRenderer x: return "sprite=" + x.sprite?.name + " color=" + x.color;
            case Light x: return "on=" + x.enabled;
            case AudioSource x: return "clip=" + x.clip?.name + " playing=" + x.isPlaying + (x.lastOneShot != null ? " oneShot=" + x.lastOneShot.name : "");
            case Animator x: return "state=" + x.state + " " + string.Join(" ", x.Bools.Select(b => b.Key + "=" + b.Value));
            case Camera x: return "background=" + x.backgroundColor;
            case MeshFilter x: return "mesh=" + x.sharedMesh?.name + " vertices=" + (x.sharedMesh?.vertices.Length ?? 0);
            case TextMesh x: return string.Format("text=\"{0}\" font={1} size={2} color={3}", x.text, x.font?.name, x.fontSize, x.color);
            case Rigidbody x: return "velocity=" + x.velocity;
            case MonoBehaviour x when x.GetType().Assembly != typeof(Object).Assembly: return Fields(x);
            default: return "";
        }
    }

    static string Fields(object o)
    {
        var parts = o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
            .Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string))
            .Select(f => f.Name + "=" + Convert.ToString(f.GetValue(o), CultureInfo.InvariantCulture));
        return string.Join(" ", parts);
    }

    static Component[] GetComponents(this GameObject go) => go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == go).ToArray();

    /// <summary>type digits|phone TEXT: each character goes through the validator, which keeps the text.</summary>
    static string Type(string arg)
    {
        var w = arg.Split(new[] { ' ' }, 2);
        TMP_InputValidator v = w[0] == "phone" ? (TMP_InputValidator)ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>()
                                               : ScriptableObject.CreateInstance<TMP_DigitValidator>();
        string text = "";
        int pos = 0;
        var refused = new StringBuilder();
        foreach (char ch in w.Length > 1 ? w[1] : "")
            if (v.Validate(ref text, ref pos, ch) == (char)0) refused.Append(ch);
        return "text=\"" + text + "\" refused=\"" + refused + "\"\n";
    }
}
