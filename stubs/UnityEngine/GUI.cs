// Stand-in for the Unity engine's immediate-mode GUI (records each Box/Label/Button for the host),
// GUI skins and styles as plain data, the touch/mouse/key Input the host feeds, and the uGUI Text and
// Image components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static GUISkin current, fallback = new GUISkin();
        static List<GuiItem> items = new List<GuiItem>();
        static bool clickTaken;

        // Setting null (or a destroyed skin) goes back to the default skin, as in Unity.
        public static GUISkin skin { get => current ? current : fallback; set => current = value; }
        public static Color color { internal get; set; } = Color.white;

        public static void Box(Rect position, string text) => Add("box", position, text);
        public static void Box(Rect position, Texture image) => Add("box", position, Name(image));
        public static void Label(Rect position, string text) => Add("label", position, text);
        public static void Label(Rect position, Texture image) => Add("label", position, Name(image));
        /// <summary>
        /// This reports the click on the frame the press goes down, unlike Unity's GUI.Button,
        /// which returns true when the mouse is released over the button.
        /// </summary>
        public static bool Button(Rect position, string text) { Add("button", position, text); return Clicked(position); }
        public static bool Button(Rect position, Texture image) { Add("button", position, Name(image)); return Clicked(position); }

        static string Name(Texture t) => "[" + (t ? t.name : "") + "]";

        static void Add(string kind, Rect r, string text) =>
            items.Add(new GuiItem { Kind = kind, Rect = r, Text = text ?? "" });

        // True when mouse button 0 went down this frame inside the rect (GUI y counts from the top).
        // The first button that takes the click uses it up, as Unity's event does.
        static bool Clicked(Rect r)
        {
            if (clickTaken || !Input.downThisFrame) return false;
            if (!r.Contains(Input.mouse.x, Screen.height - Input.mouse.y)) return false;
            clickTaken = true;
            return true;
        }

        internal static void BeginPass()
        {
            items = new List<GuiItem>();
            clickTaken = false;
        }

        internal static GuiItem[] EndPass() => items.ToArray();

        internal static void ResetState()
        {
            current = null;
            fallback = new GUISkin();
            color = Color.white;
            items = new List<GuiItem>();
            clickTaken = false;
        }
    }

    // The host's one OnGUI pass a frame stands for Unity's repaint event.
    public enum EventType { Repaint = 7 }

    public class Event
    {
        public static Event current { get; } = new Event();
        /// <summary>
        /// The type is always Repaint, because OnGUI is never called for Layout, MouseDown or other
        /// events here as it is in Unity.
        /// </summary>
        public EventType type => EventType.Repaint;
    }

    public class GUISkin : Object
    {
        public GUISkin() { }
        public GUIStyle box { get; } = new GUIStyle();
        public GUIStyle button { get; } = new GUIStyle();
        public GUIStyle label { get; } = new GUIStyle();
    }

    public class GUIStyle
    {
        internal GUIStyle() { }
        public GUIStyleState normal { get; } = new GUIStyleState();
        public RectOffset padding { get; } = new RectOffset();
        public int fontSize { internal get; set; }
        public TextAnchor alignment { internal get; set; }
        public FontStyle fontStyle { internal get; set; }
    }

    public class GUIStyleState
    {
        internal GUIStyleState() { }
        public Texture2D background { internal get; set; }
        public Color textColor { get; set; } = Color.white;
    }

    public class RectOffset
    {
        internal RectOffset() { }
        public int top { internal get; set; }
        public int bottom { internal get; set; }
    }

    public struct Touch
    {
        internal Touch(TouchPhase phase, Vector2 position) { this.phase = phase; this.position = position; }
        public TouchPhase phase { get; }
        public Vector2 position { get; }
    }

    // The host's press/move/release go in a queue; each frame takes what it can: one press, moves,
    // and a release (a release queued right after a press waits for the next frame).
    public static class Input
    {
        internal enum Kind { Press, Move, Release }
        static readonly Queue<(Kind kind, Vector3 pos)> queue = new Queue<(Kind, Vector3)>();
        static HashSet<string> keysQueued = new HashSet<string>(), keysDown = new HashSet<string>();
        internal static bool held, downThisFrame, upThisFrame;
        internal static Vector3 mouse;
        static Touch[] touchList = new Touch[0];

        /// <summary>
        /// Only "Fire1" is mapped, to the host's press; every other button name reads false here,
        /// where Unity would read its input axes.
        /// </summary>
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && held;
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && downThisFrame;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(KeyName(key.ToString()));
        public static bool GetKeyDown(string name) => keysDown.Contains(KeyName(name));
        /// <summary>
        /// Only mouse button 0 exists, and the one touch in touches always mirrors it.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && downThisFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && upThisFrame;
        public static Vector3 mousePosition => mouse;
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static Touch GetTouch(int index) => touchList[index];

        // "Escape"/"escape" -> "escape", "Alpha7"/"7" -> "7".
        static string KeyName(string key)
        {
            string k = (key ?? "").Trim().ToLowerInvariant();
            if (k.StartsWith("alpha") && k.Length == 6 && char.IsDigit(k[5])) k = k.Substring(5);
            return k;
        }

        internal static void Queue(Kind kind, float x, float y) => queue.Enqueue((kind, new Vector3(x, y, 0f)));
        internal static void QueueKey(string key) => keysQueued.Add(KeyName(key));

        internal static void BeginFrame()
        {
            downThisFrame = upThisFrame = false;
            bool moved = false;
            while (queue.Count > 0)
            {
                (Kind kind, Vector3 pos) = queue.Peek();
                if (kind == Kind.Press)
                {
                    if (held || upThisFrame) break;
                    held = downThisFrame = true;
                    mouse = pos;
                }
                else if (kind == Kind.Move)
                {
                    if (upThisFrame) break;
                    if (!mouse.Same(pos)) { mouse = pos; moved = true; }
                }
                else if (held)
                {
                    if (downThisFrame) break;
                    held = false;
                    upThisFrame = true;
                }
                queue.Dequeue();
            }
            var at = new Vector2(mouse.x, mouse.y);
            if (downThisFrame) touchList = new[] { new Touch(TouchPhase.Began, at) };
            else if (upThisFrame) touchList = new[] { new Touch(TouchPhase.Ended, at) };
            else if (held) touchList = new[] { new Touch(moved ? TouchPhase.Moved : TouchPhase.Stationary, at) };
            else touchList = new Touch[0];
            keysDown = keysQueued;
            keysQueued = new HashSet<string>();
        }

        internal static void EndFrame()
        {
            downThisFrame = upThisFrame = false;
            if (!held) touchList = new Touch[0];
            keysDown = new HashSet<string>();
        }

        internal static void ResetState()
        {
            queue.Clear();
            keysQueued = new HashSet<string>();
            keysDown = new HashSet<string>();
            held = downThisFrame = upThisFrame = false;
            mouse = Vector3.Zero;
            touchList = new Touch[0];
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
    }
}
