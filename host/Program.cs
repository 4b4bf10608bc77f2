/*
 * Drives the game headlessly from a text script. Main builds the world through World.Start, then
 * hands each line of standard input to Commands.Execute until input ends, a "quit" line arrives or
 * the engine asks to quit. Execute splits a line into words and dispatches on the first one.
 * Commands can find objects by slash path from the scene roots, operate UI controls and keys, read
 * or call component members by reflection, and print results through Debug.Log. Player actions
 * advance the engine one frame after they run, so their effects are visible before the next line
 * is read.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start program: builds the world, starts at the first scene and runs one command a line from
/// standard input, printing what the game logs.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        World.Start(args.Length > 0 ? args[0] : "Open");
        string line;
        // Input ends the loop, as does an engine quit request. Because of short-circuiting, the
        // next line is read only when no quit is pending.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            // A failing command is logged as "error: " plus its message and the loop carries on,
            // so one bad line does not end the script.
            try { Commands.Execute(line); }
            catch (Exception ex) { Debug.Log("error: " + ex.Message); }
        }
        return 0;
    }
}

public static class Commands
{
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;
    static void Out(string s) => Debug.Log(s);

    /// <summary>Finds an object by path from a root, inactive ones included; a name may itself hold '/'.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parent == null))
        {
            GameObject found = Walk(root, parts, 0);
            if (found != null) return found;
        }
        throw new ArgumentException("no object at " + path);
    }

    /// <summary>
    /// Matches parts from index i against g's name, trying the longest joined run of parts first
    /// and then shorter ones, so a name that contains '/' can be matched. For "A/B/C" under a root
    /// named "A/B" that holds "C": the run "A/B/C" fails, "A/B" matches, and the children are
    /// searched from part 2, where "C" ends the path. If a descent fails, the next shorter run is
    /// tried. Null means nothing below g matched.
    /// </summary>
    static GameObject Walk(GameObject g, string[] parts, int i)
    {
        for (int n = parts.Length; n > i; n--)
        {
            if (g.name != string.Join("/", parts, i, n - i)) continue;
            if (n == parts.Length) return g;
            foreach (Transform c in g.transform)
            {
                GameObject found = Walk(c.gameObject, parts, n);
                if (found != null) return found;
            }
        }
        return null;
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    public static void Execute(string line)
    {
        // Words are split on spaces; a quoted word may hold spaces ("Main Camera").
        string[] a = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        if (a.Length == 0 || a[0].StartsWith("#")) return;
        switch (a[0])
        {
            case "wait": Engine.Run(float.Parse(a[1], inv)); break;
            case "click":
                if (!Find(a[1]).GetComponent<Button>().Click()) Out("button not clickable: " + a[1]);
                break;
            case "toggle":
                Toggle toggle = Find(a[1]).GetComponent<Toggle>();
                // Any word other than "on" turns the toggle off. A toggle that is not interactable
                // keeps its state, and the problem is reported.
                if (toggle.interactable) toggle.isOn = a[2] == "on"; else Out("toggle not interactable: " + a[1]);
                break;
            case "slide": Find(a[1]).GetComponent<Slider>().value = float.Parse(a[2], inv); break;
            case "choose":
                GameObject d = Find(a[1]);
                // The legacy Dropdown is tried first; otherwise the object must carry a
                // TMP_Dropdown. The number is an option index.
                if (d.GetComponent<Dropdown>() is Dropdown dd) dd.value = int.Parse(a[2]);
                else d.GetComponent<TMP_Dropdown>().value = int.Parse(a[2]);
                break;
            case "key":
                // Key names match KeyCode ignoring case. The press gets its own frame here, which
                // is why "key" is not in the list of actions stepped at the end.
                Input.Press(Enum.Parse<KeyCode>(a[1], true));
                Engine.Step();
                break;
            case "drag":
                var data = new PointerEventData { position = new Vector2(float.Parse(a[2], inv), float.Parse(a[3], inv)) };
                IDragHandler drag = Find(a[1]).GetComponent<IDragHandler>();
                (drag as IPointerDownHandler)?.OnPointerDown(new PointerEventData());
                drag.OnDrag(data);
                break;
            case "release": Find(a[1]).GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData()); break;
            case "call": Call(Find(a[1]), a[2], a.Skip(3).ToArray()); break;
            case "text":
                // With a path, this lists objects whose full path begins with that object's path,
                // the object itself included. Without a path, every scene object is scanned.
                foreach (GameObject g in a.Length > 1 ? Engine.SceneObjects().Where(g => PathOf(g.transform).StartsWith(PathOf(Find(a[1]).transform))) : Engine.SceneObjects())
                {
                    string t = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMesh>()?.text ?? g.GetComponent<TextMeshProUGUI>()?.text;
                    // Inactive objects and empty texts are skipped. Line breaks become " | " so
                    // each text stays on one output line.
                    if (g.activeInHierarchy && !string.IsNullOrEmpty(t)) Out(PathOf(g.transform) + ": " + t.Replace("\n", " | "));
                }
                break;
            case "get":
                // a[2] is a component type name followed by dotted members, such as
                // "Slider.value". Each member is read from the result of the one before it.
                string[] cm = a[2].Split('.');
                object target = Component(Find(a[1]), cm[0]);
                foreach (string member in cm.Skip(1)) target = Member(target, member);
                Out(a[1] + " " + a[2] + " = " + Show(target));
                break;
            case "save":
                GameManager.instance.SaveDataByBin();
                GameManager.instance.ForeverSave("savePlayer");
                GameManager.instance.ForeverSave("savePlayerLevel");
                Out("saved");
                break;
            case "tree": Tree(a.Length > 1 ? Find(a[1]).transform : null, ""); break;
            case "seed": UnityEngine.Random.InitState(int.Parse(a[1])); break;
            case "phone":
                // Types the word into a new phone-number validator one character at a time,
                // starting from an empty field with the caret at 0. It then prints the text the
                // validator leaves.
                var validator = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
                string text = "";
                int pos = 0;
                foreach (char ch in a[1]) validator.Validate(ref text, ref pos, ch);
                Out("phone: " + text);
                break;
            default: Out("unknown command: " + a[0]); break;
        }
        // A player's action takes a frame, as a click or a drag does in the engine.
        if (Array.IndexOf(new[] { "click", "toggle", "slide", "choose", "drag", "release", "call" }, a[0]) >= 0) Engine.Step();
    }

    /// <summary>
    /// Matches the runtime type's short name only, without namespace or base types. The first
    /// matching component on the object wins.
    /// </summary>
    static object Component(GameObject g, string type) =>
        g.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == type) ?? throw new ArgumentException("no " + type + " on " + g.name);

    /// <summary>
    /// Looks the name up on the runtime type and then on each base type in turn, as a field first
    /// and then as a property, public or not, instance or static.
    /// </summary>
    static object Member(object target, string name)
    {
        Type t = target.GetType();
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
        for (; t != null; t = t.BaseType)
        {
            if (t.GetField(name, all) is FieldInfo f) return f.GetValue(target);
            if (t.GetProperty(name, all) is PropertyInfo p) return p.GetValue(target);
        }
        throw new ArgumentException("no member " + name);
    }

    /// <summary>
    /// Strings are tested before IEnumerable, which they also implement, so they print whole. Other
    /// sequences print as "[a, b]" with each element shown the same way, and null prints as "null".
    /// </summary>
    static string Show(object v) => v is string s ? s : v is IEnumerable e ? "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]" : v?.ToString() ?? "null";

    /// <summary>
    /// Takes the first instance method on the named component whose name and parameter count both
    /// match. Each word is converted to its parameter type with the invariant culture before the
    /// call. An IEnumerator result is started as a coroutine on the component, because otherwise
    /// its body would not run.
    /// </summary>
    static void Call(GameObject g, string componentMethod, string[] args)
    {
        string[] cm = componentMethod.Split('.');
        object target = Component(g, cm[0]);
        MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .First(x => x.Name == cm[1] && x.GetParameters().Length == args.Length);
        object result = m.Invoke(target, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, inv)).ToArray());
        if (result is IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
    }

    static void Tree(Transform t, string indent)
    {
        foreach (Transform c in t == null ? Engine.SceneObjects().Where(g => g.transform.parent == null).Select(g => g.transform).ToArray() : t.Cast<Transform>().ToArray())
        {
            // Skip(1) leaves out the first component, the Transform that every object has.
            string comps = string.Join(",", c.gameObject.GetComponents<Component>().Skip(1).Select(x => x.GetType().Name));
            Out(indent + c.name + (c.gameObject.activeSelf ? "" : " (inactive)") + (comps == "" ? "" : " [" + comps + "]"));
            Tree(c, indent + "  ");
        }
    }
}
