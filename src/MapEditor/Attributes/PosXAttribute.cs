namespace MapEditor.Attributes
{
    public class PosXAttribute
    {
        public PosXAttribute()
        {
        }
    }
}
