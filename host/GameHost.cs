// The host's commands: show, click, type, pick, back, wait, quit (README lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Turns each command line into an action on the live scene. It finds objects by name under the
    /// engine's active roots, calls the Unity UI or pointer handlers on them directly, then runs
    /// simulated time so the game reacts before the next line.
    /// </summary>
    public class GameHost
    {
        // Simulated seconds run after a command, so that fades and short animations finish before the next one.
        public const float SettleSeconds = 1f;

        /// <summary>
        /// Set only by Quit, after the engine has been paused and told to quit; a caller checks it
        /// so the engine is not quit twice.
        /// </summary>
        public bool HasQuit { get; private set; }

        public void Start()
        {
            // the setting that points the code's config server host at the local replacement (stubs/ConfigServer)
            string configHost = Environment.GetEnvironmentVariable("GAME_CONFIG_HOST") ?? "server.example";
            WWW.HostMap[configHost] = ConfigServer.ConfigServer.Start();

            Engine.SceneBuilder = Scenes.Build;
            Scenes.Build(Scenes.FirstScene);
            Engine.RunFor(SettleSeconds);
        }

        /// <summary>
        /// Returns false only for quit, which tells the read loop to stop. Click, type, pick and
        /// back, and a handler failure, fall through to the settle run at the end. Show, wait,
        /// quit, unknown commands and reported input errors return early without it.
        /// </summary>
        public bool Execute(string line)
        {
            // Splits into at most three pieces, so the third keeps its inner spaces: "type Name
            // hello world" gives ["type", "Name", "hello world"].
            string[] words = line.Split(new[] {' '}, 3, StringSplitOptions.RemoveEmptyEntries);
            // Lowercased with the invariant culture, so "CLICK" and "Click" both match "click".
            string command = words[0].ToLowerInvariant();
            try
            {
                switch (command)
                {
                    case "show":
                        Console.Write(Show());
                        return true;
                    case "click":
                        // The optional third word picks among objects that share the name,
                        // counting from 1: "click Ok 2" clicks the second. A word that is not a
                        // number raises FormatException, which is reported below.
                        int index = words.Length > 2 ? int.Parse(words[2]) : 1;
                        if (index < 1)
                            throw new HostException("N counts from 1");
                        Click(words[1], index);
                        break;
                    case "type":
                        // A missing text clears the field: "type Name" sets it to the empty
                        // string.
                        Type(words[1], words.Length > 2 ? words[2] : string.Empty);
                        break;
                    case "pick":
                        // Unlike click's N, the dropdown entry counts from 0. A missing index
                        // makes words[2] throw IndexOutOfRangeException, which is reported as an
                        // input error.
                        Pick(words[1], int.Parse(words[2]));
                        break;
                    case "back":
                        // Back is sent as the Escape key, which is how Unity reports the Android
                        // back button.
                        Engine.PressKey(KeyCode.Escape);
                        break;
                    case "wait":
                        // Uses the invariant culture, so "0.5" reads as half a second whatever the
                        // machine's locale. Wait runs its own time, so it returns without the
                        // extra settle.
                        Engine.RunFor(float.Parse(words[1], CultureInfo.InvariantCulture));
                        return true;
                    case "quit":
                        Quit();
                        return false;
                    default:
                        Console.WriteLine("unknown command: " + command);
                        return true;
                }
            }
            catch (Exception e) when (e is HostException || e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("! " + e.Message);
                return true;
            }
            catch (Exception e)
            {
                // like Unity's event system: a handler's exception is logged and the game goes on
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }

            // Reached after a click, type, pick or back, and after a logged handler exception, so
            // the game's reaction plays out before the next command.
            Engine.RunFor(SettleSeconds);
            return true;
        }

        public void Quit()
        {
            Engine.Pause(true);
            Engine.Quit();
            HasQuit = true;
        }

        // The live objects under the canvases, indented: each Text's text, each Button, InputField and Dropdown, and what a tap reaches.
        public string Show()
        {
            var sb = new StringBuilder();
            // Only active roots that carry a Canvas are printed; roots without a canvas stay out
            // of the listing.
            foreach (var root in Engine.Roots.Where(r => r.activeInHierarchy && r.GetComponent<Canvas>() != null))
                Print(root.transform, 0, sb);
            return sb.ToString();
        }

        /// <summary>
        /// An object gets its own line when it has a non-empty Text, any Selectable, or is a touch
        /// target without a Selectable.
        /// </summary>
        private static bool Shows(Transform t)
        {
            var go = t.gameObject;
            return go.GetComponent<Text>() != null && go.GetComponent<Text>().text.Length > 0
                   || go.GetComponent<Selectable>() != null || IsTappable(go);
        }

        /// <summary>
        /// Selectables are excluded so that buttons and fields, already marked by their own kind,
        /// are not also marked [tap].
        /// </summary>
        private static bool IsTappable(GameObject go)
        {
            return go.GetComponent<Selectable>() == null && IsTouchTarget(go);
        }

        // what a touch reaches: a pointer handler or an enabled 2D collider
        private static bool IsTouchTarget(GameObject go)
        {
            return go.GetComponents<MonoBehaviour>().Any(IsPointerTarget) || HasCollider(go);
        }

        // inactive, or shrunk to nothing (a popup closed by scaling it down), is not seen
        private static bool IsSeen(Transform t)
        {
            // Only x and y scale are checked, so a z scale of 0 still counts as seen.
            return t.gameObject.activeInHierarchy && t.localScale.x != 0 && t.localScale.y != 0;
        }

        /// <summary>
        /// True when t or anything under it would print. An unseen object hides its whole subtree,
        /// because the recursion stops at it.
        /// </summary>
        private static bool HasShownPart(Transform t)
        {
            if (!IsSeen(t))
                return false;
            if (Shows(t))
                return true;
            foreach (Transform child in t)
                if (HasShownPart(child))
                    return true;
            return false;
        }

        private static void Print(Transform t, int depth, StringBuilder sb)
        {
            // Branches with nothing shown are dropped, so the listing holds only paths to visible
            // texts and controls, each ancestor printed once.
            if (!HasShownPart(t))
                return;
            var go = t.gameObject;
            // Two spaces per level: a root at 0, its child at 2, a grandchild at 4.
            sb.Append(new string(' ', depth * 2)).Append(go.name);
            var text = go.GetComponent<Text>();
            if (text != null && text.text.Length > 0)
                sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            var selectable = go.GetComponent<Selectable>();
            if (selectable != null)
            {
                if (selectable is Button)
                    sb.Append(" [button]").Append(Pictures(t));
                else if (selectable is InputField)
                    sb.Append(" [input: ").Append(((InputField) selectable).text).Append(']');
                else if (selectable is Dropdown)
                {
                    var dropdown = (Dropdown) selectable;
                    // The value is the 0-based index that pick sets. A dropdown on its second of
                    // three options prints " [dropdown 1: A | B | C]".
                    sb.Append(" [dropdown ").Append(dropdown.value).Append(": ")
                        .Append(string.Join(" | ", dropdown.options.Select(o => o.text))).Append(']');
                }
                if (!selectable.interactable)
                    sb.Append(" (disabled)");
            }
            else if (IsTappable(go))
                sb.Append(" [tap]").Append(Pictures(t));

            sb.Append('\n');
            foreach (Transform child in t)
                Print(child, depth + 1, sb);
        }

        // The pictures a button or a touchable object shows: its active parts that only draw and are not faded out
        // (e.g. a tile's stone, a level's stars), in braces, each with its sprite when code set one (e.g. starOn).
        private static string Pictures(Transform t)
        {
            var pictures = new List<string>();
            CollectPictures(t, pictures);
            return pictures.Count > 0 ? " {" + string.Join(", ", pictures) + "}" : string.Empty;
        }

        private static void CollectPictures(Transform t, List<string> pictures)
        {
            foreach (Transform c in t)
            {
                // Children that print on their own line, or are unseen, are skipped together with
                // their whole subtree. Pictures therefore come only from branches with nothing
                // printable.
                if (!IsSeen(c) || HasShownPart(c))
                    continue;
                var graphic = c.GetComponent<Graphic>();
                // Alpha under 0.5 counts as faded out. Texts are left out because they print on
                // their own. The sprite name follows a colon unless it is missing or named
                // m_Sprite.
                if (graphic != null && c.GetComponent<Text>() == null && graphic.color.a >= 0.5f)
                    pictures.Add(c.name + (graphic is Image image && image.sprite != null && image.sprite.name != "m_Sprite" ? ":" + image.sprite.name : string.Empty));
                // The search also continues under a picture that was added, so nested images are
                // all listed, parent first.
                CollectPictures(c, pictures);
            }
        }

        /// <summary>
        /// Searches every root, not only canvases, so objects outside the printed listing can still
        /// be clicked by name. Results come in depth-first order, which is what gives click's N its
        /// meaning.
        /// </summary>
        private static List<GameObject> Find(string name)
        {
            var found = new List<GameObject>();
            foreach (var root in Engine.Roots)
                Collect(root.transform, name, found);
            return found;
        }

        private static void Collect(Transform t, string name, List<GameObject> found)
        {
            if (!t.gameObject.activeInHierarchy)
                return;
            // Names are compared exactly, case included.
            if (t.gameObject.name == name)
                found.Add(t.gameObject);
            foreach (Transform child in t)
                Collect(child, name, found);
        }

        private static T FindComponent<T>(string name, int index = 1) where T : Component
        {
            // Only matches that carry T count toward index, so same-named objects without that
            // component are passed over.
            var matches = Find(name).Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();
            // For example, index 2 with a single match throws "no 2. InputField named Name".
            if (matches.Count < index)
                throw new HostException("no " + (index > 1 ? index + ". " : string.Empty) + typeof(T).Name + " named " + name);
            return matches[index - 1];
        }

        /// <summary>
        /// Buttons come first: the Nth object with a Button is clicked through the button's own
        /// OnPointerClick. Only when fewer than N such buttons exist does it fall back to the Nth
        /// touch target among all objects of that name.
        /// </summary>
        public void Click(string name, int index = 1)
        {
            var objects = Find(name);
            var buttons = objects.Where(g => g.GetComponent<Button>() != null).ToList();
            if (buttons.Count >= index)
            {
                var button = buttons[index - 1].GetComponent<Button>();
                // A disabled button is reported as an input error instead of being clicked.
                if (!button.interactable)
                    throw new HostException(name + " is disabled");
                button.OnPointerClick(new PointerEventData(EventSystem.current));
                return;
            }

            var clickables = objects.Where(IsTouchTarget).ToList();
            if (clickables.Count < index)
                throw new HostException("nothing to click named " + name);
            var target = clickables[index - 1];
            var data = new PointerEventData(EventSystem.current);
            // Down, then up, then click, as in a real tap. Each handler interface is called on
            // every component of the target that implements it.
            foreach (var handler in target.GetComponents<IPointerDownHandler>())
                handler.OnPointerDown(data);
            foreach (var handler in target.GetComponents<IPointerUpHandler>())
                handler.OnPointerUp(data);
            foreach (var handler in target.GetComponents<IPointerClickHandler>())
                handler.OnPointerClick(data);
            // a touch on a collider: Unity's mouse messages
            target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            // DontRequireReceiver on both messages lets a target with no such method pass without
            // an error.
            target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
            // and the touch itself, at the collider's point on the screen, for code that reads the mouse
            if (HasCollider(target))
                Engine.Tap(Camera.main != null ? Camera.main.WorldToScreenPoint(target.transform.position) : target.transform.position);
        }

        private static bool HasCollider(GameObject go)
        {
            var collider = go.GetComponent<Collider2D>();
            // A disabled collider does not count.
            return collider != null && collider.enabled;
        }

        private static bool IsPointerTarget(MonoBehaviour m)
        {
            // OnMouseDown is looked up by reflection, public or not, because Unity calls that
            // message method whatever its access.
            return m is IPointerClickHandler || m is IPointerDownHandler || m is IPointerUpHandler
                   || m.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
        }

        public void Type(string name, string text)
        {
            // Only the first InputField of that name is used. It is activated before the text is
            // set and deactivated after, the way a tap, typing and leaving the field go.
            var field = FindComponent<InputField>(name);
            field.ActivateInputField();
            field.text = text;
            field.DeactivateInputField();
        }

        public void Pick(string name, int index)
        {
            var dropdown = FindComponent<Dropdown>(name);
            // Valid indexes run from 0 to options.Count - 1: with three options, 2 picks the last
            // and 3 is rejected.
            if (index < 0 || index >= dropdown.options.Count)
                throw new HostException(name + " has no entry " + index);
            // Unity's Dropdown value setter refreshes the shown entry and fires onValueChanged
            // when the new value differs from the current one.
            dropdown.value = index;
        }
    }

    /// <summary>
    /// Marks an error in the typed command itself. Execute prints it and goes on without settling.
    /// </summary>
    public class HostException : Exception
    {
        public HostException(string message) : base(message)
        {
        }
    }
}
