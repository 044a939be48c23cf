// Stand-in for Unity's immediate-mode GUI (GUI): nothing is drawn; each OnGUI pass records what it draws (GUI.LastFrame) and host taps (GUI.QueueTap) press the first button under them.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct GUIRecord
    {
        public string kind;
        public string text;
        public string image;
        public Rect screenRect;
    }

    public static class GUI
    {
        static readonly Rect NoClip = new Rect(-1e9f, -1e9f, 2e9f, 2e9f);

        static GUISkin s_Skin;
        static GUISkin s_DefaultSkin;
        static List<GUIRecord> s_Records = new List<GUIRecord>();
        static List<GUIRecord> s_LastFrame = new List<GUIRecord>();
        static readonly List<Vector2> s_QueuedTaps = new List<Vector2>();
        static readonly List<Vector2> s_Taps = new List<Vector2>();
        static readonly Stack<Vector2> s_Offsets = new Stack<Vector2>();
        static readonly Stack<Rect> s_Clips = new Stack<Rect>();
        static Vector2 s_Offset;
        static Rect s_Clip = NoClip;

        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;

        public static IReadOnlyList<GUIRecord> LastFrame { get { return s_LastFrame; } }

        public static void QueueTap(Vector2 guiPos)
        {
            s_QueuedTaps.Add(guiPos);
        }

        internal static void BeginFrame()
        {
            s_Records = new List<GUIRecord>();
            s_Taps.Clear();
            s_Taps.AddRange(s_QueuedTaps);
            s_QueuedTaps.Clear();
            s_Offsets.Clear();
            s_Clips.Clear();
            s_Offset = Vector2.zero;
            s_Clip = NoClip;
            s_Skin = null;
            color = Color.white;
            backgroundColor = Color.white;
            enabled = true;
        }

        internal static void EndFrame()
        {
            s_LastFrame = s_Records;
            s_Taps.Clear();
        }

        public static GUISkin skin
        {
            get
            {
                if (s_Skin != null)
                    return s_Skin;
                if (s_DefaultSkin == null)
                    s_DefaultSkin = new GUISkin();
                return s_DefaultSkin;
            }
            set { s_Skin = value; }
        }

        public static void Label(Rect position, string text) { Label(position, text, skin.label); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null, style); }

        public static void Box(Rect position, string text) { Record("Box", position, text, null, skin.box); }

        public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
        public static bool Button(Rect position, Texture image) { return TakeTap(Record("Button", position, "", image, skin.button)); }
        public static bool Button(Rect position, string text, GUIStyle style) { return TakeTap(Record("Button", position, text, null, style)); }

        public static void BeginGroup(Rect position)
        {
            s_Offsets.Push(s_Offset);
            s_Clips.Push(s_Clip);
            Rect area = new Rect(position.position + s_Offset, position.size);
            s_Clip = Rect.MinMaxRect(Mathf.Max(s_Clip.xMin, area.xMin), Mathf.Max(s_Clip.yMin, area.yMin),
                Mathf.Min(s_Clip.xMax, area.xMax), Mathf.Min(s_Clip.yMax, area.yMax));
            s_Offset = area.position;
        }

        public static void EndGroup()
        {
            if (s_Offsets.Count == 0)
                return;
            s_Offset = s_Offsets.Pop();
            s_Clip = s_Clips.Pop();
        }

        static Rect Record(string kind, Rect position, string text, Texture image, GUIStyle style)
        {
            Rect screenRect = new Rect(position.position + s_Offset, position.size);
            if (image == null && style != null)
                image = style.normal.background;
            s_Records.Add(new GUIRecord
            {
                kind = kind,
                text = text,
                image = image != null ? image.name : null,
                screenRect = screenRect
            });
            return screenRect;
        }

        // Pressed while enabled by a queued tap inside the button and the group's clip; the tap is used up.
        static bool TakeTap(Rect screenRect)
        {
            if (!enabled)
                return false;
            for (int i = 0; i < s_Taps.Count; i++)
            {
                if (screenRect.Contains(s_Taps[i]) && s_Clip.Contains(s_Taps[i]))
                {
                    s_Taps.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }
    }
}
