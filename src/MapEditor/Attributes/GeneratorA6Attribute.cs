/*
 * Declares GeneratorA6Attribute with no fields and only an empty constructor.
 */
namespace MapEditor.Attributes
{
    using UnityEngine;

    public class GeneratorA6Attribute
    {
        public GeneratorA6Attribute()
        {
        }
    }
}
