/*
 * Declares ObjNameAttribute with no fields and only an empty constructor.
 */
namespace MapEditor.Attributes
{
    public class ObjNameAttribute
    {
        public ObjNameAttribute()
        {
        }
    }
}
