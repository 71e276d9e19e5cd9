// A plain stand-in for Unity's engine: the immediate-mode GUI, with only what src/ calls. There is
// no renderer: each call records what it draws in the frame's list, and a button returns true in
// the frame after the host clicks the button whose text's first line is the clicked text.
namespace UnityEngine
{
    public class GUISkin : Object
    {
    }

    public class GUIStyle
    {
        public static implicit operator GUIStyle(string styleName) => new GUIStyle();
    }

    public class GUILayoutOption
    {
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public static class GUI
    {
        public static GUISkin skin;

        public static void Label(Rect position, string text, GUIStyle style = null) => Engine.Draw("Label", text);
        public static void Box(Rect position, string text) => Engine.Draw("Box", text);
        public static bool Button(Rect position, string text) => Engine.Button(text);
        public static void DrawTexture(Rect position, Texture2D image) => Engine.Draw("Texture", image.name);
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition) => scrollPosition;

        public static void EndScrollView()
        {
        }

        public static bool Button(string text, params GUILayoutOption[] options) => Engine.Button(text);
        public static void Label(string text, params GUILayoutOption[] options) => Engine.Draw("Label", text);
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
        public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption();
    }
}
