/*
 * Declares GeneratorA4Attribute with no fields and only an empty constructor.
 */
namespace MapEditor.Attributes
{
    using UnityEngine;

    public class GeneratorA4Attribute
    {
        public GeneratorA4Attribute()
        {
        }
    }
}
