/*
 * Unity destroy hook of a template object: it stores its data with ObjectManager, then notifies
 * the PrefabInsID attribute if present.
 */
using MapEditor.Attributes;

using System.Xml.Serialization;
using MapEditor;

namespace MapEditor
{
    public class TemplateObject : ObjectInfoBase
    {
        void OnDestroy()
        {
            ObjectManager.Instance.OnDestroyObject(info);
            TemplateData td = info.GetAttributeByType("PrefabInsID");
            if (td.typeName != null)
            {
                PrefabInsIDAttribute.OnObjectDestroy(info, td);
            }
        }
    }
}
