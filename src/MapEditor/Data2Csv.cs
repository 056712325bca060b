/*
 * Exports the currently loaded map as tab-separated files, one directory per map name under the
 * editor's Export folder, then runs a script in that folder. Export first calls Begin, which
 * gathers every island, annulus area and tower object into private lists and dictionaries and
 * derives collision types from the collision entries they produce. Each output file is then
 * written through one shared StreamWriter opened by BeginWriter and closed by EndWriter, so only
 * one file is open at a time. All row helpers funnel through WriteValue, which puts a tab after
 * every value, including the last one in a row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using MapEditor.Attributes;

namespace MapEditor
{
 

public class Data2Csv
{
    /// <summary>
    /// Declared constant; no shown code reads it.
    /// </summary>
    const bool k_debug = false;
    /// <summary>
    /// The one writer that every Write helper targets; BeginWriter replaces it and EndWriter closes
    /// it, so a Write call made outside that pair goes to a closed or stale file.
    /// </summary>
    StreamWriter streamWriter; 
    String m_dirPath;
    /// <summary>
    /// Tab separator appended after every value, so each row ends with a trailing tab before the
    /// newline.
    /// </summary>
    char m_separator = '\t';
    String m_configFileName;
    ExportConfig m_exportConfig;
    /// <summary>
    /// Island instances gathered in _GenIsLandData, then sorted by id at the end of _GenMapData.
    /// </summary>
    List<IsLandData> m_exportIslandDataList;
    /// <summary>
    /// Island templates keyed by mark id, filled by _GenIsLandType; both the islandcon and
    /// web_island_models files iterate this dictionary.
    /// </summary>
    Dictionary<int,IsLandType> m_exportIslandTypeList;
    /// <summary>
    /// Tower entries keyed by tower id; the values are structs, so every change is read, modified
    /// and written back.
    /// </summary>
    Dictionary<int, SovereigntyTower> m_sovereigntyTwers;
    /// <summary>
    /// Every object footprint placed on the map; the Gen methods append to it and _GenCollisionData
    /// later fills in each entry's type.
    /// </summary>
    List<CollisionPos> m_collisionPos;
    /// <summary>
    /// One entry per distinct collision name, built in _GenCollisionData from the names collected
    /// in m_collisionPos.
    /// </summary>
    List<CollisionCon> m_collisionCon;
    
    /// <summary>
    /// Largest number of enabled slots on any island template; it sets how many slot column groups
    /// the islandcon header gets.
    /// </summary>
    int      m_maxSlotCnt;
    // 环形区域导出
    List<AnnulusAreaData> m_exportAnnulusDataList;
    /// <summary>
    /// Running row number used by WriteIndex; each writer that numbers its rows resets it to 1
    /// first.
    /// </summary>
    int m_index;
  

    public Data2Csv()
    {
        
    }
    /// <summary>
    /// Root export folder: Application.dataPath/MapEditor/MapData/Export, the same root that holds
    /// the Config file and the script run by Csv2Xls.
    /// </summary>
    public string exportPath
    {
        get
        {
            return MapUtils.pathJoin(new string[]{
                Application.dataPath,
                "MapEditor",
                "MapData",
                "Export"
                });
        }
    }
    void Csv2Xls()
    {
        // Runs the script at Export/csv2xls.py through MapUtils.RunCmd with no arguments, after
        // all the files have been closed.
        string toolPath = MapUtils.pathJoin(new String[]{exportPath,"csv2xls.py"});
        MapUtils.RunCmd(toolPath,String.Empty);
    }
    void CopyFiles()
    {
    }
    /// <summary>
    /// Does nothing unless the map reports isInit. Begin must run first because every writer reads
    /// the collections it fills and m_dirPath, which it sets. Each file is closed before the next
    /// one opens, because they all share streamWriter.
    /// </summary>
    public void Export()
    {
        if(!CMap.Instance.isInit)
        {
            return;
        }
        Begin();

        BeginWriter("islandcon.csv");
        WriteIslandCon();
        EndWriter();

        BeginWriter("web_island_models.csv");
        WriteIslands();
        EndWriter();
        
        BeginWriter("islandpos.csv");
        WriteIslandPos();
        EndWriter();

        BeginWriter("map_area.csv");
        WriteMapArea();
        EndWriter();

        BeginWriter("map_tiles.csv");
        WriteMapTiles();
        EndWriter();

        BeginWriter("area_tiles.csv");
        WriteAreaTiles();
        EndWriter();

        BeginWriter("sTowerPos.csv");
        WriteSovereigntyTowers();
        EndWriter();

        BeginWriter("npcAIPath.csv");
        WriteIslandPath();
        EndWriter();

        BeginWriter("collisionCon.csv");
        WriteCollisionCon();
        EndWriter();
  
        BeginWriter("collisionPos.csv");
        WriteCollisionPos();
        EndWriter();

        Csv2Xls();
        End();
    }
    /// <summary>
    /// Prepares one export run. It refreshes area data, opens the flag manager that the tile
    /// writers query, loads the client config, and replaces every collection so that nothing is
    /// carried over from an earlier run. It then generates map data before collision data, because
    /// _GenCollisionData reads the CollisionPos entries that the map-data pass appends. Finally it
    /// deletes and recreates the per-map output directory, removing every file from the previous
    /// export of this map.
    /// </summary>
    void Begin()
    {
        // 刷新下整块区域数据
        AreaManager.Instance.RefreshData();
        MapFlagManager.Open();
        
        m_configFileName = MapUtils.pathJoin(new String[]
                                    {
                                        exportPath,
                                        "Config",
                                        "MapDataClient.xml"
                                    });
        m_exportConfig = new ExportConfig(m_configFileName);
        m_exportIslandDataList = new List<IsLandData>();
        m_exportIslandTypeList = new Dictionary<int, IsLandType>();
        m_sovereigntyTwers = new Dictionary<int, SovereigntyTower>();
        m_collisionCon = new List<CollisionCon>();
        m_collisionPos = new List<CollisionPos>();
        m_maxSlotCnt = 0;
        m_exportAnnulusDataList = new List<AnnulusAreaData>();

        // Collects serialize info for all objects before the object attributes and prefab info are
        // read by the Gen methods below.
        CMap.Instance.CollectSerializeInfoAll();

        _GenMapData();
        _GenCollisionData();

        String mapName = CMap.Instance.name;
        m_dirPath =  MapUtils.pathJoin(new String[]{exportPath,mapName});
        if(Directory.Exists(m_dirPath))
        {
            // Recursive delete, so files left in this map's folder by an earlier export do not
            // survive.
            Directory.Delete(m_dirPath,true);
        }
        Directory.CreateDirectory(m_dirPath);
    }
    void End()
    {
        CopyFiles();
    }
    /// <summary>
    /// Opens fileName inside the current map's output directory; StreamWriter overwrites an
    /// existing file of that name.
    /// </summary>
    void BeginWriter(string fileName)
    {
        var path = MapUtils.pathJoin(new string[]{m_dirPath,fileName});
        streamWriter = new StreamWriter(path);
    }
    void EndWriter()
    {
        streamWriter.Close();
    }
    /// <summary>
    /// One enabled slot of an island template. marchPosX and marchPosY are later written packed as
    /// marchPosX*10000 + marchPosY.
    /// </summary>
    struct IsLandSlot
    {
        public int id;
        public int pos; // 区域内的局部坐标
        public int type;
        public int marchPosX;
        public int marchPosY;
        public IsLandSlot(int i,int p,int t,int marchX,int marchY)
        {
            id = i;
            pos = p;
            type = t;
            marchPosX = marchX;
            marchPosY = marchY;
        }
    }
    /// <summary>
    /// Island template: the bounding rect taken from mark rect "001", its enabled slots and its
    /// physics-layer points. Because this is a struct, the lazy getters store a new list only in
    /// the copy they run on. _GenIsLandType works on a local variable, so lists filled there are
    /// kept when the value is copied into the dictionary.
    /// </summary>
    struct IsLandType
    {
        public int id;
        public int x;
        public int y;
        public int w;
        public int h; 
        List<IsLandSlot> _slots;
        List<int[]> _points;
        public List<IsLandSlot> Slots
        {
            get { 
                if(_slots == null)
                    _slots = new List<IsLandSlot>();
                return _slots;
            }
        }
        
        public List<int[]> Points
        {
            get { 
                if(_points == null)
                    _points = new List<int[]>();
                return _points;
            }
        }
    }
    /// <summary>
    /// Builds one IsLandType for each island mark across every mark group. Marks without a "001"
    /// rect are skipped entirely, so no template exists for their id. Slot positions are made
    /// relative to the rect's corner, and the asserts require each local position to be
    /// non-negative with x+y even, the same parity rule the tile writers use. For example, a slot
    /// at (14,8) in a rect at (10,6) gives local (4,2), which has an even sum. A duplicate mark id
    /// makes Dictionary.Add throw.
    /// </summary>
    void _GenIsLandType()
    {
        foreach(KeyValuePair<string,Dictionary<string,SMarkObject>> islandIdWithmark in 
            IslandMarkMgr.Instance.islandMarks)
        {
            foreach(KeyValuePair<string,SMarkObject> IslandMark in islandIdWithmark.Value)
            {
                IsLandType iSLandData = new IsLandType();
                STileRect t ;
                SMarkObject markObject = IslandMark.Value;
                if(!markObject.rectInfo.TryGetValue("001", out t))
                    continue;
                var pList = markObject.layers[IslandLayerType.k_layerPhy];
                foreach(var v in pList)
                {
                    iSLandData.Points.Add(new int[]{v.x,v.y});
                }
                iSLandData.id = markObject.id;
                iSLandData.x = t.x;
                iSLandData.y = t.y;
                iSLandData.w = t.w;
                iSLandData.h = t.h;
                
                // Counts only slots that are not Disable; this count feeds m_maxSlotCnt.
                int markSlotCnt = 0; 
                foreach(GeneratorA3Attribute.SlotInfo slot in markObject.slotInfo)
                {
                    if(slot.type != IslandSlotType.Disable)
                    {
                        STilePos stPos = new STilePos(slot.pos.x - t.x,slot.pos.y - t.y);
                        MapUtils.Assert((slot.pos.x - t.x + slot.pos.y-t.y)%2 == 0 ,((int)slot.type).ToString()+" "+islandIdWithmark.Key);
                        MapUtils.Assert((slot.pos.x - t.x)  >= 0,((int)slot.type).ToString()+" "+islandIdWithmark.Key);
                        MapUtils.Assert((slot.pos.y - t.y)  >= 0 ,((int)slot.type).ToString()+" "+islandIdWithmark.Key);
                        IsLandSlot _slotInfo = new IsLandSlot(
                                slot.id,
                                stPos.ToInt(),
                                (int)slot.type,
                                slot.marchOffPos.x,
                                slot.marchOffPos.y);
                        iSLandData.Slots.Add(_slotInfo);
                        ++markSlotCnt;
                    }
                }
                m_maxSlotCnt = Math.Max(m_maxSlotCnt,markSlotCnt);
                m_exportIslandTypeList.Add(iSLandData.id,iSLandData);
            }
        }
    }
    /// <summary>
    /// Asserts that the island's corner tile lies strictly inside the map: both coordinates must be
    /// above 0, x+w must be below nRows and y+h below nCols. The world position is passed to
    /// AssertToPoint so the report can point at the island.
    /// </summary>
    void _CheckIslandPos(IsLandType iType,Vector2 tilePos)
    {
        Vector2 pos = TilePostion.TPostoWPos(tilePos);
        MapUtils.AssertToPoint(0.0f < tilePos.x 
                            && 0.0f < tilePos.y 
                            && tilePos.x + iType.w < CMap.Instance.nRows 
                            && tilePos.y + iType.h < CMap.Instance.nCols,
                             pos,
                             new object[]{pos});
    }
    struct IsLandData
    {
        public int id; // 岛屿全局的id，
        public int mapType;// 地图类型，其实就是地图id
        public int pos; // 右下角的坐标
        public int type; // 对应岛屿模板的 id
        public int buffID;
        public int mineLevel;
        public int towerPos;
    }
    /// <summary>
    /// Turns one placed island object into an IsLandData and a collision entry. Its IslandMark
    /// attribute values are read by index: 1 markParam, 2 mine level, 3 buff id and 4 buff level.
    /// Every one of these must parse as an int, or int.Parse throws.
    /// </summary>
    void _GenIsLandData(CGameObject obj)
    {
        TemplateData tPos = obj.GetAttributeByType("PosX");
        TemplateData tPosZ = obj.GetAttributeByType("PosZ");
        TemplateData tIMark = obj.GetAttributeByType("IslandMark");
        Vector2 spos = TilePostion.WPostoTPos(
                                new Vector2((float)tPos.values[0],
                                            (float)tPosZ.values[0]));
        
        int buffid = int.Parse(tIMark.values[3].ToString());
        int buffLv = int.Parse(tIMark.values[4].ToString());
        int markParam = int.Parse(tIMark.values[1].ToString());
        int mineLv = int.Parse(tIMark.values[2].ToString());
        // Packs the tile position as x*10000 + y, e.g. tile (120,45) gives 1200045; this uses the
        // object's own tile, before the template offset is added.
        int collisionTilePos = (int)(spos.x*10000.0f + spos.y);
        
        int prefabInsID = int.Parse(obj.GetResult("GetPrefabInsID").ToString());

        CollisionPos collisionPos = new CollisionPos();
        collisionPos.pos = collisionTilePos;
        PrefabInfo info = (PrefabInfo)obj.GetResult("GetPrefabInfo");
        collisionPos.name = info.name;
        collisionPos.compnent = "Island";
        // The collision entry is added before the mark lookup, so an island without a mark still
        // appears in the collision export but not in islandpos.
        m_collisionPos.Add(collisionPos);

        SMarkObject islandMarObject = IslandMarkMgr.Instance.GetMarkInfoByObject(obj);
        if(islandMarObject == null)
        {
            return;
        }
        int islandMarkID = islandMarObject.id;
        IsLandData iSLandData = default(IsLandData);
        iSLandData.id = prefabInsID;
        // This lookup needs _GenIsLandType to have produced a template for this mark id; if it did
        // not, for example because the mark had no "001" rect, it throws KeyNotFoundException.
        IsLandType islt = m_exportIslandTypeList[islandMarkID];
        // Shifts the position by the template rect's x and y before packing, e.g. tile (120,45)
        // with rect (3,2) gives (123,47), stored as 1230047.
        spos = new Vector2(spos.x + islt.x,spos.y+islt.y);
        iSLandData.pos = (int)(spos.x*10000.0f + spos.y);
        _CheckIslandPos(islt,spos);
        iSLandData.mapType = CMap.Instance.TypeID;
        iSLandData.type = islandMarkID;
        // A buff is exported only when both buff id and level are positive; otherwise 0 is
        // written.
        if( 0 < buffid && 0 < buffLv ) 
        {
            iSLandData.buffID = MapUtils.GetBuffID(buffid,buffLv);
        }else
        {
            iSLandData.buffID = 0;
        }
        iSLandData.mineLevel = mineLv;
        AreaManager.SAreaObject towerObj = AreaManager.Instance.GetBelongTowerByID(iSLandData.id);
        // Takes the tpos of the tower that AreaManager reports as owning this island's instance
        // id.
        iSLandData.towerPos = towerObj.tpos;
        m_exportIslandDataList.Add(iSLandData);
    }
    struct AnnulusAreaData
    {
        public int x;
        public int y;
        public int id; 
        public int level;
        public int startW;
        public int startH;
        public int endW;
        public int endH;
    }
    /// <summary>
    /// Reads the id and level attributes and the six values of the AnnulusTileRect45 attribute, in
    /// order x, y, startW, startH, endW, endH. Each value is parsed through its string form, so a
    /// value that is not an integer throws.
    /// </summary>
    void _GenAnnulusAreaData(CGameObject obj)
    {
        TemplateData attrID = obj.GetAttributeByName("id");
        TemplateData attrLv = obj.GetAttributeByName("level");
        TemplateData areaData = obj.GetAttributeByType("AnnulusTileRect45");
        AnnulusAreaData areaObj = new AnnulusAreaData();
        areaObj.id = int.Parse(attrID.values[0].ToString());
        areaObj.level = int.Parse(attrLv.values[0].ToString());
        areaObj.x = int.Parse(areaData.values[0].ToString());
        areaObj.y = int.Parse(areaData.values[1].ToString());
        areaObj.startW = int.Parse(areaData.values[2].ToString());
        areaObj.startH = int.Parse(areaData.values[3].ToString());
        areaObj.endW = int.Parse(areaData.values[4].ToString());
        areaObj.endH = int.Parse(areaData.values[5].ToString());
        m_exportAnnulusDataList.Add(areaObj);
    }
    /// <summary>
    /// Tower export record. battle_points, dir_points and way_points share the slot index as their
    /// key.
    /// </summary>
    struct SovereigntyTower
    {
        public STilePos pos ;
        public int showType;
        public int showIndex;
        public int id;
        public int level;
        public Dictionary<int,STilePos> battle_points;
        public Dictionary<int,IslandSlotDir> dir_points;
        public Dictionary<int, List<Vector3>> way_points;
    }
    /// <summary>
    /// Adds one battle point to the tower entry for TowerID, creating an entry that holds only
    /// battle points if none exists yet. The entry is a struct, so the modified copy must be
    /// written back into the dictionary. Repeating an index for the same tower makes Dictionary.Add
    /// throw.
    /// </summary>
    void _GenTowerBattlePointData(CGameObject  obj)
    {
        TemplateData attrTowerID =  obj.GetAttributeByName("TowerID");
        TemplateData attrIndexID =  obj.GetAttributeByName("index");
        TemplateData attrTilePos = obj.GetAttributeByName("tilePos");
        int tid  = (int)attrTowerID.values[0];
        int indexid  = (int)attrIndexID.values[0];
    
        STilePos  tileP = new STilePos( attrTilePos.values[0], attrTilePos.values[1]);
        
        CollisionPos collisionPos = new CollisionPos();
        collisionPos.pos = tileP.ToInt();
        PrefabInfo info = (PrefabInfo)obj.GetResult("GetPrefabInfo");
        collisionPos.name = info.name;
        collisionPos.compnent = "BattlePoint";
        m_collisionPos.Add(collisionPos);
               
        if(m_sovereigntyTwers.ContainsKey(tid))
        {
            SovereigntyTower tower = m_sovereigntyTwers[tid];
            if(tower.battle_points == null)
            {
                tower.battle_points = new Dictionary<int, STilePos>();
            }
            tower.battle_points.Add(indexid,tileP);
            m_sovereigntyTwers[tid] = tower;
        }else
        {
            SovereigntyTower tower = new SovereigntyTower ();
            tower.battle_points = new Dictionary<int, STilePos>();
            tower.battle_points.Add(indexid,tileP);
            m_sovereigntyTwers.Add(tid,tower);
        }
    }
    /// <summary>
    /// Builds the full entry for a tower object: id, level, tile position, show settings and, for
    /// each slot of its tower mark, a battle point, a direction and a two-point march path. If an
    /// entry with this id already exists, its fields and all three dictionaries are replaced, and
    /// the modified copy is written back. Each slot also adds a collision entry named
    /// "towerbattle", so every tower slot shares one collision type.
    /// </summary>
    void _GenTowerSovereigntyData(CGameObject obj)
    {
        TemplateData attrTowerID =  obj.GetAttributeByName("ID");
        TemplateData attrTilePos = obj.GetAttributeByName("tilePos");
        TemplateData attrTowerLevel = obj.GetAttributeByName("level"); 
        TemplateData attrTowerShowType = obj.GetAttributeByName("ShowType");
        TemplateData attrTowerShowIndex = obj.GetAttributeByName("ShowIndex");
        int towerID  = (int)attrTowerID.values[0];

        int towerLv = (int)attrTowerLevel.values[0];
        
        STilePos  spos = new STilePos( attrTilePos.values[0], attrTilePos.values[1]);
        
        int towerShowType = int.Parse(attrTowerShowType.values[0].ToString());
        int towerShowIndex = int.Parse(attrTowerShowIndex.values[0].ToString());
        CollisionPos collisionPos = new CollisionPos();
        collisionPos.pos = spos.ToInt(); 
        PrefabInfo info = (PrefabInfo)obj.GetResult("GetPrefabInfo");
        collisionPos.name = info.name;
        collisionPos.compnent = "Tower";
        m_collisionPos.Add(collisionPos);

        if(m_sovereigntyTwers.ContainsKey(towerID))
        {
            SovereigntyTower tower = m_sovereigntyTwers[towerID];
            tower.id = towerID;
            tower.level = towerLv;
            tower.pos = spos;
            tower.showType = towerShowType;
            tower.showIndex = towerShowIndex;
            tower.battle_points = new Dictionary<int, STilePos>(); 
            tower.dir_points = new Dictionary<int, IslandSlotDir>();
            tower.way_points = new Dictionary<int, List<Vector3>>();
            
            SMarkObject2 towerMarkObject = TowerMarkMgr.Instance.GetMarkInfoByObject(obj);
            
            for(int i = 0; i < towerMarkObject.slot.Length; i++)
            {
                Vector3 mtemp =  towerMarkObject.slot[i].pos;
                // Converts the slot's world offset (x and z) to a tile offset; the battle point
                // stored below is this offset plus the tower's tile position.
                STilePos p = TilePostion.OffWPostoTPos(new Vector2(mtemp.x,mtemp.z));
                
                CollisionPos collisionPos1 = new CollisionPos();
                collisionPos1.pos = p.ToInt() ;
                collisionPos1.name = "towerbattle";
                collisionPos1.compnent = "BattlePoint";
                m_collisionPos.Add(collisionPos1);

                tower.battle_points.Add(i,p+spos);
                tower.dir_points.Add(i,towerMarkObject.att[i].dir);
                tower.way_points.Add(i,new List<Vector3>());
                // The march path is stored as marchPoint0 followed by marchPoint.
                tower.way_points[i].Add(towerMarkObject.att[i].marchPoint0);
                tower.way_points[i].Add(towerMarkObject.att[i].marchPoint);
                
            }
            m_sovereigntyTwers[towerID] = tower;
        }else
        {
            SovereigntyTower tower = new SovereigntyTower();
            tower.id = towerID;
            tower.level = towerLv;
            tower.pos = spos;
            tower.showType = towerShowType;
            tower.showIndex = towerShowIndex;
            tower.battle_points = new Dictionary<int, STilePos>(); 
            tower.dir_points = new Dictionary<int, IslandSlotDir>();
            tower.way_points = new Dictionary<int, List<Vector3>>();
            
            SMarkObject2 towerMarkObject = TowerMarkMgr.Instance.GetMarkInfoByObject(obj);
            
            for(int i = 0; i < towerMarkObject.slot.Length; i++)
            {
                Vector3 mtemp =  towerMarkObject.slot[i].pos;
                STilePos p = TilePostion.OffWPostoTPos(new Vector2(mtemp.x,mtemp.z));
                CollisionPos collisionPos1 = new CollisionPos();
                collisionPos1.pos = p.ToInt();
                collisionPos1.name = "towerbattle";
                collisionPos1.compnent = "BattlePoint";
                m_collisionPos.Add(collisionPos1);
                tower.battle_points.Add(i,p+spos);
                tower.dir_points.Add(i,towerMarkObject.att[i].dir);
                tower.way_points.Add(i,new List<Vector3>());
                tower.way_points[i].Add(towerMarkObject.att[i].marchPoint0);
                tower.way_points[i].Add(towerMarkObject.att[i].marchPoint);
            }

            m_sovereigntyTwers.Add(towerID,tower);
        }

    }
    /// <summary>
    /// Builds the island templates first, because _GenIsLandData looks them up by mark id. It then
    /// routes each map object by its template name: islands and annulus areas are handled by the
    /// switch and skip the tower check, and any other template goes through MapUtils.IsTower.
    /// Sorting by id at the end fixes the row order of islandpos and map_area.
    /// </summary>
    void _GenMapData()
    {
        _GenIsLandType();

        SerializableDictionary<string,CGameObject>  objects = CMap.Instance.objects;
        
        foreach(KeyValuePair<string,CGameObject> oPair in objects)
        {
            switch(oPair.Value.objTemplate)
            {
            case "NewIsland":
                _GenIsLandData(oPair.Value);
                continue;
            case "AnnulusArea":
                _GenAnnulusAreaData(oPair.Value);
                continue;
            default:
                break;
            }
            if(MapUtils.IsTower(oPair.Value.objTemplate))
            {
                _GenTowerSovereigntyData(oPair.Value);
            }
            
        }
        m_exportIslandDataList.Sort(delegate(IsLandData a,IsLandData b)
        {
            return a.id.CompareTo(b.id);
        });
        m_exportAnnulusDataList.Sort(delegate(AnnulusAreaData a,AnnulusAreaData b)
        {
            return a.id.CompareTo(b.id);
        });
    }
    /// <summary>
    /// Gives each distinct collision name a type number in the order the name first appears,
    /// starting at 1. For example, names A, B, A get types 1, 2, 1. It then builds one CollisionCon
    /// per name from the tile list that CollisionManager returns for it. The component stored for a
    /// name is the one from its first occurrence. Because CollisionPos is a class, setting type in
    /// the list updates the entries that the collisionPos file writes later.
    /// </summary>
    void _GenCollisionData()
    { 
        Dictionary<string,int> typeDict = new Dictionary<string, int>();
        Dictionary<string,string> componentDict = new Dictionary<string, string>();
        int currentType = 1;
        for(int i = 0; i < m_collisionPos.Count; i++)
        {
            string name = m_collisionPos[i].name;
            if(typeDict.ContainsKey(name))
            {
                m_collisionPos[i].type = typeDict[name];
            }else
            {
                typeDict.Add(name,currentType);
                componentDict.Add(name,m_collisionPos[i].compnent);
                m_collisionPos[i].type = typeDict[name];
                currentType++;
            }
        }

        foreach(var kv in typeDict)
        {
            CollisionObject collisionData = CollisionManager.Instance.GetCollisionObject(kv.Key);
            
            CollisionCon collisionCon = new CollisionCon();
            collisionCon.pos = new List<int>();
            // Each returned tile is stored through STilePos.ToInt, the same form used by the
            // positions written elsewhere in these files.
            List<STilePos> temp = collisionData.Get(0,1);
            for(int t = 0; t < temp.Count; t++)
            {
                STilePos p = temp[t];
                collisionCon.pos.Add(p.ToInt());
            }   
            collisionCon.type = kv.Value;
            collisionCon.name = componentDict[kv.Key];
            m_collisionCon.Add(collisionCon);
        }
    }

    /// <summary>
    /// Collision shape for one type: name holds the component label (Island, Tower or BattlePoint),
    /// and pos holds the packed tiles of the shape.
    /// </summary>
    class CollisionCon
    {
        public int type;
        public string name;
        public List<int> pos;
    }
    /// <summary>
    /// One placed footprint; type stays 0 until _GenCollisionData assigns it from the name.
    /// </summary>
    class CollisionPos
    {
        public int type;
        public int pos;
        public string name;
        public string compnent;
    }

    /// <summary>
    /// Lowest-level write to the current file; it shares its name with the StreamWriter type, so
    /// inside this class an unqualified StreamWriter call resolves to this method.
    /// </summary>
    void StreamWriter(string s)
    {
        streamWriter.Write(s);
    }
    void WriteValue(object o)
    {
        StreamWriter(o.ToString()); 
        WriteSeparator(); 
    }
    void WriteSeparator()
    {
        StreamWriter(m_separator.ToString()); 
    }
    void WriteWrap()
    {
        StreamWriter("\n");
    }
    /// <summary>
    /// Writes the current row number and then increments it, so the first row after a reset gets 1.
    /// </summary>
    void WriteIndex()
    {
        WriteValue(m_index++);
    }
    
    void WriteIslandCon()
    {
        _WriteIslandConTitleLine();
        _WriteIslandConData();
    }
    /// <summary>
    /// The header gets one column group per slot, up to m_maxSlotCnt, plus a buffers column per
    /// slot when k_useCodeBuff is set. Rows for templates with fewer slots simply end earlier.
    /// </summary>
    void _WriteIslandConTitleLine()
    {
        WriteValue("INT_id");
        WriteValue("INT_width");
        WriteValue("INT_height");
        for(int i = 1;i <= m_maxSlotCnt; ++i)
        {
            WriteValue("INT_slotid"+i);
            WriteValue("INT_slotpos"+i);
            WriteValue("INT_slottype"+i);
            WriteValue("int_mpos"+i);
            if(MapGlobalConfig.k_useCodeBuff)
            {
                WriteValue("TABLE_buffers"+i);
            }
        }
        WriteWrap(); 
    }
    void _WriteIslandConData()
    {
        m_index = 1;
        foreach(KeyValuePair<int,IsLandType> islandData in m_exportIslandTypeList)
        {
            WriteValue(islandData.Value.id);
            WriteValue(islandData.Value.w);
            WriteValue(islandData.Value.h);
            
            foreach(IsLandSlot i in islandData.Value.Slots)
            {
                WriteValue(i.id);
                WriteValue(i.pos);
                // Remaps slot types: 10 to 29 become 501 to 520, e.g. 12 becomes 503; 30 and above
                // become 511 onward, e.g. 31 becomes 512; lower values are written unchanged.
                if(10 <= i.type && i.type < 30)
                {
                    WriteValue(501 + i.type - 10);
                }else if(30 <= i.type)
                {
                    WriteValue(511 + i.type - 30);
                }else
                {
                    WriteValue(i.type);
                }
                
                
                // Packs the march offset as x*10000 + y, e.g. (2,3) gives 20003.
                WriteValue(i.marchPosX*10000 + i.marchPosY);
                if(MapGlobalConfig.k_useCodeBuff)
                {
                    // The buff column uses the same 10 to 29 type range as the remap above; other
                    // types get an empty table "{}".
                    if(10 <= i.type && i.type < 30)
                    {
                        WriteValue("{{SA_BuffEffect.BUFF_FOR_TRADE_SPEED, 10004, 0}}");
                    }else
                    {
                        WriteValue("{}");
                    }
                }
            }
            WriteWrap();
        }
    }
    void WriteIslands()
    {
        _WriteIslands_HeadLine();
        _WriteIslands_Rows();
    }
    void _WriteIslands_HeadLine()
    {
        WriteValue("int_id");
        WriteValue("int_x");
        WriteValue("int_y");
        WriteValue("int_width");
        WriteValue("int_height");
        WriteValue("table_slots");
        WriteValue("table_tiles");
        WriteWrap();
    }
    /// <summary>
    /// Writes one row per template, with slots and points as brace-wrapped lists. Each Format call
    /// puts the newest item in front of the existing string, so items come out in reverse order.
    /// For example, slot positions 5 then 7 give "{  7,  5,  }".
    /// </summary>
    void _WriteIslands_Rows()
    {
        m_index = 1;
        foreach(KeyValuePair<int,IsLandType> islandData in m_exportIslandTypeList)
        {
            WriteValue(islandData.Value.id);
            WriteValue(islandData.Value.x);
            WriteValue(islandData.Value.y);
            WriteValue(islandData.Value.w);
            WriteValue(islandData.Value.h);
            string str = string.Empty;
            foreach(IsLandSlot ils in islandData.Value.Slots)
            {
                str = String.Format(" {1}, {0}",str,ils.pos);
            }
            WriteValue(String.Format("{{ {0} }}",str));
            str = string.Empty;
            foreach(int[] xy in islandData.Value.Points)
            {
                // Each point becomes "{ x, y }, " prepended to the string built so far, so the
                // last point comes first.
                str = String.Format("{{ {1}, {2} }}, {0}",str,xy[0],xy[1]);
            }
            WriteValue(String.Format("{{ {0} }}",str));
            
            WriteWrap();
            
        }
    }
    
    void WriteIslandPos()
    {
        _WriteIslandPosTitleLine();
        _WriteIslandPosData();
    }
    void _WriteIslandPosTitleLine()
    {
        WriteValue("INT_id");
        WriteValue("INT_mapType");
        WriteValue("INT_islandID");
        WriteValue("INT_pos");
        WriteValue("INT_itype");
        WriteValue("INT_templeBuffID");
        WriteValue("INT_mineLevel");
        WriteValue("INT_towerPos");
        WriteWrap();
    }
    /// <summary>
    /// Numbers rows from 1 in the order sorted by instance id in _GenMapData. The instance id is
    /// written in the islandID column, not as the row number.
    /// </summary>
    void _WriteIslandPosData()
    {
        m_index = 1;
        foreach(IsLandData oPair in m_exportIslandDataList)
        {
            WriteIndex();
            WriteValue(oPair.mapType);
            WriteValue(oPair.id);
            WriteValue(oPair.pos);
            WriteValue(oPair.type);
            WriteValue(oPair.buffID);
            WriteValue(oPair.mineLevel);
            WriteValue(oPair.towerPos);
            WriteWrap();
        }
    }
    void WriteMapArea()
    {
        _WriteMapAreaTitleLine();
        _WriteMapAreaData();
    }
    void _WriteMapAreaTitleLine()
    {
        WriteValue("INT_id");
        WriteValue("int_desc");
        WriteValue("INT_level");
        WriteValue("INT_centerX");
        WriteValue("INT_centerY");
        WriteValue("INT_startWidth");
        WriteValue("INT_startHeight");
        WriteValue("INT_endWidth");
        WriteValue("INT_endHeight");
        WriteWrap();
    }
    /// <summary>
    /// The area id fills both the id column and the desc column.
    /// </summary>
    void _WriteMapAreaData()
    {
        foreach(AnnulusAreaData annulusObj in m_exportAnnulusDataList)
        {
            WriteValue(annulusObj.id);
            WriteValue(annulusObj.id);
            WriteValue(annulusObj.level);
            WriteValue(annulusObj.x);
            WriteValue(annulusObj.y);
            WriteValue(annulusObj.startW);
            WriteValue(annulusObj.startH);
            WriteValue(annulusObj.endW);
            WriteValue(annulusObj.endH); 
            WriteWrap();
        }
    }
    void WriteMapTiles()
    {
        _WriteEarthTilesTileLine();
        _WriteEarthTilesData();
    }
    void _WriteEarthTilesTileLine()
    {
        WriteValue("int_id");
        WriteValue("int_maptype");
        WriteValue("int_pos");
        WriteValue("int_type");
        WriteWrap();
    }
    /// <summary>
    /// Scans every tile of the flag grid using 1-based coordinates (j+1, i+1). Only tiles whose x+y
    /// is even are checked, and a row is written for each one whose flags include the Earth bit,
    /// with type always 1.
    /// </summary>
    void _WriteEarthTilesData()
    {
        int w = MapFlagManager.Instance.tw;
        int h = MapFlagManager.Instance.th;
        short[][] map = new short[h][];
        int mapType = CMap.Instance.TypeID;
        m_index = 1;
        for(int i = 0; i+0 < h; i++)
        {
            map[i] = new short[w];
	        for(int j = 0; j+0 < w; j++)
	        {
		        STilePos pos = new STilePos(j+1,i+1);
                if((pos.x + pos.y) % 2 != 0)continue;
		        var flag = MapFlagManager.Instance.GetFlags(pos.x,pos.y);
		        if(0 != (flag & (int)PhysicsFlags.Earth))
		        {
                    WriteIndex();
                    WriteValue(mapType);
                    WriteValue(pos.ToInt());
                    WriteValue(1);
                    WriteWrap();
		        }
            }
        }
    }
    void WriteAreaTiles()
    {
        _WriteAreaTilesTileLine();
        _WriteAreaTilesData();
    }
    void _WriteAreaTilesTileLine()
    {
        WriteValue("int_id");
        WriteValue("int_maptype");
        WriteValue("int_pos");
        WriteValue("int_type");
        WriteWrap();
    }
    /// <summary>
    /// Same scan as the earth tiles. The written type is bits 10 to 15 of the flags, a value from 0
    /// to 63, and tiles where it is 0 are left out. For example, flags 0x0C00 give (0x0C00 &gt;&gt;
    /// 10) &amp; 0x3F = 3.
    /// </summary>
    void _WriteAreaTilesData()
    {
        int w = MapFlagManager.Instance.tw;
        int h = MapFlagManager.Instance.th;
        short[][] map = new short[h][];
        int mapType = CMap.Instance.TypeID;
        m_index = 1;
        for(int i = 0; i+0 < h; i++)
        {
            map[i] = new short[w];
            for(int j = 0; j+0 < w; j++)
            {
                STilePos pos = new STilePos(j+1,i+1);
                if((pos.x + pos.y) % 2 != 0) continue;
                
                var flag = MapFlagManager.Instance.GetFlags(pos.x,pos.y);
                flag = 0x3F & (flag>>10);
                if(0 !=  (flag)  )
                {
                    WriteIndex();
                    WriteValue(mapType);
                    WriteValue(pos.ToInt());
                    WriteValue(flag);
                    WriteWrap();
                }
            }
        }
    }
    
    void WriteIslandPath()
    { 
        _WriteWriteIslandPathTitleLine();
        _WriteWriteIslandPathData();
    }
    void _WriteWriteIslandPathTitleLine()
    { 
        WriteValue("int_mapType");
        WriteValue("int_islandID1");
        WriteValue("int_islandID2");
        WriteValue("str_pathPos");
        WriteWrap();
    }
    /// <summary>
    /// Writes one row per baked path between two islands. Each point contributes its x and z
    /// multiplied by 100 and rounded, each followed by a comma. For example, (1.234, y, 5.678) adds
    /// "123,568,".
    /// </summary>
    void _WriteWriteIslandPathData()
    { 
        int mapID = CMap.Instance.TypeID;
        Dictionary<long,IslandPortPath> islandBP = IslandPathMgr.Instance.islandBakePath;
        foreach(var islandPortPath in islandBP)
        { 
            WriteValue(mapID);
            WriteValue(islandPortPath.Value.iID1);
            WriteValue(islandPortPath.Value.iID2);
            string strPath =string.Empty;
            foreach(var pValue in islandPortPath.Value.path)
            {
                strPath += Math.Round(pValue.x*100) + ",";
                strPath += Math.Round(pValue.z*100) + ",";
            }
            WriteValue(strPath);  
            WriteWrap();
        }
    }
     
    
    void WriteSovereigntyTowers()
    {
        _WriteSovereigntyTowersTitleLine();
        _WriteSovereigntyTowersData();
    }
    void _WriteSovereigntyTowersTitleLine()
    {
        WriteValue("INT_id");
        WriteValue("INT_mapType");
        WriteValue("INT_mPos");
        WriteValue("INT_bPos1");
        WriteValue("INT_bPos2");
        WriteValue("INT_bPos3");
        WriteValue("INT_level");
        WriteValue("INT_sTowerType");
        WriteValue("INT_showType");
        WriteValue("INT_showIndex");
        WriteWrap();
    }
    /// <summary>
    /// Writes towers in ascending id order. Every tower must have battle points 0, 1 and 2, or the
    /// indexer throws KeyNotFoundException. The sTowerType column is always 1.
    /// </summary>
    void _WriteSovereigntyTowersData()
    {
        int mapType =  CMap.Instance.TypeID;
        List<int> mKeys = new List<int>(m_sovereigntyTwers.Keys);
        mKeys.Sort();
        foreach(int key in mKeys)
        { 
            SovereigntyTower tower = m_sovereigntyTwers[key];
            WriteValue(key);
            WriteValue(mapType);
            WriteValue(tower.pos.ToInt());
            WriteValue(tower.battle_points[0].ToInt());
            WriteValue(tower.battle_points[1].ToInt());
            WriteValue(tower.battle_points[2].ToInt());
            WriteValue(tower.level);
            WriteValue(1);
            WriteValue(tower.showType);
            WriteValue(tower.showIndex);
            WriteWrap();
        }
    }
    void WriteCollisionCon()
    {
        _WriteCollisionConTitleLine();
        _WriteCollisionConData();
    }
    void _WriteCollisionConTitleLine()
    {
        WriteValue("int_type");
        WriteValue("str_desc");
        WriteValue("table_collision");
        WriteWrap();
    }
    /// <summary>
    /// The collision table is written as "{a, b, }" with a trailing comma and space after the last
    /// tile, or "{}" for an empty shape.
    /// </summary>
    void _WriteCollisionConData()
    {
        for(int i = 0; i < m_collisionCon.Count; i++)
        {
            WriteValue(m_collisionCon[i].type);
            WriteValue(m_collisionCon[i].name);
            var obj = "{";
            for(int j = 0; j< m_collisionCon[i].pos.Count; j ++)
            {
                obj = String.Format("{0}{1}, ",obj,m_collisionCon[i].pos[j]);
            }
            obj += "}";
            WriteValue(obj);
            WriteWrap();
        }
    }
    void WriteCollisionPos()
    {
        _WriteCollisionPosTitleLine();
        _WriteCollisionPosData();
    }
    void _WriteCollisionPosTitleLine()
    {
        WriteValue("int_id");
        WriteValue("int_mapType");
        WriteValue("int_type");
        WriteValue("int_pos");
        WriteWrap();
    }
    void _WriteCollisionPosData()
    {
        int mapType =  CMap.Instance.TypeID;
        for(int i = 0; i < m_collisionPos.Count; i++)
        {
            // Row ids are positions in m_collisionPos plus one, so they follow the order in which
            // the Gen methods added the entries.
            WriteValue(i+1);
            WriteValue(mapType);
            WriteValue(m_collisionPos[i].type);
            WriteValue(m_collisionPos[i].pos);
            WriteWrap();
        }
    }
    /// <summary>
    /// Places a cube under a new root GameObject for each tile of each Tower collision shape, at
    /// the world position of the shape tile added to the placed tower's packed position. Every type
    /// set by _GenCollisionData has a matching CollisionCon, so the type lookup succeeds after that
    /// pass; before it, the lookup for an unmatched type throws.
    /// </summary>
    void DebugCollision()
    {
        GameObject go =  new GameObject();
        Dictionary<int,int> typeDict = new Dictionary<int, int>(); 
        for(int i = 0; i < m_collisionPos.Count; i++)
        {
            CollisionPos oneCollisionPos = m_collisionPos[i];
            int type = oneCollisionPos.type;
            int conIndex= -1; 
            if(typeDict.ContainsKey(type))
            {
                conIndex = typeDict[type];
            }else
            {
                for(int j = 0; j < m_collisionCon.Count; j++)
                {
                    if(m_collisionCon[j].type == type)
                    {
                        typeDict.Add(type,j);
                        break;
                    }
                }
                conIndex = typeDict[type];
            }

            if(m_collisionCon[conIndex].name == "Tower")
            {
                int sr_y = oneCollisionPos.pos % 10000;
                int sr_x = Mathf.FloorToInt(oneCollisionPos.pos / 10000f);
                foreach(int o in m_collisionCon[conIndex].pos)
                {
                    GameObject box = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    box.transform.parent = go.transform;
                    // Adds two packed values; with the x*10000 + y packing this equals a
                    // component-wise sum as long as the y parts add up to less than 10000.
                    Vector2 vpos =  TilePostion.TPostoWPos(o + oneCollisionPos.pos);
                    box.transform.localPosition =  new Vector3(vpos.x,0,vpos.y);
                }
            }
        }
        
    }

}

}
