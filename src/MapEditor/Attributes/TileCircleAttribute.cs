/*
 * Declares TileCircleAttribute with no fields and only an empty constructor.
 */
namespace MapEditor.Attributes
{
    using UnityEngine;

    public class TileCircleAttribute
    {
        public TileCircleAttribute()
        {
        }
    }
}
