/*
 * Declares UIUtils with HintSaveFileSuccess, whose body is empty.
 */
namespace MapEditor
{
    public class UIUtils
    {
        public UIUtils()
        {
        }

        public static void HintSaveFileSuccess(string file)
        {
        }
    }
}
