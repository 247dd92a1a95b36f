// The host's typed commands: wait, click, type, key, axis, show, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Reads one text command at a time, splits it into words (quotes group a word, and "type"
    /// folds the rest into one text) and drives the running game through EngineHost: waiting,
    /// pressing keys, setting axes, tapping UI objects, filling input fields and printing an object
    /// tree to the writer. Objects are resolved by name or by slash path through Find, where active
    /// objects win over inactive ones. Click, Type and key each advance one frame so their effects
    /// land before the next command. After every command the active scene's name is compared with
    /// the one last seen, and only a change is reported.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Receives results, error messages and the object tree printed by show.
        /// </summary>
        readonly TextWriter output;
        /// <summary>
        /// Name of the scene last seen; it starts as the active scene at construction, so the first
        /// command reports only a real change.
        /// </summary>
        string scene;

        public Commands(TextWriter output) { this.output = output; scene = SceneManager.GetActiveScene().name; }

        /// Runs one command line; false after quit.
        public bool Run(string line)
        {
            var words = Split(line);
            // An empty or all-blank line does nothing and keeps the loop running.
            if (words.Count == 0) return true;
            try
            {
                switch (words[0])
                {
                    // The only command that returns false, after pausing the app.
                    case "quit": EngineHost.PauseApp(true); return false;
                    // Invariant culture, so "wait 0.5" reads the same under any system locale; a
                    // missing seconds word fails the list index, whose exception is an
                    // ArgumentException and is printed below.
                    case "wait": EngineHost.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "click": Click(Need(words, 1), words.Count > 2 ? words[2] : null, words.Count > 3 ? words[3] : null); break;
                    case "type": Type(Need(words, 1), words.Count > 2 ? words[2] : ""); break;
                    // The key name is matched case-insensitively, so "key escape" gives
                    // KeyCode.Escape; an unknown name throws ArgumentException and is printed.
                    case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), Need(words, 1), true)); EngineHost.Frame(); break;
                    case "axis": EngineHost.SetAxis(Need(words, 1), float.Parse(Need(words, 2), System.Globalization.CultureInfo.InvariantCulture)); break;
                    // Depth 0 makes the named object the root of the printout, so its children are
                    // listed even when it is inactive.
                    case "show": Show(Find(Need(words, 1)).transform, 0); break;
                    default: output.WriteLine("unknown command: " + words[0] + " (wait, click, type, key, axis, show, quit)"); break;
                }
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException)
            {
                // Only these errors are printed; an exception thrown inside a reflected handler
                // arrives wrapped and is logged with its inner exception, and any other kind
                // leaves Run.
                output.WriteLine(e.Message);
            }
            // Checked after every command, including failed ones, since a handler may have
            // switched scenes before throwing.
            string now = SceneManager.GetActiveScene().name;
            if (now != scene) output.WriteLine("-- scene " + now);
            scene = now;
            return true;
        }

        /// A tap on an object: its button's listeners, its toggle, or a component's method as an inspector would bind it.
        public void Click(string name, string handler = null, string arg = null)
        {
            var go = Find(name);
            // An inactive object is refused before any handler runs.
            if (!go.activeInHierarchy) throw new InvalidOperationException(name + " is not active");
            if (handler == null)
            {
                var button = go.GetComponent<Button>();
                var toggle = go.GetComponent<Toggle>();
                // A button wins over a toggle on the same object; flipping isOn makes the toggle
                // raise its value-changed event.
                if (button != null && button.IsInteractable()) button.onClick.Invoke();
                else if (toggle != null && toggle.IsInteractable()) toggle.isOn = !toggle.isOn;
                else throw new InvalidOperationException(name + " has no interactable button");
            }
            else
            {
                // The last dot splits the handler, so "levelHolder.SelectMapType" names component
                // "levelHolder" and method "SelectMapType".
                int dot = handler.LastIndexOf('.');
                if (dot < 0) throw new ArgumentException("handler must be Component.method");
                // Matched by short type name; the first component on the object with that name is
                // used.
                var comp = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == handler.Substring(0, dot))
                    ?? throw new InvalidOperationException(name + " has no " + handler.Substring(0, dot));
                // Private and static methods count too; the first method with the name and with
                // one parameter when an argument was given (none otherwise) is used.
                var method = comp.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                    .FirstOrDefault(m => m.Name == handler.Substring(dot + 1) && m.GetParameters().Length == (arg == null ? 0 : 1))
                    ?? throw new InvalidOperationException(handler + " not found");
                // The argument word becomes the parameter's type, e.g. "3" for an int parameter.
                var args = arg == null ? new object[0] : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
                var result = method.Invoke(comp, args);
                // A handler returning an enumerator is started as a coroutine on the component, as
                // when the method is bound as a coroutine.
                if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)comp).StartCoroutine(routine);
            }
            EngineHost.Frame();
        }

        /// Ends an input field's edit with the text typed.
        public void Type(string name, string text)
        {
            var field = Find(name).GetComponent<InputField>() ?? throw new InvalidOperationException(name + " has no input field");
            field.text = text;
            // Setting text does not end the edit, so onEndEdit is raised here with the same text.
            field.onEndEdit.Invoke(text);
            EngineHost.Frame();
        }

        /// A live object by name, or by a path of names ending in it ("Parent/Child").
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            // Sorting by activeInHierarchy puts active objects first, so a live object wins over
            // an inactive one of the same name.
            foreach (var go in EngineHost.AllObjects.OrderByDescending(g => g.activeInHierarchy))
            {
                var t = go.transform;
                int i = names.Length - 1;
                // Walks up from the object while names match from the last one back; "Canvas/Play"
                // finds a "Play" whose parent is "Canvas", and the path need not reach the root.
                while (i >= 0 && t != null && t.name == names[i]) { t = t.parent; i--; }
                // Every name matched.
                if (i < 0) return go;
            }
            throw new InvalidOperationException("no object named " + path);
        }

        void Show(Transform t, int depth)
        {
            var go = t.gameObject;
            var parts = new List<string> { go.activeSelf ? "active" : "inactive" };
            var text = go.GetComponent<Text>();
            // Newlines are escaped so each object stays on one output line.
            if (text != null) parts.Add("text=\"" + text.text.Replace("\n", "\\n") + "\"");
            var input = go.GetComponent<InputField>();
            if (input != null) parts.Add("input=\"" + input.text + "\"");
            var slider = go.GetComponent<Slider>();
            if (slider != null) parts.Add("slider=" + slider.value + " [" + slider.minValue + ".." + slider.maxValue + "]");
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null) parts.Add("toggle=" + toggle.isOn);
            var button = go.GetComponent<Button>();
            if (button != null) parts.Add(button.interactable ? "button" : "button(disabled)");
            var image = go.GetComponent<Image>();
            if (image != null && image.sprite != null) parts.Add("sprite=" + image.sprite.name);
            if (go.GetComponent<Camera>() != null) parts.Add("angles=" + go.transform.eulerAngles);
            foreach (var audio in go.GetComponents<AudioSource>()) if (audio.isPlaying) parts.Add("playing=" + audio.clip.name);
            var raw = go.GetComponent<RawImage>();
            if (raw != null && raw.texture != null) parts.Add("texture=" + raw.texture.name + "(" + raw.texture.width + "x" + raw.texture.height + ")");
            output.WriteLine(new string(' ', depth * 2) + go.name + ": " + string.Join(" ", parts));
            // Below the root, an inactive object is printed but its children are not.
            if (!go.activeSelf && depth > 0) return;
            for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
        }

        static object Convert(string arg, System.Type type)
        {
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            if (type == typeof(string)) return arg;
            // Only "1" or "true" in any case gives true; every other word gives false.
            if (type == typeof(bool)) return arg == "1" || arg.Equals("true", StringComparison.OrdinalIgnoreCase);
            // A Unity object argument is an object path: the GameObject itself, or its component
            // of the parameter's type.
            if (typeof(UnityEngine.Object).IsAssignableFrom(type)) { var go = Find(arg); return type == typeof(GameObject) ? go : go.GetComponent(type); }
            // Every other type goes through ChangeType with invariant culture.
            return System.Convert.ChangeType(arg, type, culture);
        }

        static string Need(List<string> words, int i) => i < words.Count ? words[i] : throw new ArgumentException(words[0] + ": missing argument");

        static List<string> Split(string line)
        {
            var words = new List<string>();
            int p = 0;
            while (p < line.Length)
            {
                if (char.IsWhiteSpace(line[p])) { p++; continue; }
                int end;
                // A quoted word runs to the next quote, or to the line's end if none follows, so
                // "click \"Play Button\"" gives two words.
                if (line[p] == '"') { end = line.IndexOf('"', p + 1); if (end < 0) end = line.Length; words.Add(line.Substring(p + 1, end - p - 1)); p = end + 1; }
                else { end = p; while (end < line.Length && !char.IsWhiteSpace(line[end])) end++; words.Add(line.Substring(p, end - p)); p = end; }
            }
            // With more than three words, "type" keeps the name and rejoins the rest with single
            // spaces: "type Name hello   world" gives text "hello world".
            if (words.Count > 0 && words[0] == "type" && words.Count > 3) words = new List<string> { "type", words[1], string.Join(" ", words.Skip(2)) };
            return words;
        }
    }
}
