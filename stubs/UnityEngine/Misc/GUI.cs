// Stand-in for UnityEngine (Unity engine): immediate-mode GUI (OnGUI code only); nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
    public class GUIContent
    {
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public string text { get; set; } = "";
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle box { get; set; } = new GUIStyle();
    }

    public static class GUI
    {
        private static GUISkin s_Skin;

        public static GUISkin skin
        {
            get => s_Skin ?? (s_Skin = new GUISkin());
            set => s_Skin = value;
        }

        /// <summary>
        /// Never reports a click, unlike Unity, where Button returns true on the frame it is
        /// clicked; nothing is drawn.
        /// </summary>
        public static bool Button(Rect position, GUIContent content) => false;
        public static bool Button(Rect position, string text) => false;
        public static void Box(Rect position, string text) { }
    }
}
