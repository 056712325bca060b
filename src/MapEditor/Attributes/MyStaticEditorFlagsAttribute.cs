/*
 * Declares MyStaticEditorFlagsAttribute with no fields and only an empty constructor.
 */
namespace MapEditor.Attributes
{
    public class MyStaticEditorFlagsAttribute
    {
        public MyStaticEditorFlagsAttribute()
        {
        }
    }
}
