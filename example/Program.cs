/*
 * Drives the game from standard input. It registers the scenes, loads MainMenu and plays one
 * frame, then treats each non-blank line as one command and prints the reply. run splits the line
 * on spaces and dispatches on the first word. call and set use reflection to find the first
 * component that has the named method or member, and convert parses their text arguments. show
 * builds a one-line dump of an object. Main catches any exception a command throws and prints its
 * message, so one bad line does not end the loop.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part: builds the scenes, loads MainMenu, then runs one command a line from
/// standard input (see the README) and prints what each did.
/// </summary>
public static class Program
{
    /// <summary>
    /// The names show looks up on every component, first as a public field and then as a public
    /// property; a component without a name simply skips it.
    /// </summary>
    static readonly string[] shownMembers = { "text", "value", "isOn", "interactable", "enabled", "velocity", "angularVelocity", "isKinematic", "triggers", "destination", "timeLeft" };

    public static void Main()
    {
        Scenes.register();
        SceneManager.LoadScene("MainMenu");
        // Play(0) still runs one frame, which carries out the pending load of MainMenu and starts
        // its scripts before the first command is read.
        Engine.Play(0f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "")
                continue;
            try
            {
                Console.WriteLine(run(line));
            }
            catch (Exception e)
            {
                // method.Invoke wraps an exception thrown inside the called method, so the inner
                // one carries the useful message.
                Console.WriteLine("failed: " + (e.InnerException ?? e).Message);
            }
        }
    }

    public static string run(string command)
    {
        // Repeated spaces give no empty words, so "set  A  x  1" parses like single spaces. A
        // missing word throws IndexOutOfRange, which Main reports as failed.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "wait")
        {
            // With the invariant culture, "wait 0.5" reads as half a second on any locale and
            // plays 25 frames of 0.02 s.
            Engine.Play(float.Parse(words[1], CultureInfo.InvariantCulture));
            return "waited " + words[1] + " s";
        }
        // A key holding a string prints that string. Otherwise GetString's null default falls
        // through to GetInt, so an int key prints its number.
        if (words[0] == "pref")
            return words[1] + " = " + (PlayerPrefs.HasKey(words[1]) ? PlayerPrefs.GetString(words[1], null) ?? PlayerPrefs.GetInt(words[1]).ToString() : "(not set)");
        if (!new[] { "call", "set", "hit", "enter", "exit", "destroy", "show" }.Contains(words[0]))
            return "unknown command " + words[0];

        // show takes the rest of the line, so names with spaces can be shown.
        GameObject a = Engine.Find(words[0] == "show" ? string.Join(" ", words.Skip(1)) : words[1]);
        // The third word is looked up as an object even for call, set and destroy, where it is
        // really a method, member or component name; b is then unused.
        GameObject b = words.Length > 2 ? Engine.Find(words[2]) : null;
        if (!a)
            return "no object " + words[1];
        // Only the two-object verbs need the second object to exist.
        if ((words[0] == "hit" || words[0] == "enter" || words[0] == "exit") && !b)
            return "no object " + words[2];
        switch (words[0])
        {
            case "call":
                return call(a, words[2], words.Skip(3).ToArray());
            case "set":
                return set(a, words[2], words[3]);
            case "hit":
                // Each side gets OnCollisionEnter with a Collision naming the other object, so
                // scripts on both react as they would to a real contact.
                a.SendMessage("OnCollisionEnter", new Collision(b));
                b.SendMessage("OnCollisionEnter", new Collision(a));
                return a.name + " and " + b.name + " collided";
            case "enter":
            case "exit":
                string message = words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                // The trigger messages carry the other object's first Collider, which is null when
                // it has none.
                a.SendMessage(message, b.GetComponent<Collider>());
                b.SendMessage(message, a.GetComponent<Collider>());
                return b.name + (words[0] == "enter" ? " entered " : " left ") + a.name;
            case "destroy":
                // With a third word, the first component whose class name matches it exactly is
                // destroyed; without one, the whole object is destroyed.
                UnityEngine.Object target = words.Length > 2 ? a.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == words[2]) : a;
                if (!target)
                    return "no component " + words[2] + " on " + a.name;
                UnityEngine.Object.Destroy(target);
                return "destroyed " + string.Join(" ", words.Skip(1));
            default:
                return show(a);
        }
    }

    /// <summary>Calls the public method on the script that has it, as a button or another script would.</summary>
    static string call(GameObject target, string methodName, string[] args)
    {
        // Scripts are tried in component order, and only the first one with a public method of
        // that name is called.
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(methodName);
            if (method == null)
                continue;
            // Parameters beyond the given words take their declared defaults. For example, f(int
            // n, bool b = true) called with "call X f 3" gets 3 and true.
            object[] values = method.GetParameters().Select((p, i) => i < args.Length ? convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            object result = method.Invoke(script, values);
            // A coroutine method's enumerator is started on the same script, so its body runs up
            // to its first yield now instead of being dropped.
            if (result is IEnumerator routine)
                script.StartCoroutine(routine);
            else if (method.ReturnType != typeof(void))
                return "called " + script.GetType().Name + "." + methodName + ": " + result;
            return "called " + script.GetType().Name + "." + methodName;
        }
        return "no method " + methodName + " on " + target.name;
    }

    /// <summary>Sets a public field or property of a component, as the inspector or a click does.</summary>
    static string set(GameObject target, string memberName, string value)
    {
        // The first component with a public field of that name, or else a writable public
        // property, is changed; later components are left alone.
        foreach (Component component in target.GetComponents<Component>())
        {
            FieldInfo field = component.GetType().GetField(memberName);
            PropertyInfo property = component.GetType().GetProperty(memberName);
            if (field != null)
                field.SetValue(component, convert(value, field.FieldType));
            else if (property != null && property.CanWrite)
                property.SetValue(component, convert(value, property.PropertyType));
            else
                continue;
            return "set " + component.GetType().Name + "." + memberName + " = " + value;
        }
        return "no member " + memberName + " on " + target.name;
    }

    static object convert(string value, Type type)
    {
        // Enums parse by member name, for example VEHICLE_1. Other types go through Convert, so
        // "true", "3" or "0.5" read the same on any locale.
        return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    static string show(GameObject target)
    {
        Transform t = target.transform;
        string line = target.name + (target.activeSelf ? " active" : " inactive") + " position " + t.position + " angles " + t.eulerAngles + " scale " + t.localScale;
        // The Transform is skipped because its position, angles and scale are already in the
        // header.
        foreach (Component component in target.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            line += " | " + component.GetType().Name;
            foreach (string member in shownMembers)
            {
                object value = component.GetType().GetField(member)?.GetValue(component) ?? component.GetType().GetProperty(member)?.GetValue(component);
                // Lists such as an Animator's triggers print comma-joined. Strings are IEnumerable
                // too, but they print whole.
                if (value is IEnumerable list && !(value is string))
                    value = string.Join(",", list.Cast<object>());
                // Floats are written with the invariant culture, so the output does not depend on
                // the machine's locale.
                if (value != null)
                    line += " " + member + "=" + (value is float f ? f.ToString(CultureInfo.InvariantCulture) : value);
            }
        }
        return line;
    }
}
