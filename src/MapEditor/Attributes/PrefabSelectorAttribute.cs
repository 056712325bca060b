/*
 * Declares PrefabSelectorAttribute with no fields and only an empty constructor.
 */
namespace MapEditor.Attributes
{
    public class PrefabSelectorAttribute
    {
        public PrefabSelectorAttribute()
        {
        }
    }
}
