/*
 * Turns typed commands into the calls and messages that a player and the physics would cause, then
 * advances frames so the scripts react. The constructor has to run first: it clears the engine,
 * registers the scene builders and loads scene 0. After that, each command finds its objects by
 * name through Find, sends one message or contact, and usually runs one frame of 1/60 s. So a
 * command's effect shows only after that frame's Update, Invoke and LateUpdate passes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part of the engine: registers the two scenes, loads the menu and runs frames while it
/// takes commands that stand for a person's taps, swipes and the contacts the physics would report.
/// </summary>
public class Host
{
    /// <summary>
    /// One frame at 60 frames a second; wait turns its seconds into a count of these frames.
    /// </summary>
    const float frame = 1f / 60;

    public Host()
    {
        Engine.Reset();
        SceneManager.builders[0] = Scenes.Menu;
        SceneManager.builders[1] = Scenes.Game;
        SceneManager.LoadScene(0);
        // The first frame finds no scripts and ends by building the menu, because LoadScene only
        // takes effect at the end of a frame. The second frame runs Start on the menu's scripts,
        // so the first command meets a started scene.
        Engine.Frame(frame);
        Engine.Frame(frame);
    }

    /// <summary>Takes one command line.</summary>
    public void Run(string line)
    {
        // Runs of spaces count as one separator. Any word count or argument that fits no pattern
        // below falls through to unknown command. For example, wait 0.5 runs Math.Round(30) = 30
        // frames, and its number is read with the invariant culture, so the decimal mark is always
        // a dot.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        if (w[0] == "tap" && w.Length is 2 or 3) tap(w[1], w.Length == 3 ? w[2] : null);
        else if (w[0] == "swipe" && w.Length is 2 or 3 && (w.Length == 2 || int.TryParse(w[2], out _)))
            swipe(w[1], w.Length == 3 ? int.Parse(w[2]) : 1);
        else if (w[0] == "touch" && w.Length == 3) touch(w[1], w[2]);
        else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame(frame);
        else if (w[0] == "prefs" && w.Length == 1)
            foreach (string pref in File.Exists("playerprefs.txt") ? File.ReadAllLines("playerprefs.txt") : new string[0]) Console.WriteLine(pref);
        else if (w[0] == "look" && w.Length == 2) look(w[1]);
        else Console.WriteLine("unknown command: " + line);
    }

    /// <summary>The newest active object of that name, or with all, inactive ones too.</summary>
    public static GameObject Find(string name, bool all = false) =>
        Engine.Objects.LastOrDefault(o => o.name == name && (all || o.activeInHierarchy));

    /// <summary>
    /// Prints the miss itself, so callers only need to check for null and return.
    /// </summary>
    static GameObject found(string name, bool all = false)
    {
        GameObject o = Find(name, all);
        if (o == null) Console.WriteLine("no object named " + name);
        return o;
    }

    void tap(string method, string arg)
    {
        // Picks the first active object, oldest first, that carries a script whose own class
        // declares a public instance method of that name; inherited methods do not count. If
        // several objects qualify, only the oldest gets the message.
        GameObject button = Engine.Objects.FirstOrDefault(o => o.activeInHierarchy &&
            o.GetComponents<MonoBehaviour>().Any(s => s.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null));
        // An argument that parses as an int is sent as a number, so an object whose name is all
        // digits can't be a target. Any other argument is looked up with inactive objects
        // included, and a missing one ends the command without a frame.
        if (button == null) Console.WriteLine("nothing has a button for " + method);
        else if (arg == null) button.SendMessage(method, null);
        else if (int.TryParse(arg, out int n)) button.SendMessage(method, n);
        else if (found(arg, true) is GameObject target) button.SendMessage(method, target);
        else return;
        Engine.Frame(frame);
    }

    void swipe(string name, int times)
    {
        // The object tagged Swipe plays the finger whose collider touches the target.
        GameObject finger = GameObject.FindGameObjectWithTag("Swipe"), target = found(name);
        // times is an upper bound: each pass is one contact and one frame, and the loop stops once
        // the target is inactive. For example, swipe x 5 on an object hidden by its third hit
        // gives three contacts.
        for (int i = 0; i < times && finger && target; i++)
        {
            if (!target.activeInHierarchy) break;
            contact(finger, target);
            Engine.Frame(frame);
        }
    }

    void touch(string name, string other)
    {
        if (found(name) is GameObject a && found(other) is GameObject b)
        {
            contact(a, b);
            Engine.Frame(frame);
        }
    }

    /// <summary>Each gets OnTriggerEnter2D with the other's collider, where both have one switched on.</summary>
    static void contact(GameObject a, GameObject b)
    {
        Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
        // Both sides need a Collider2D that is enabled; if either lacks one, neither gets a
        // message.
        if (!ca || !cb || !ca.enabled || !cb.enabled)
        {
            Console.WriteLine(a.name + " and " + b.name + " do not touch");
            return;
        }
        // a gets its message before b, and both run before the caller's frame.
        a.SendMessage("OnTriggerEnter2D", cb);
        b.SendMessage("OnTriggerEnter2D", ca);
    }

    static void look(string name)
    {
        GameObject o = found(name, true);
        if (o == null) return;
        Console.WriteLine(name + (o.activeInHierarchy ? " active" : " inactive") + " at " + o.transform.position);
        foreach (Component c in o.GetComponents<Component>().Where(c => !(c is UnityEngine.Transform)))
        {
            var values = new List<string>();
            // Walks from the component's own type up to Component, taking members only from types
            // declared in the same assembly as Component. DeclaredOnly keeps each level from
            // listing its parents' members a second time.
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                if (t.Assembly == typeof(Component).Assembly)
                    foreach (MemberInfo m in t.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        // Only fields and properties without index parameters are read. Methods,
                        // indexers, null values and engine objects are dropped, so only plain
                        // values print.
                        object value = m is FieldInfo f ? f.GetValue(c) : m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? p.GetValue(c) : null;
                        if (value != null && !(value is UnityEngine.Object)) values.Add(m.Name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
            Console.WriteLine("  " + c.GetType().Name + " " + string.Join(" ", values));
        }
    }
}
