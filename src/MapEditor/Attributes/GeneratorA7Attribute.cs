/*
 * Declares GeneratorA7Attribute with no fields and only an empty constructor.
 */
namespace MapEditor.Attributes
{
    using UnityEngine;

    public class GeneratorA7Attribute
    {
        public GeneratorA7Attribute()
        {
        }
    }
}
