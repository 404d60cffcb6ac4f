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
    ///                     ExecuteEvents, to the nearest handler up the hierarchy)
    ///   click PATH TARGET the same, the pointer at the screen point where the camera under PATH
    ///                     sees the centre of TARGET's collider: a tap on a 3D object of a scene
    ///                     whose PATH takes the screen's taps
    ///   text PATH [TEXT]  the user types TEXT into the object's InputField (focus, the text with its
    ///                     onValueChanged, then the end of the edit with its onEndEdit); no TEXT types
    ///                     an empty field
    ///   wait N            N frames pass with no input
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
                bool ok = verb == "click" ? parts.Length == 2 || (parts.Length == 3 && parts[2].IndexOf(' ') < 0)
                        : verb == "text" ? parts.Length >= 2
                        : verb == "wait" ? parts.Length == 2 && int.TryParse(parts[1], out _)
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

            var go = FindActive(a[1]);
            if (go == null) return;
            if (a[0] == "click")
            {
                var selectable = go.GetComponent<Selectable>();
                if (selectable != null && !selectable.IsInteractable()) return;
                var position = Vector2.zero;
                if (a.Length > 2)
                {
                    var target = FindActive(a[2]);
                    var collider = target != null ? target.GetComponentInChildren<Collider>() : null;
                    var camera = go.GetComponentInChildren<Camera>();
                    if (collider == null || camera == null) return;
                    position = camera.WorldToScreenPoint(collider.bounds.center);
                }
                Log("click " + PathOf(go) + (a.Length > 2 ? " at " + a[2] + " " + position : string.Empty));
                Click(go, position);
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

        static void Click(GameObject go, Vector2 position)
        {
            var eventData = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, position = position };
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
            var names = path.Trim('/').Split('/');
            foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                var cur = t;
                int i = names.Length - 1;
                while (i >= 0 && cur != null && cur.name == names[i]) { cur = cur.parent; i--; }
                if (i < 0 && (!path.StartsWith("/") || cur == null) && --nth == 0) return t.gameObject;
            }
            return null;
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
