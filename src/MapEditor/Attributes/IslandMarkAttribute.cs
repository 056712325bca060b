/*
 * Resolves which prefab a map object was built from and looks up the island marks registered under
 * that prefab's name. OnManualChanged reads the object's "Prefab" attribute: debugValues[0] names
 * a prefab name list and values[0] is an index into that list. It then asks IslandMarkMgr for the
 * marks keyed by the resulting name. The constants are positions in a TemplateData values array
 * for mine and treasure-point data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
    public class IslandMarkAttribute
    {
        /// <summary>
        /// 矿点类型,TemplateData.values的第1个元素
        /// </summary>
        public const int k_mineSubType = 1;

        /// <summary>
        /// 矿点级别,TemplateData.values的第2个元素
        /// </summary>
        public const int k_mineLevel = 2;

        /// <summary>
        /// 藏宝点类型
        /// </summary>
        public const int k_templeSubType = 3;

        /// <summary>
        /// 藏宝点等级
        /// </summary>
        public const int k_templeLevel = 4;


        public static void OnManualChanged(CSerialize csObj, TemplateData data)
        {
            TemplateData tempData = csObj.GetAttributeByType("Prefab");
            string nameList = (string)tempData.debugValues[0];
            int index = (int)tempData.values[0];
            string objName = PrefabManager.Instance.GetNameList(nameList)[index];
            Dictionary<string, SMarkObject> marks = IslandMarkMgr.Instance.GetMarks(objName);
            // A null result and an empty dictionary both end the handler before the object's
            // children are visited.
            if (marks == null || marks.Count==0) return;

            GameObject prefab = null;
            foreach (Transform tran in csObj.gameObject.transform)
            {
                prefab = tran.gameObject;
            }
        }

        public static TemplateData OnCustomInspectorGUI(string attributeName, CSerialize csObj,TemplateData data)
        {
            return data;
        }
    }
}
