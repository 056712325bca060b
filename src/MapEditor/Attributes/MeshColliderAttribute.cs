/*
 * Declares MeshColliderAttribute with no fields and only an empty constructor.
 */
namespace MapEditor.Attributes
{
    public class MeshColliderAttribute
    {
        public MeshColliderAttribute()
        {
        }
    }
}
