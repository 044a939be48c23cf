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
        public static Color contentColor { get; set; } = Color.white;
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
            contentColor = Color.white;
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

        public static void Label(Rect position, string text) { Label(position, new GUIContent(text), skin.label); }
        public static void Label(Rect position, Texture image) { Label(position, new GUIContent(image), skin.label); }
        public static void Label(Rect position, GUIContent content) { Label(position, content, skin.label); }
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, new GUIContent(text), style); }
        public static void Label(Rect position, Texture image, GUIStyle style) { Label(position, new GUIContent(image), style); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { Record("Label", position, content, style); }

        public static void Box(Rect position, string text) { Box(position, new GUIContent(text), skin.box); }
        public static void Box(Rect position, Texture image) { Box(position, new GUIContent(image), skin.box); }
        public static void Box(Rect position, GUIContent content) { Box(position, content, skin.box); }
        public static void Box(Rect position, string text, GUIStyle style) { Box(position, new GUIContent(text), style); }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { Record("Box", position, content, style); }

        public static void DrawTexture(Rect position, Texture image)
        {
            Record("Texture", position, new GUIContent(image), null);
        }

        public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text), skin.button); }
        public static bool Button(Rect position, Texture image) { return Button(position, new GUIContent(image), skin.button); }
        public static bool Button(Rect position, GUIContent content) { return Button(position, content, skin.button); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text), style); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, new GUIContent(image), style); }

        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            Rect screenRect = Record("Button", position, content, style);
            return enabled && TakeTap(screenRect);
        }

        public static void BeginGroup(Rect position)
        {
            Push(position, position.position);
        }

        public static void EndGroup()
        {
            Pop();
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(viewRect.width - position.width, 0));
            scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Mathf.Max(viewRect.height - position.height, 0));
            Push(position, position.position - scrollPosition - viewRect.position);
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            Pop();
        }

        static void Push(Rect position, Vector2 offset)
        {
            s_Offsets.Push(s_Offset);
            s_Clips.Push(s_Clip);
            Rect area = new Rect(position.position + s_Offset, position.size);
            s_Clip = Rect.MinMaxRect(Mathf.Max(s_Clip.xMin, area.xMin), Mathf.Max(s_Clip.yMin, area.yMin),
                Mathf.Min(s_Clip.xMax, area.xMax), Mathf.Min(s_Clip.yMax, area.yMax));
            s_Offset += offset;
        }

        static void Pop()
        {
            if (s_Offsets.Count == 0)
                return;
            s_Offset = s_Offsets.Pop();
            s_Clip = s_Clips.Pop();
        }

        static Rect Record(string kind, Rect position, GUIContent content, GUIStyle style)
        {
            Rect screenRect = new Rect(position.position + s_Offset, position.size);
            Texture image = content != null ? content.image : null;
            if (image == null && style != null)
                image = style.normal.background;
            s_Records.Add(new GUIRecord
            {
                kind = kind,
                text = content != null ? content.text : null,
                image = image != null ? image.name : null,
                screenRect = screenRect
            });
            return screenRect;
        }

        static bool TakeTap(Rect screenRect)
        {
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
