/*
 * Declares GeneratorT1Attribute with no fields and only an empty constructor.
 */
namespace MapEditor.Attributes
{
    using UnityEngine;

    public class GeneratorT1Attribute
    {
        public GeneratorT1Attribute()
        {
        }
    }
}
