// Stand-in for Unity's immediate-mode GUI: nothing is drawn and no click arrives, so buttons report not pressed.
namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyle()
        {
        }

        public int fontSize { get; set; }
    }

    public class GUI
    {
        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }
}
