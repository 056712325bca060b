/*
 * Declares MeshTileRect2DAttribute with no fields and only an empty constructor.
 */
namespace MapEditor.Attributes
{
    using UnityEngine;

    public class MeshTileRect2DAttribute
    {
        public MeshTileRect2DAttribute()
        {
        }
    }
}
