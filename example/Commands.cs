// Typed commands: what a finger on the screen would do, and views of what the app shows and keeps.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Example
{
    public static class Commands
    {
        // Runs one command and then one frame; false on quit (or once the app has quit).
        public static bool Execute(string line, TextWriter output)
        {
            // Splits into at most three words, so the third keeps its inner spaces: "type Name
            // hello world" gives arg "Name" and rest "hello world". Blank lines and lines starting
            // with # return true before any frame runs.
            string[] words = line.Trim().Split(new[] { ' ' }, 3, System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                return true;
            string arg = words.Length > 1 ? words[1] : "";
            string rest = words.Length > 2 ? words[2] : "";
            // tail is everything after the command word, so object names with spaces stay whole:
            // "tap Body ScanLong" gives arg "Body" but tail "Body ScanLong".
            string tail = line.Trim().Substring(words[0].Length).Trim();
            switch (words[0])
            {
                // When Find<T> finds nothing, it writes a message and returns null, and ?. then
                // skips the call.
                case "tap": Find<tk2dUIItem>(tail, output)?.SimulateClick(); break;
                case "type": Find<tk2dUITextInput>(arg, output)?.Type(rest); break;
                case "scroll":
                    var bar = Find<tk2dUIScrollbar>(arg, output);
                    // Parsing with the invariant culture reads "0.5" the same on any locale. A
                    // value that is not a number throws FormatException out of Execute.
                    if (bar != null) bar.Value = float.Parse(rest, CultureInfo.InvariantCulture);
                    break;
                case "pick": Find<tk2dUIDropDownMenu>(arg, output)?.Choose(rest); break;
                case "toggle":
                    var toggle = Find<tk2dUIToggleButton>(tail, output);
                    if (toggle != null) toggle.IsOn = !toggle.IsOn;
                    break;
                case "swipe":
                    // "swipe -1 0" sends a gesture from the origin with direction (-1, 0). ToList
                    // takes the object list before any receiver runs, and activeInHierarchy is
                    // checked again because an earlier receiver may have turned off an object or
                    // one of its parents.
                    var gesture = new TouchGesturesGesture { start = Vector2.zero, direction = new Vector2(
                        float.Parse(arg, CultureInfo.InvariantCulture), float.Parse(rest, CultureInfo.InvariantCulture)) };
                    foreach (var go in Active().ToList())
                        if (go.activeInHierarchy)
                            go.SendMessage("OnGesture", gesture, SendMessageOptions.DontRequireReceiver);
                    break;
                case "wait": Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "pause": Host.Pause(true); break;
                case "resume": Host.Pause(false); break;
                case "load": Application.LoadLevelAdditive(tail); break;
                case "show":
                    // Indents two spaces per parent level, then adds any shown texts and the local
                    // place.
                    foreach (var go in Active())
                        output.WriteLine(new string(' ', 2 * Depth(go)) + go.name + Texts(go) + Place(go.transform));
                    break;
                case "prefs":
                    foreach (DictionaryEntry e in Prefs())
                        output.WriteLine(e.Key + " " + e.Value);
                    break;
                case "files":
                    string root = Application.persistentDataPath;
                    if (Directory.Exists(root))
                        foreach (var f in Directory.GetFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, System.StringComparer.Ordinal))
                            output.WriteLine(Path.GetRelativePath(root, f));
                    break;
                // quit returns here, before a frame runs. An unknown command also returns without
                // a frame.
                case "quit": return false;
                default: output.WriteLine("? unknown command " + words[0]); return true;
            }
            // A frame runs after each command, so its messages and scene loads take effect before
            // the next line is read. QuitCalled is checked only after that frame.
            Host.RunFrame();
            if (Host.QuitCalled)
                output.WriteLine("(the app quit)");
            return !Host.QuitCalled;
        }

        // Active objects, depth first in creation order.
        public static IEnumerable<GameObject> Active()
        {
            // Roots are pushed in reverse and children last to first, so pops come out in forward
            // order. Roots A, B, with A having children A1, A2, yield A, A1, A1's subtree, A2,
            // then B.
            var stack = new Stack<Transform>();
            foreach (var root in Enumerable.Reverse(Host.Roots()))
                stack.Push(root.transform);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                // An inactive object is skipped together with its whole subtree, because its
                // children are never pushed.
                if (!t.gameObject.activeSelf)
                    continue;
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--)
                    stack.Push(t.GetChild(i));
            }
        }

        // The first active object named name, or whose path ends with name (Parent/Child).
        public static GameObject Find(string name, TextWriter output)
        {
            // Matching runs from the last segment upward. "Page1/Breathing" matches an object
            // named Breathing whose parent is Page1. The top segment need not be a root, and a
            // path longer than the chain of ancestors fails once t reaches null.
            string[] path = name.Split('/');
            foreach (var go in Active())
            {
                var t = go.transform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.name == path[i]) { t = t.parent; i--; }
                if (i < 0)
                    return go;
            }
            output.WriteLine("? no active object " + name);
            return null;
        }

        static T Find<T>(string name, TextWriter output) where T : Component
        {
            // Two separate messages tell apart a missing object and an object without a T.
            var go = Find(name, output);
            var c = go == null ? null : go.GetComponent<T>();
            if (go != null && c == null)
                output.WriteLine("? no " + typeof(T).Name + " on " + name);
            return c;
        }

        static int Depth(GameObject go)
        {
            int d = 0;
            // Counts the ancestors, so a root has depth 0.
            for (var t = go.transform.parent; t != null; t = t.parent) d++;
            return d;
        }

        static string Texts(GameObject go)
        {
            var mesh = go.GetComponent<tk2dTextMesh>();
            var input = go.GetComponent<tk2dUITextInput>();
            // An object holding both a text mesh and a text input shows both texts, each in
            // quotes.
            return (mesh != null ? " \"" + mesh.text + "\"" : "") + (input != null ? " \"" + input.Text + "\"" : "");
        }

        // Where the object is moved to and turned to in its parent, when it is.
        static string Place(Transform t)
        {
            // The angle is rounded to whole degrees, so a z of 89.6 prints "turned 90". A position
            // of zero prints nothing.
            return (t.localPosition != Vector3.zero ? " at " + t.localPosition : "")
                + (t.localEulerAngles.z != 0 ? " turned " + t.localEulerAngles.z.ToString("F0") : "");
        }

        // PlayerPrefs has no listing call: read the stand-in's store, sorted by key.
        static IEnumerable<DictionaryEntry> Prefs()
        {
            // Returns the first static field of PlayerPrefs that holds an IDictionary, sorted by
            // key. A key that is not a string makes Cast throw. If no field matches, the result is
            // empty.
            foreach (var f in typeof(PlayerPrefs).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
                if (f.GetValue(null) is IDictionary d)
                    return d.Keys.Cast<string>().OrderBy(k => k, System.StringComparer.Ordinal).Select(k => new DictionaryEntry(k, d[k])).ToList();
            return new DictionaryEntry[0];
        }
    }
}
