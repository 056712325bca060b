/*
 * On first access to Instance, builds a lookup from each prefab name in the MinimapIcon list to a
 * config. Each config holds the prefab's name, the shared material name of its FBX child, and that
 * child's local position and scale. The table is filled once in Init, and GetIconConfigs hands out
 * that same dictionary afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using MapEditor;
using System.Xml.Serialization;

namespace MapEditor
{
    public class MiniMapManager
    {
        private const bool k_isDebug = false;
        private static MiniMapManager m_intance;
        private Dictionary<string, SMiniMapIconConfig> miniMapIconConfig;

        public MiniMapManager(){
        }

        public static MiniMapManager Instance
        {
            get
            {
                if (m_intance == null)
                {
                    m_intance = new MiniMapManager();
                    m_intance.Init();
                }
                return m_intance;
            }
        }
#region data
        private string k_minimapIcons = "MinimapIcon";
#endregion
        private void Init()
        {
            miniMapIconConfig = new Dictionary<string, SMiniMapIconConfig>();

            string[] names = PrefabManager.Instance.GetNameList(k_minimapIcons);
            // A repeated name makes Dictionary.Add throw, and GetMiniMapConfig asserts that every
            // prefab has an FBX child.
            foreach ( string name in names) 
                miniMapIconConfig.Add(name, GetMiniMapConfig((GameObject)PrefabManager.Instance.GetPefab(k_minimapIcons, name)));

        }
        private SMiniMapIconConfig GetMiniMapConfig(GameObject prefab){
            Transform curTran = prefab.transform.FindChild("FBX");
            MapUtils.Assert(curTran != null);
            return new SMiniMapIconConfig(){
                name = prefab.name,
                matName = curTran.renderer.sharedMaterial.name,
                pos = curTran.localPosition,
                scale = curTran.localScale
            };

        }
        public Dictionary<string, SMiniMapIconConfig> GetIconConfigs(){
            return miniMapIconConfig;
        }
    }
}
