// Stand-in for the engine's immediate-mode GUI (UnityEngine): what OnGUI draws is recorded for the
// host's `show`.
namespace UnityEngine
{
    public class GUIStyle
    {
        public Font font;
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;

        public static void Label(Rect position, string text) => Engine.gui.Add("label " + text);

        /// <summary>Draws the button; no click reaches it here, so it answers false.</summary>
        public static bool Button(Rect position, string text)
        {
            Engine.gui.Add("button " + text);
            return false;
        }

        public static void DrawTexture(Rect position, Texture image) => Engine.gui.Add("texture " + image.name);
    }
}
