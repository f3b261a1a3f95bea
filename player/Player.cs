// The Unity player's part, the start: loads the Loading scene, then reads a user's commands, one a
// line, from the file named on the command line or from standard input, and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Player
{
    private const string Usage = @"commands:
  wait SECONDS               run frames for that much time
  click PATH METHOD [ARG]    what a button does: SendMessage(METHOD[, ARG]) to the object at PATH
  tap PATH                   the tk2dUIItem at PATH is tapped
  type PATH TEXT             the text of the tk2dUITextInput at PATH
  drag PATH VALUE            the tk2dUIScrollbar at PATH moves to VALUE (0..1)
  toggle PATH                the tk2dUIToggleControl at PATH flips
  key escape                 Escape is held for one frame
  swipe DIRECTION            the scene's SwipeRecognizer reports a swipe
  add PATH TYPE [F=V ...]    TYPE is added to the object at PATH where missing, then its fields set
  show PATH                  the object and its children
  scene NAME                 load a scene now
  quit
A path whose names hold spaces goes in double quotes.";

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // With a file argument the commands come from that file; otherwise they come from standard
        // input, so a script can also be piped in.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        // The engine is reset and the Loading scene is built before the first command is read.
        Start();
        string line;
        // The loop ends at the end of input, when Run returns false, or once Engine.quit is set.
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            try
            {
                if (!Run(line))
                {
                    break;
                }
            }
            catch (FormatException)
            {
                Engine.Print("player: not a number in: " + line + "\n" + Usage);
            }
        }
        // The exit code is 0 however the loop ends.
        return 0;
    }

    /// <summary>A fresh engine at the Loading scene.</summary>
    internal static void Start()
    {
        // Scenes.Build and Scenes.Prefab are installed as the engine's builders after the reset
        // and before the first scene load.
        Engine.Reset();
        Engine.sceneBuilder = Scenes.Build;
        Engine.prefabBuilder = Scenes.Prefab;
        Application.LoadLevel("Loading");
        // This closes the frame the load ran in, as Run does after most commands.
        Engine.EndFrame();
    }

    /// <summary>Runs one command; false when the user quits.</summary>
    internal static bool Run(string line)
    {
        List<string> words = Split(line);
        // Blank lines and lines whose first word starts with "#" are comments: they return at
        // once, and no frame is run or ended.
        if (words.Count == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        // A missing argument comes back as "" rather than throwing. A bare "wait" therefore
        // reaches float.Parse("") and ends in the FormatException handler in Main.
        string arg(int i) => i < words.Count ? words[i] : "";
        switch (words[0])
        {
            case "wait":
                // The time is turned into a whole number of frames by rounding. With a FrameTime
                // of 0.02, "wait 0.5" runs 25 frames, while "wait 0.005" rounds to 0 and runs
                // none, as does any negative time.
                int frames = (int)Math.Round(float.Parse(arg(1), CultureInfo.InvariantCulture) / Engine.FrameTime);
                for (int i = 0; i < frames && !Engine.quit; i++)
                {
                    Engine.Frame();
                }
                // wait and key return here, so they skip the EndFrame at the bottom, because they
                // already ran their own frames.
                return !Engine.quit;
            case "click":
                // ARG is passed as a string only when it is given; otherwise SendMessage gets
                // null.
                With(arg(1), go => go.SendMessage(arg(2), words.Count > 3 ? arg(3) : null));
                break;
            case "tap":
                With(arg(1), go =>
                {
                    // Only the first tk2dUIItem on the object is clicked. When there is none, a
                    // message is printed and nothing else happens.
                    tk2dUIItem item = go.components.OfType<tk2dUIItem>().FirstOrDefault();
                    if (item == null)
                    {
                        Engine.Print("player: no tk2dUIItem at " + arg(1));
                        return;
                    }
                    item.Click();
                });
                break;
            case "type":
                // TEXT is every word after PATH, joined with single spaces. For example, type P "x
                // y" z sets "x  y z": the spaces inside quotes are kept, and the quote marks are
                // dropped.
                With(arg(1), go => go.GetComponent<tk2dUITextInput>().Text = string.Join(" ", words.Skip(2)));
                break;
            case "drag":
                With(arg(1), go =>
                {
                    go.GetComponent<tk2dUIScrollbar>().Value = float.Parse(arg(2), CultureInfo.InvariantCulture);
                    // The handler the scene bound to this path is then sent. The lookup uses the
                    // PATH text exactly as typed, so it must match a key in Scenes.bindings
                    // character for character.
                    Bound(arg(1));
                });
                break;
            case "toggle":
                With(arg(1), go =>
                {
                    tk2dUIToggleControl box = go.GetComponent<tk2dUIToggleControl>();
                    box.IsOn = !box.IsOn;
                    Bound(arg(1));
                });
                break;
            case "key":
                // Any key other than escape still runs one frame, with nothing held. The flag is
                // cleared after exactly one frame.
                Engine.escapeHeld = arg(1) == "escape";
                Engine.Frame();
                Engine.escapeHeld = false;
                return !Engine.quit;
            case "swipe":
                // The search walks every root's tree in order and takes the first SwipeRecognizer
                // found. The direction is parsed ignoring case.
                SwipeRecognizer swipe = Engine.roots.SelectMany(Engine.Tree).SelectMany(t => t.gameObject.components).OfType<SwipeRecognizer>().FirstOrDefault();
                if (swipe == null || !Enum.TryParse(arg(1), true, out SwipeDirection direction))
                {
                    Engine.Print("player: no swipe " + arg(1) + " here");
                    break;
                }
                swipe.Report(direction);
                break;
            case "add":
                Add(arg(1), arg(2), words.Skip(3));
                break;
            case "show":
                With(arg(1), go => Show(go.transform, ""));
                break;
            case "scene":
                Application.LoadLevel(arg(1));
                break;
            case "quit":
                return false;
            default:
                // An unknown command prints the usage and returns without ending a frame.
                Engine.Print(Usage);
                return true;
        }
        // Every command that breaks out of the switch ends the current frame here.
        Engine.EndFrame();
        return !Engine.quit;
    }

    /// <summary>
    /// Words split on whitespace outside double quotes. A quote mark toggles quoting and is never
    /// kept, so a"b c"d gives the one word "ab cd", and "" gives an empty word. An unclosed quote
    /// runs to the end of the line.
    /// </summary>
    private static List<string> Split(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line.Trim())
        {
            if (c == '"')
            {
                quoted = !quoted;
                // Setting the flag here makes a quoted empty string still count as a word.
                any = true;
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (any)
                {
                    words.Add(word.ToString());
                }
                word.Clear();
                any = false;
            }
            else
            {
                word.Append(c);
                any = true;
            }
        }
        if (any)
        {
            words.Add(word.ToString());
        }
        return words;
    }

    private static void With(string path, Action<GameObject> action)
    {
        // When the path finds nothing, a message is printed and the action never runs.
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            Engine.Print("player: no object " + path);
            return;
        }
        action(go);
    }

    /// <summary>A checkbox or slider sends its handler, as the scene binds it.</summary>
    private static void Bound(string path)
    {
        // Only paths registered by the current scene send anything. The handler's target is looked
        // up by name, and its method is sent with no argument.
        if (Scenes.bindings.TryGetValue(path, out var handler))
        {
            GameObject.Find(handler.target).SendMessage(handler.method);
        }
    }

    private static void Add(string path, string typeName, IEnumerable<string> assignments)
    {
        // The type is matched by its simple name across every loaded assembly. The first Component
        // type with that name wins.
        Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.Name == typeName && typeof(Component).IsAssignableFrom(t));
        if (type == null)
        {
            Engine.Print("player: no type " + typeName);
            return;
        }
        // The path is split at its first "/". For example, "Hero/Body" finds "Hero" or makes a new
        // root object with that name, then looks up "Body" under it. A path without "/" names the
        // object itself.
        string[] parts = path.Split(new[] { '/' }, 2);
        GameObject go = GameObject.Find(parts[0]) ?? new GameObject(parts[0]);
        go = parts.Length > 1 ? go.transform.Find(parts[1]).gameObject : go;
        // A component of that type already on the object is reused, so repeating add only sets
        // fields again.
        Component part = go.components.FirstOrDefault(type.IsInstanceOfType) ?? go.AddComponent(type);
        foreach (string assignment in assignments)
        {
            // The split is at the first "=", so a value may itself contain "=". A word with no
            // "=", or a name that is not a public instance field, is reported and skipped.
            string[] pair = assignment.Split(new[] { '=' }, 2);
            FieldInfo field = type.GetField(pair[0], BindingFlags.Public | BindingFlags.Instance);
            if (field == null || pair.Length < 2)
            {
                Engine.Print("player: no field " + assignment + " on " + typeName);
                continue;
            }
            // The text is converted to the field's type with the invariant culture, so "1.5"
            // always reads as one and a half.
            field.SetValue(part, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>The object, its components' public fields, then its children, indented.</summary>
    private static void Show(Transform t, string indent)
    {
        // The position printed is the transform's position, and the scale is localScale.
        Engine.Print(indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)") + " pos " + t.position + " scale " + t.localScale);
        foreach (Component part in t.gameObject.components.Where(c => !(c is Transform)))
        {
            Type type = part.GetType();
            // The listing takes public instance fields, except those declared on Behaviour. It
            // adds the type's own public static fields, leaving out constants and arrays;
            // inherited static fields are not listed.
            IEnumerable<FieldInfo> fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.DeclaringType != typeof(Behaviour))
                .Concat(type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.FieldType.IsArray));
            Engine.Print(indent + "  [" + type.Name + "] " + string.Join("  ", fields.Select(f => f.Name + "=" + Value(f.GetValue(part)))));
        }
        // Each level of children is indented four more spaces, and components two. The loop runs
        // over a copy of the child list.
        foreach (Transform child in t.children.ToList())
        {
            Show(child, indent + "    ");
        }
    }

    private static string Value(object value)
    {
        switch (value)
        {
            case null:
                return "null";
            case string s:
                return "\"" + s + "\"";
            case float f:
                // Floats keep at most three decimals, so 1.23456 prints as 1.235 and 2 prints as
                // 2.
                return f.ToString("0.###", CultureInfo.InvariantCulture);
            case UnityEngine.Object o:
                // This check uses UnityEngine.Object's own equality, so an object it counts as
                // null prints as null rather than by name.
                return o == null ? "null" : o.name;
            // This case must stay above the plain Hashtable case. Above 30 entries, only the count
            // is shown.
            case Hashtable table when table.Count > 30:
                return "{" + table.Count + " entries}";
            case Hashtable table:
                return "{" + string.Join(", ", table.Keys.Cast<object>().Select(k => k.ToString())
                    .OrderBy(k => k.Length).ThenBy(k => k, StringComparer.Ordinal).Select(k => k + "=" + table[k])) + "}";
            case DataTable data:
                return "(" + data.Rows.Count + " rows)";
            // Array and Hashtable are both ICollection, so both must be tested before the
            // ICollection case.
            case Array array:
                return "[" + array.Length + "]";
            case ICollection list:
                // The elements are joined with their own ToString, not formatted through Value.
                return "[" + string.Join(", ", list.Cast<object>()) + "]";
            default:
                return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
