/*
 * Declares IslandTowerTypeAttribute with no fields and only an empty constructor.
 */
namespace MapEditor.Attributes
{
    public class IslandTowerTypeAttribute
    {
        public IslandTowerTypeAttribute()
        {
        }
    }
}
