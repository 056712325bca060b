/*
 * Builds a lazily created singleton index of tower mark prefabs. Init gathers the prefab names of
 * the 3x3, 4x4 and centre tower groups and gives each an ordinal. It then scans the
 * WorldMapTowerMarks folder for files named Mark_<prefab>_<three digits>.prefab and stores each
 * match under its prefab name and digit string. Lookups go from a prefab name, or from an object's
 * Prefab and TowerMark attributes, to the stored mark.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Text.RegularExpressions;

namespace MapEditor
{
    /// <summary>
    /// One loaded mark prefab, with the attribute and slot arrays read from its TowerMarker
    /// component.
    /// </summary>
    public class SMarkObject2
    {
        public int id;
        public GameObject prefab;
        public TowerAtt[] att;
        public TowerSlot[] slot;

        public SMarkObject2( int id, GameObject prefab, TowerAtt[] att, TowerSlot[] slot )
        {
            this.id = id;
            this.prefab = prefab;
            this.att = att;
            this.slot = slot;
        }
    }

    public class TowerMarkMgr
    {
        /// <summary>
        /// Id multiplier: every three-digit mark number is below it, so ids of different prefabs
        /// never overlap.
        /// </summary>
        public const int k_markTypeCount = 1000;
        private const int k_precision = 10000;

        private static TowerMarkMgr m_instance;
        /// <summary>
        /// The outer key is the prefab name; the inner key is the three-digit mark number kept as
        /// text, such as "015".
        /// </summary>
        public Dictionary<string, Dictionary<string, SMarkObject2>> towerMarks;
        private Dictionary<string, int> prefabNameHashCode;

        public static TowerMarkMgr Instance
        {
            get
            {
                if( m_instance == null )
                {
                    m_instance = new TowerMarkMgr();
                    m_instance.Init();
                }

                return m_instance;
            }
        }

        public void Init()
        {
            towerMarks = new Dictionary<string, Dictionary<string, SMarkObject2>>(  );
            prefabNameHashCode = new Dictionary<string, int>(  );

            List<string> prefabNameList = new List<string>();
            
            // 3x3
            string[] tower3x3Group = PrefabManager.Instance.GetNameList( MapGlobalConfig.k_tower3x3PrefabGroupName );
            prefabNameList.AddRange( tower3x3Group );

            // 4x4
            string[] tower4x4Group = PrefabManager.Instance.GetNameList( MapGlobalConfig.k_tower4x4PrefabGroupName );
            prefabNameList.AddRange( tower4x4Group );

            // Center
            string[] towerCenterGroup = PrefabManager.Instance.GetNameList( MapGlobalConfig.k_towerCenterPrefabGroupName );
            prefabNameList.AddRange( towerCenterGroup );

            string markDirPath = MapUtils.pathJoin( Application.dataPath, "BundleRes", "WorldMap", "WorldMapTowerMarks" );
            DirectoryInfo dirInfo = new DirectoryInfo( markDirPath );
            FileInfo[] fileInfoList = dirInfo.GetFiles();

            int prefabNameHashCodePrefix = 0;
            foreach( string prefabName in prefabNameList )
            {
                towerMarks.Add( prefabName, new Dictionary<string, SMarkObject2>(  ) );
                // Ordinals follow group order; a prefab name that appears twice across groups
                // makes Add throw.
                prefabNameHashCode.Add( prefabName, prefabNameHashCodePrefix ++ );
            }
            foreach( FileInfo fileInfo in fileInfoList )
            {
                // The greedy first group runs to the last underscore before the digits, so
                // Mark_A_B_015.prefab gives prefab A_B and mark 015.
                Regex regex = new Regex( @"^Mark_(.*)_(\d\d\d)\.prefab$" );
                string fileName = fileInfo.Name;

                if( regex.IsMatch( fileName ) )
                {
                    Match match = regex.Match( fileName );
                    if( match.Groups[1].Value.Length > 0 && match.Groups[2].Value.Length > 0 )
                    {
                        string prefabName = match.Groups[1].Value;
                        string markTableIndexText = match.Groups[2].Value;

                        // Files whose prefab name is in none of the groups are skipped.
                        if( towerMarks.ContainsKey( prefabName ) )
                        {
                            // With ordinal 2 and mark 015, the id is 2 * 1000 + 15 = 2015.
                            int id = prefabNameHashCode[prefabName] * k_markTypeCount + (int.Parse(markTableIndexText));
                            // The loaded prefab must carry a TowerMarker component, from which the
                            // att and slot arrays are read.
                            GameObject sourcePrefab = Resources.LoadAssetAtPath<GameObject>( "Assets/BundleRes/WorldMap/WorldMapTowerMarks/" + fileName );
                            TowerMarker marker = sourcePrefab.GetComponent<TowerMarker>();
                            SMarkObject2 mo = new SMarkObject2(id, sourcePrefab, marker.GetAtt(), marker.GetSlot());
                            towerMarks[prefabName].Add( markTableIndexText, mo );
                        }
                    }
                }
            }
        }

        public Dictionary<string, SMarkObject2> GetMarks( string prefabName )
        {
            if( towerMarks.ContainsKey( prefabName ) )
                return towerMarks[prefabName];

            return null;
        }

        /// <summary>
        /// The first debug value of the Prefab attribute names a prefab group, and its first value
        /// indexes that group's name list. The first value of the TowerMark attribute is the mark
        /// key. The resolved prefab name must be a key of towerMarks; null is returned only when
        /// the mark key is absent.
        /// </summary>
        public SMarkObject2 GetMarkInfoByObject( CSerialize ser )
        {
            TemplateData prefabData = ser.GetAttributeByType( "Prefab" );
            string tableIndex = (string)prefabData.debugValues[0];
            int index = (int)prefabData.values[0];
            string prefabName = PrefabManager.Instance.GetNameList( tableIndex )[index];

            TemplateData markData = ser.GetAttributeByType( "TowerMark" );
            string markName = (string) markData.values[0];

            if( towerMarks[prefabName].ContainsKey( markName ) )
                return towerMarks[prefabName][markName];

            return null;
        }
    }
}
