/*
 * Declares TileScaleAttribute with no fields and only an empty constructor.
 */
namespace MapEditor.Attributes
{
    public class TileScaleAttribute
    {
        public TileScaleAttribute()
        {
        }
    }
}
