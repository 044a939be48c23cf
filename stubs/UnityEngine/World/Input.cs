// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode (no devices: the host queues keys, clicks and swipes, which become each frame's input state in Input.BeginFrame).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        // One queued change of the input state, applied at the start of a frame.
        struct Event
        {
            public KeyCode key;
            public bool down;
            public bool hasPosition;
            public Vector2 position;
            public bool hasTouch;
            public TouchPhase phase;
        }

        // pending[0] is applied by the next BeginFrame, pending[1] by the one after, and so on.
        static readonly List<List<Event>> pending = new List<List<Event>>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static Touch[] s_Touches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return s_Touches.Length; } }

        public static Touch GetTouch(int index) { return s_Touches[index]; }

        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return pressed.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return released.Contains(KeyCode.Mouse0 + button); }

        // Host API: key pressed on the next frame and released on the one after.
        public static void QueueKeyDown(KeyCode key)
        {
            Slot(0).Add(new Event { key = key, down = true });
            Slot(1).Add(new Event { key = key, down = false });
        }

        // Host API: key pressed (held from the next frame on) or released (on the next frame).
        public static void SetKeyHeld(KeyCode key, bool isHeld)
        {
            Slot(0).Add(new Event { key = key, down = isHeld });
        }

        // Host API: mouse button down at pos on the next frame, up on the frame after.
        public static void QueueMouseClick(int button, Vector2 pos)
        {
            Slot(0).Add(new Event { key = KeyCode.Mouse0 + button, down = true, hasPosition = true, position = pos });
            Slot(1).Add(new Event { key = KeyCode.Mouse0 + button, down = false, hasPosition = true, position = pos });
        }

        // Host API: a one-finger drag over four frames (Began at from, Moved halfway, Moved to to,
        // Ended at to), mirrored as mouse button 0 held while mousePosition follows the finger.
        public static void QueueSwipe(Vector2 from, Vector2 to)
        {
            Vector2 half = from + (to - from) * 0.5f;
            Slot(0).Add(new Event { key = KeyCode.Mouse0, down = true, hasPosition = true, position = from, hasTouch = true, phase = TouchPhase.Began });
            Slot(1).Add(new Event { key = KeyCode.None, hasPosition = true, position = half, hasTouch = true, phase = TouchPhase.Moved });
            Slot(2).Add(new Event { key = KeyCode.None, hasPosition = true, position = to, hasTouch = true, phase = TouchPhase.Moved });
            Slot(3).Add(new Event { key = KeyCode.Mouse0, down = false, hasPosition = true, position = to, hasTouch = true, phase = TouchPhase.Ended });
        }

        static List<Event> Slot(int index)
        {
            while (pending.Count <= index)
                pending.Add(new List<Event>());
            return pending[index];
        }

        // Called by the core at the start of every frame.
        internal static void BeginFrame()
        {
            pressed.Clear();
            released.Clear();
            s_Touches = new Touch[0];
            if (pending.Count == 0)
                return;
            List<Event> events = pending[0];
            pending.RemoveAt(0);
            foreach (Event e in events)
            {
                if (e.hasPosition)
                    mousePosition = new Vector3(e.position.x, e.position.y, 0f);
                if (e.key != KeyCode.None)
                {
                    if (e.down && held.Add(e.key))
                        pressed.Add(e.key);
                    else if (!e.down && held.Remove(e.key))
                        released.Add(e.key);
                }
                if (e.hasTouch)
                    s_Touches = new[] { new Touch { position = e.position, phase = e.phase } };
            }
        }

        // Called by the core's Engine.Reset: forgets all queued and held input.
        internal static void Reset()
        {
            pending.Clear();
            held.Clear();
            pressed.Clear();
            released.Clear();
            s_Touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
