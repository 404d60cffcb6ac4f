using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityHost
{
    /// <summary>
    /// The user's input, read from a file (--input FILE) and delivered to the scene as the engine's
    /// event system would. One action a line, done in order, each once its object is in the scene,
    /// active (and, for a control, interactable); at most one action a frame:
    ///   click PATH        a pointer press and click on the object (down, up, click through
    ///                     ExecuteEvents, to the nearest handler up the hierarchy); an object of
    ///                     a 3D scene (a collider, no handler of its own) is tapped where its
    ///                     scene's camera shows it, and the tap goes to that camera's handlers
    ///   text PATH [TEXT]  the user types TEXT into the object's InputField (focus, the text with its
    ///                     onValueChanged, then the end of the edit with its onEndEdit); no TEXT types
    ///                     an empty field
    ///   hold PATH N       a pointer press on the object, held while N frames pass, then its
    ///                     release and click (a button held down, e.g. the chat's voice button)
    ///   wait N            N frames pass with no input
    ///   key NAME          the user presses the key (a KeyCode name: Escape, the phone's back key)
    ///   show PATH [C.M]   prints the object's position, rotation and scale, or the value of member
    ///                     M of its component of type C ("RawImage.uvRect"), as an inspector shows it;
    ///                     each active object at PATH (the copies of a list's template) in turn
    ///   gone PATH         waits until no active object is at PATH (an effect that ends: the jump
    ///                     tunnel under the ship once its jump is over)
    /// PATH is a GameObject name or the end of its path ("LoginPanel/EnterGameButton"), in double
    /// quotes when it holds spaces; a leading / anchors it at a scene root; a trailing #N takes the
    /// Nth of the active objects it names (the rows a list copies from one template). Blank lines
    /// and lines starting with # are skipped.
    /// </summary>
    public sealed class InputScript
    {
        readonly List<string[]> m_actions = new List<string[]>();
        readonly List<int> m_lines = new List<int>();
        int m_next;
        int m_waitFrames;
        GameObject m_held;
        PointerEventData m_holdEvent;

        public static InputScript Load(string file)
        {
            var script = new InputScript();
            int n = 0;
            foreach (var raw in File.ReadAllLines(file))
            {
                n++;
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var parts = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                int quote = line.IndexOf('"');
                if (parts.Length > 1 && parts[1].StartsWith("\"") && line.IndexOf('"', quote + 1) > quote)
                {
                    // A quoted PATH may hold spaces ("Scroll View/Viewport/Content/Item").
                    int close = line.IndexOf('"', quote + 1);
                    var rest = line.Substring(close + 1).Trim();
                    parts = rest.Length > 0
                        ? new[] { parts[0], line.Substring(quote + 1, close - quote - 1), rest }
                        : new[] { parts[0], line.Substring(quote + 1, close - quote - 1) };
                }
                var verb = parts[0];
                bool ok = verb == "click" ? parts.Length == 2
                        : verb == "text" ? parts.Length >= 2
                        : verb == "wait" ? parts.Length == 2 && int.TryParse(parts[1], out _)
                        : verb == "key" ? parts.Length == 2 && Enum.TryParse<KeyCode>(parts[1], out _)
                        : verb == "hold" ? parts.Length == 3 && int.TryParse(parts[2], out _)
                        : verb == "show" ? parts.Length >= 2
                        : verb == "gone" ? parts.Length == 2
                        : false;
                if (!ok) throw new FormatException(file + ":" + n + ": not an action: " + raw);
                if (parts.Length > 2) parts[2] = parts[2].Trim();
                script.m_actions.Add(parts);
                script.m_lines.Add(n);
            }
            return script;
        }

        public bool Done { get { return m_next >= m_actions.Count; } }

        /// <summary>What the script still waits for, for the end of the run.</summary>
        public string Pending { get { return Done ? null : "line " + m_lines[m_next] + ": " + string.Join(" ", m_actions[m_next]); } }

        /// <summary>Called once a frame, before the player loop runs it: does the next action if its
        /// object is there.</summary>
        public void Step()
        {
            if (Done) return;
            var a = m_actions[m_next];
            if (a[0] == "wait")
            {
                if (m_waitFrames == 0) m_waitFrames = int.Parse(a[1]) + 1;
                if (--m_waitFrames > 0) return;
                m_next++;
                return;
            }
            if (a[0] == "key")
            {
                Log("key " + a[1]);
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
                m_next++;
                return;
            }
            if (m_held != null)
            {
                if (--m_waitFrames > 0) return;
                Log("release " + PathOf(m_held));
                ExecuteEvents.ExecuteHierarchy(m_held, m_holdEvent, ExecuteEvents.pointerUpHandler);
                ExecuteEvents.ExecuteHierarchy(m_held, m_holdEvent, ExecuteEvents.pointerClickHandler);
                m_held = null;
                m_next++;
                return;
            }

            var go = FindActive(a[1]);
            if (a[0] == "gone")
            {
                if (go != null) return;
                Log("gone " + a[1]);
                m_next++;
                return;
            }
            if (go == null) return;
            if (a[0] == "show")
            {
                foreach (var each in FindAllActive(a[1]))
                {
                    Log("show " + PathOf(each) + " " + Show(each, a.Length > 2 ? a[2] : null));
                }
            }
            else if (a[0] == "click")
            {
                var selectable = go.GetComponent<Selectable>();
                if (selectable != null && !selectable.IsInteractable()) return;
                Log("click " + PathOf(go));
                Click(go);
            }
            else if (a[0] == "hold")
            {
                var selectable = go.GetComponent<Selectable>();
                if (selectable != null && !selectable.IsInteractable()) return;
                Log("hold " + PathOf(go) + " " + a[2] + " frames");
                m_holdEvent = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
                var pressed = ExecuteEvents.ExecuteHierarchy(go, m_holdEvent, ExecuteEvents.pointerDownHandler);
                if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(pressed ?? go);
                m_held = go;
                m_waitFrames = int.Parse(a[2]);
                return;
            }
            else
            {
                var field = go.GetComponent<InputField>();
                if (field == null || !field.IsInteractable()) return;
                var text = a.Length > 2 ? a[2] : string.Empty;
                Log("text " + PathOf(go) + " \"" + text + "\"");
                Type(field, text);
            }
            m_next++;
        }

        static string Show(GameObject go, string member)
        {
            var t = go.transform;
            if (member == null) return "position " + t.position.ToString("F4") + " rotation " + t.eulerAngles.ToString("F1") + " scale " + t.localScale.ToString("F4");
            var names = member.Split('.');
            foreach (var c in go.GetComponents<Component>())
            {
                if (c.GetType().Name != names[0]) continue;
                var field = c.GetType().GetField(names[1]);
                var property = field == null ? c.GetType().GetProperty(names[1]) : null;
                if (field == null && property == null) continue;
                var value = field != null ? field.GetValue(c) : property.GetValue(c);
                // An array shows its elements, as the inspector lists them.
                return member + " = " + (value is Array array ? "[" + string.Join(", ", System.Linq.Enumerable.Cast<object>(array)) + "]" : value);
            }
            return member + ": no such member";
        }

        static void Click(GameObject go)
        {
            var eventData = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
            var collider = go.GetComponent<Collider>();
            if (collider != null && ExecuteEvents.GetEventHandler<IPointerClickHandler>(go) == null)
            {
                // The scene's camera: the nearest one under the object's ancestors.
                for (var t = go.transform.parent; t != null; t = t.parent)
                {
                    var camera = t.GetComponentInChildren<Camera>();
                    if (camera == null) continue;
                    eventData.position = camera.WorldToScreenPoint(collider.bounds.center);
                    go = camera.gameObject;
                    break;
                }
            }
            var pressed = ExecuteEvents.ExecuteHierarchy(go, eventData, ExecuteEvents.pointerDownHandler);
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(pressed ?? go);
            ExecuteEvents.ExecuteHierarchy(go, eventData, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy(go, eventData, ExecuteEvents.pointerClickHandler);
        }

        static void Type(InputField field, string text)
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(field.gameObject);
            field.ActivateInputField();
            field.text = text;
            field.DeactivateInputField();
        }

        /// <summary>The first active object whose name, or whose path's end, is <paramref name="path"/>.</summary>
        static GameObject FindActive(string path)
        {
            int nth = 1, hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out nth)) path = path.Substring(0, hash);
            else nth = 1;
            foreach (var go in FindAllActive(path)) if (--nth == 0) return go;
            return null;
        }

        static IEnumerable<GameObject> FindAllActive(string path)
        {
            var names = path.Trim('/').Split('/');
            foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                var cur = t;
                int i = names.Length - 1;
                while (i >= 0 && cur != null && cur.name == names[i]) { cur = cur.parent; i--; }
                if (i < 0 && (!path.StartsWith("/") || cur == null)) yield return t.gameObject;
            }
        }

        static string PathOf(GameObject go)
        {
            var path = go.name;
            for (var t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        static void Log(string msg) { Console.WriteLine("UnityHost input: " + msg); }
    }
}
