// The start: plays the Unity engine's part for Witch Adventures. Opens MainZone, reads one command
// a line from standard input, runs one frame after each, and saves the prefs at the end.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        // The prefs file is the first command-line argument, or witch-prefs.txt in the working
        // directory. It is opened before any scene loads, so scripts that read prefs while the
        // scene starts see the saved values.
        PlayerPrefs.Open(args.Length > 0 ? args[0] : "witch-prefs.txt");
        Scenes.Setup();
        SceneManager.LoadScene("MainZone");
        Engine.Frame();
        Console.WriteLine("Witch Adventures: scene " + SceneManager.GetActiveScene().name + ". Commands: <Object>.<Method> [arg], wait <seconds>, trigger <A> <B>, add <Object> <Script>, show [Object], quit");
        string line;
        // The loop ends when a script has requested quit, when input runs out, or on the word
        // quit. All three fall through to the save below.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are dropped before Run, so they cost no frame.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (line == "quit") break;
            // Only argument and conversion errors are reported here. Any other exception leaves
            // Main before PlayerPrefs.Save runs.
            try { Run(line); }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException) { Console.WriteLine("bad argument in '" + line + "'"); }
        }
        PlayerPrefs.Save();
    }

    // One command, then one frame.
    public static void Run(string line)
    {
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                // The seconds are parsed with the invariant culture, so "0.5" works under any
                // locale. The early return means no extra frame follows. A non-number throws
                // FormatException, which Main reports.
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                return;
            case "show":
                Console.Write(Show(rest));
                break;
            case "trigger":
                Trigger(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                break;
            case "add":
                string[] parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // add needs exactly two words: the object name, then the full type name looked up
                // in the assembly holding GameManager. It always makes a new root object, even
                // when one of that name exists.
                Type script = parts.Length == 2 ? typeof(GameManager).Assembly.GetType(parts[1]) : null;
                if (script == null) Console.WriteLine("add: no script '" + (parts.Length == 2 ? parts[1] : rest) + "'");
                else new GameObject(parts[0]).AddComponent(script);
                break;
            default:
                Tap(words[0], rest);
                break;
        }
        Engine.Frame();
    }

    // The tap on the control wired to Object.Method: a public method of a script on that active object.
    static void Tap(string target, string arg)
    {
        // The last dot splits object from method, so "Canvas.Open" targets object Canvas and
        // method Open. A line with no dot, or with the dot first, is an unknown command.
        int dot = target.LastIndexOf('.');
        if (dot <= 0) { Console.WriteLine("unknown command '" + target + "'"); return; }
        GameObject go = GameObject.Find(target.Substring(0, dot));
        if (go == null) { Console.WriteLine("no active object '" + target.Substring(0, dot) + "'"); return; }
        string name = target.Substring(dot + 1);
        foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true).Where(m => m.gameObject == go))
        {
            // This takes the first public method of that name that takes one parameter when an
            // argument is given, and none otherwise. Between overloads with the same count,
            // reflection order decides.
            MethodInfo m = mb.GetType().GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg.Length > 0 ? 1 : 0));
            if (m == null) continue;
            object[] values = null;
            if (arg.Length > 0)
            {
                Type p = m.GetParameters()[0].ParameterType;
                Object asset = Resources.Load(arg) ?? (Scenes.Assets.TryGetValue(arg, out Object a) ? a : null);
                // Asset-typed parameters get the asset found in Resources or Scenes.Assets, or
                // null. Other types convert the text, e.g. "3" into int 3; text that does not
                // convert throws into Main's handler.
                values = new[] { typeof(Object).IsAssignableFrom(p) ? asset : Convert.ChangeType(arg, p, CultureInfo.InvariantCulture) };
            }
            // An exception inside the tapped method is logged with its inner cause, and the
            // command still counts as done. Only the first matching script is ever tried.
            try { m.Invoke(mb, values); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return;
        }
        Console.WriteLine("no method '" + name + "' on '" + go.name + "'");
    }

    static void Trigger(string[] names)
    {
        if (names.Length != 2) { Console.WriteLine("trigger: two objects"); return; }
        Collider2D[] colliders = new Collider2D[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject go = GameObject.Find(names[i]);
            colliders[i] = go == null ? null : go.GetComponent<Collider2D>();
            if (colliders[i] == null) { Console.WriteLine("no active object with a collider '" + names[i] + "'"); return; }
        }
        if (!Physics2D.Touch(colliders[0], colliders[1])) Console.WriteLine("no contact: a collider is off or the layers are ignored");
    }

    // The active objects of the scene, or under one object, each with what it shows.
    public static string Show(string name)
    {
        StringBuilder sb = new StringBuilder();
        // A name shows that one active object's subtree. An empty name lists every active root
        // object of the scene.
        if (name.Length > 0)
        {
            GameObject go = GameObject.Find(name);
            if (go == null) return "no active object '" + name + "'\n";
            Show(go.transform, 0, sb);
        }
        else
        {
            sb.AppendLine("scene " + SceneManager.GetActiveScene().name);
            foreach (GameObject go in Engine.SceneObjects)
                if (go.transform.parent == null && go.activeInHierarchy) Show(go.transform, 0, sb);
        }
        return sb.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(t.gameObject.name);
        Text text = t.GetComponent<Text>();
        if (text != null) sb.Append(" \"").Append(text.text).Append('"');
        Slider slider = t.GetComponent<Slider>();
        if (slider != null) sb.Append(" value=").Append(slider.value.ToString(CultureInfo.InvariantCulture)).Append('/').Append(slider.maxValue.ToString(CultureInfo.InvariantCulture));
        Button button = t.GetComponent<Button>();
        if (button != null && !button.interactable) sb.Append(" (not interactable)");
        Image image = t.GetComponent<Image>();
        if (image != null && image.sprite) sb.Append(" sprite=").Append(image.sprite.name);
        // UI objects show their anchored position only when it is not zero; other objects always
        // show their world position cut to x and y.
        if (t is RectTransform rect) { if (rect.anchoredPosition.x != 0 || rect.anchoredPosition.y != 0) sb.Append(" at ").Append(rect.anchoredPosition); }
        else sb.Append(" at ").Append((Vector2)t.position);
        sb.AppendLine();
        // A child switched off by itself is skipped together with its whole subtree.
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) Show(child, depth + 1, sb);
    }
}
