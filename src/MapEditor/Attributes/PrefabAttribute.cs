namespace MapEditor.Attributes
{
    public class PrefabAttribute
    {
        public PrefabAttribute()
        {
        }

        /// <summary>
        /// The prefab entry the object uses: group in debugValues[0], index in values[0].
        /// </summary>
        public static PrefabInfo GetPrefabInfo(CSerialize csObj, TemplateData data)
        {
            return PrefabManager.Instance.GetPrefabInfo((string)data.debugValues[0], int.Parse(data.values[0].ToString()));
        }
    }
}
