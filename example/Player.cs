/*
 * Reads commands one line at a time and drives the game by simulating input and stepping frames.
 * Run skips blank lines and lines starting with '#', and passes each other line to Execute.
 * Execute switches on the first word; the rest are both kept as text and parsed as numbers. The
 * tap, drag and pinch gestures go through Touches, which sets the touch list and advances exactly
 * one frame per call. Call uses reflection to invoke methods, and Show prints the active hierarchy
 * as paths that GameObject.Find accepts, so its output can feed click, type and show.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's commands: scene, frames, call, click, tap, drag, pinch, key, type, post and show.
/// </summary>
public static class Player
{
    /// <summary>
    /// Number of interpolation steps: drag and pinch each run GESTURE_FRAMES + 1 touch frames plus
    /// one release frame, which is 7 frames with 5.
    /// </summary>
    private const int GESTURE_FRAMES = 5;

    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        // QuitRequested is checked before reading, so a quit stops the loop without consuming
        // another line; a null from ReadLine ends it at end of input.
        while (!Host.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            try
            {
                Execute(line, output);
            }
            catch (Exception e)
            {
                // Errors are printed and the loop goes on with the next line. MethodInfo.Invoke
                // wraps anything the called method throws in an inner exception, so that inner
                // message is shown when there is one.
                output.WriteLine("ERROR: " + (e.InnerException ?? e).Message);
            }
        }
    }

    public static void Execute(string line, TextWriter output)
    {
        // Runs of spaces give no empty words, and the trimmed line is non-empty, so words[0]
        // always exists.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // numbers[i] matches words[i + 1], and any word that isn't a number becomes 0, so "tap 10
        // x" taps at (10, 0). A missing number throws IndexOutOfRangeException, which Run reports
        // as an error.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, out float n) ? n : 0f).ToArray();
        switch (words[0])
        {
            case "scene":
                // Loaded at the end of the first frame, started in the second.
                SceneManager.LoadScene(words[1]);
                Host.Step(2);
                break;
            case "frames":
                // The cast truncates, so "frames 2.9" steps 2 frames.
                Host.Step((int)numbers[0]);
                break;
            case "call":
                object result = Call(words[1], words.Skip(2).ToArray());
                // A void method's Invoke returns null, so nothing is printed for it.
                if (result != null) output.WriteLine("=> " + result);
                break;
            case "click":
                // GameObject.Find returns null for a missing or inactive object, and GetComponent
                // on that null throws, which ends up as an ERROR line.
                if (!Host.Click(GameObject.Find(words[1]).GetComponent<Button>()))
                    output.WriteLine("(not clickable)");
                break;
            case "tap":
                // Mouse down and a Began touch share one frame, then mouse up and an empty touch
                // list take a second frame.
                Host.SetMouse(new Vector3(numbers[0], numbers[1], 0), true);
                Touches(0, new Vector2(numbers[0], numbers[1]));
                Host.SetMouse(new Vector3(numbers[0], numbers[1], 0), false);
                Touches(-1);
                break;
            case "drag":
                // Goes from (n0, n1) to (n2, n3) in fifths: "drag 0 0 100 0" puts the finger at x
                // = 0, 20, 40, 60, 80, 100, with Began on the first frame and Moved after.
                for (int i = 0; i <= GESTURE_FRAMES; i++)
                    Touches(i, new Vector2(Mathf.Lerp(numbers[0], numbers[2], i / (float)GESTURE_FRAMES), Mathf.Lerp(numbers[1], numbers[3], i / (float)GESTURE_FRAMES)));
                // The empty touch frame lifts the finger.
                Touches(-1);
                break;
            case "pinch":
                // Two fingers sit on a horizontal line through the screen centre.
                Vector2 center = new Vector2(Screen.width / 2f, Screen.height / 2f);
                for (int i = 0; i <= GESTURE_FRAMES; i++)
                {
                    // The finger distance goes from numbers[0] to numbers[1]: "pinch 100 300"
                    // gives 100, 140, …, 300, so the fingers move from centre ± 50 to centre ±
                    // 150.
                    Vector2 half = new Vector2(Mathf.Lerp(numbers[0], numbers[1], i / (float)GESTURE_FRAMES) / 2f, 0);
                    Touches(i, center - half, center + half);
                }
                Touches(-1);
                break;
            case "key":
                Host.PressKey(words[1]);
                // One frame is stepped so the pressed key can be read.
                Host.Step();
                break;
            case "type":
                // Sets the field's text directly, joining the remaining words with single spaces;
                // no frame is stepped.
                GameObject.Find(words[1]).GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
                break;
            case "post":
                Post(words[1], words.Skip(2));
                break;
            case "show":
                // The path is rejoined so names with spaces, such as "Main Camera", work. With no
                // path, every root object is listed.
                string path = string.Join(" ", words.Skip(1));
                GameObject shown = path.Length > 0 ? GameObject.Find(path) : null;
                if (path.Length > 0 && shown == null)
                    output.WriteLine(path + ": not active");
                else
                    foreach (Transform root in shown != null ? new[] { shown.transform } : Roots())
                        Show(root, output);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    /// <summary>
    /// One frame with the fingers at the positions (none for -1): the first frame begins the
    /// touches, later ones move them.
    /// </summary>
    private static void Touches(int frame, params Vector2[] positions)
    {
        // Frame -1 gives an empty array, which releases every finger. Each fingerId is the index
        // of its position.
        Touch[] touches = new Touch[frame < 0 ? 0 : positions.Length];
        for (int i = 0; i < touches.Length; i++)
            touches[i] = new Touch { fingerId = i, position = positions[i], phase = frame == 0 ? TouchPhase.Began : TouchPhase.Moved };
        Host.SetTouches(touches);
        Host.Step();
    }

    /// <summary>
    /// TYPE.METHOD on the scene's active TYPE (or on the one at PATH/TYPE.METHOD), or a static
    /// method; the arguments are converted to the parameter types.
    /// </summary>
    private static object Call(string target, string[] args)
    {
        // LastIndexOf keeps namespace dots in the type name. A target with no dot gives -1, and
        // Substring then throws.
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot);
        string path = null;
        // "Canvas/Level/LevelControl.Foo" splits into path "Canvas/Level", type "LevelControl" and
        // method "Foo".
        int slash = typeName.LastIndexOf('/');
        if (slash >= 0)
        {
            path = typeName.Substring(0, slash);
            typeName = typeName.Substring(slash + 1);
        }
        // Takes the first type in any loaded assembly whose full or short name matches; First
        // throws when none does.
        Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.FullName == typeName || t.Name == typeName);
        // Overloads are told apart only by name and parameter count; the first match wins.
        MethodInfo method = type.GetMethods().First(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == args.Length);
        // A static method needs no instance. Without a path, the first found component of the type
        // is used, searching the components FindObjectsOfType returns.
        object instance = method.IsStatic ? null : path != null ? GameObject.Find(path).GetComponent(type) : UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(c => type.IsInstanceOfType(c));
        if (!method.IsStatic && instance == null) throw new ArgumentException("no active " + typeName);
        object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        return method.Invoke(instance, values);
    }

    private static object Convert(string text, Type type)
    {
        // Enums are parsed by member name, e.g. "Ready".
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(Vector3))
        {
            // Vector3 is written "1,2,3" with no spaces, since spaces split words.
            float[] xyz = text.Split(',').Select(float.Parse).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        // ChangeType covers the primitive types and string, e.g. "3" to int.
        return System.Convert.ChangeType(text, type);
    }

    /// <summary>
    /// Posts as an ad service does: result and state are the ad enums, other values strings.
    /// </summary>
    private static void Post(string name, IEnumerable<string> pairs)
    {
        Dictionary<string, object> userInfo = new Dictionary<string, object>();
        // Each word is key=value; a word without '=' has no pair[1], and that access throws.
        foreach (string[] pair in pairs.Select(p => p.Split('=')))
        {
            // "result=Finished" becomes EAdsResult.Finished, and "state=Ready" becomes
            // EAdsReadyState.Ready; any other key keeps its value as a string.
            userInfo[pair[0]] = pair[0] == "result" ? Enum.Parse<EAdsResult>(pair[1])
                : pair[0] == "state" ? Enum.Parse<EAdsReadyState>(pair[1]) : (object)pair[1];
        }
        // Posted with a null sender.
        NotificationCenter.Instance.PostNotification(name, null, userInfo);
    }

    private static IEnumerable<Transform> Roots()
    {
        // FindObjectsOfType skips inactive objects by default, and the filter keeps only objects
        // without a parent.
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null);
    }

    private static void Show(Transform transform, TextWriter output)
    {
        // An inactive object is skipped along with its whole subtree.
        if (!transform.gameObject.activeInHierarchy) return;

        // Builds the full slash path by walking up the parents.
        string path = transform.name;
        for (Transform parent = transform.parent; parent != null; parent = parent.parent)
            path = parent.name + "/" + path;
        Vector3 p = transform.position;
        // World position, one decimal per axis.
        string line = string.Format("{0} ({1:0.0}, {2:0.0}, {3:0.0})", path, p.x, p.y, p.z);

        Text text = transform.GetComponent<Text>();
        // Enabled Text adds its text in quotes, an enabled Image adds its sprite name or "image",
        // a Button adds whether it is interactable, and an InputField adds its text in angle
        // brackets.
        if (text != null && text.enabled) line += " \"" + text.text + "\"";
        Image image = transform.GetComponent<Image>();
        if (image != null && image.enabled) line += " [" + (image.sprite != null ? image.sprite.name : "image") + "]";
        Button button = transform.GetComponent<Button>();
        if (button != null) line += button.interactable ? " (button)" : " (button off)";
        InputField input = transform.GetComponent<InputField>();
        if (input != null) line += " <" + input.text + ">";
        output.WriteLine(line);

        // Children are visited depth-first in sibling order.
        for (int i = 0; i < transform.childCount; i++)
            Show(transform.GetChild(i), output);
    }
}
