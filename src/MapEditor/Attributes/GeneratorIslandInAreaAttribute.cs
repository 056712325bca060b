/*
 * Declares GeneratorIslandInAreaAttribute with only an empty constructor and no fields.
 */
namespace MapEditor.Attributes
{
    using UnityEngine;

    public class GeneratorIslandInAreaAttribute
    {
        public GeneratorIslandInAreaAttribute()
        {
        }
    }
}
