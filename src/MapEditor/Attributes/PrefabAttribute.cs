namespace MapEditor.Attributes
{
    public class PrefabAttribute
    {
        public PrefabAttribute()
        {
        }
    }
}
