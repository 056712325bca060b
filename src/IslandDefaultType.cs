/*
 * Builds tile-space slot and area data for an island marker from its child objects, and draws
 * editor gizmos for each slot. InitValue pairs each islandSlotAtt entry with a child named "Slot"
 * plus a three-digit index, reads up to ten "IslandArea" children into rectangles, and loads three
 * collision layers by a name parsed from the GameObject name. Awake runs InitValue first and then
 * pushes each SlotAtt into the matching child's IslandPoint. This happens one slot per frame
 * during play and all at once in the editor. The getters rebuild the caches through InitValue when
 * a field is null.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;

using UnityEngine;
using MapEditor;
using Attributes = MapEditor.Attributes;

/// <summary>
/// Awake also runs in the editor, which is why it branches on Application.isPlaying.
/// </summary>
[ExecuteInEditMode]
/// <summary>
/// MarchLocation と Waypoint の基本型
/// </summary>
public class IslandDefaultType : MonoBehaviour
{
    /// <summary>
    /// Entry i belongs to child "Slot" + (i+1) padded to three digits, for example index 0 maps to
    /// "Slot001"; every loop assumes that child exists.
    /// </summary>
    [SerializeField]
    public List<SlotAtt>                islandSlotAtt;                  //島座標の相対位置座標

    /// <summary>
    /// Rebuilt by InitValue with one entry per islandSlotAtt element in the same order; the gizmo
    /// code indexes both lists with the same i.
    /// </summary>
    [SerializeField]
    public List<Attributes.GeneratorA3Attribute.SlotInfo> slotInfo;      //ローカル座標

    /// <summary>
    /// Keyed by three-digit id strings "001" to "010"; only ids with a matching IslandArea child
    /// get an entry.
    /// </summary>
    [SerializeField]
    Dictionary<string, STileRect>       tileRect;                       //エリア

    /// <summary>
    /// After InitValue this holds exactly three entries, one per collision layer index 0 to 2.
    /// </summary>
    [SerializeField]
    List<STilePos[]>                    layers;                         //レイヤー

    /// <summary>
    /// Gizmo colors: marchColor0 for marchPoint0, marchColor for marchPoint, then show, port, pet
    /// and flag points.
    /// </summary>
    public Color marchColor0 = new Color(0.5f, 0.5f, 1f);
    public Color marchColor = new Color(0.0f, 0.0f, 1.0f);
    public Color showColor = new Color(0.0f, 1.0f, 0.0f);
    public Color portColor = new Color(1.0f, 1.0f, 1.0f);
    public Color petColor = new Color(0.5f, 0.5f, 0.5f);
    public Color flagColor = new Color(1.0f, 0.0f, 1.0f, 1.0f);  

    // キャッシュレイキャストのフィルターサイズ
    public int raycastFilerCount;

    // ウェイポイント
    public List<List<Vector3>> waypoint = new List<List<Vector3>>(); 

    public bool                         forceRectBake = true;

    void Awake()
    {
        // Must come before child setup, because the gizmo methods read slotInfo and would fail on
        // a null list.
        InitValue();

        if (Application.isPlaying)
        {
            // The coroutine's first slot is set immediately and each later slot one frame after
            // the previous one.
            StartCoroutine(InitChild());
        }
        else
        {
            InitChildOnEditor();
        }
    }
 
    /// <summary>
    /// With 3 slots, Slot001 is set at StartCoroutine, Slot002 on the next frame and Slot003 on the
    /// frame after.
    /// </summary>
    IEnumerator InitChild()
    {
        for (int i = 0; i < islandSlotAtt.Count; i++)
        {
            var id = string.Format("{0:D3}", i + 1);
            // If the named child is missing, FindChild returns null and the .gameObject access
            // throws, which ends the loop.
            var slot = this.gameObject.transform.FindChild("Slot" + id).gameObject;

            var point = slot.GetComponent<IslandPoint>();

            point.SetPoint(islandSlotAtt[i]);

            yield return null;
        }
    }

    /// <summary>
    /// Synchronous twin of InitChild, used when not playing.
    /// </summary>
    void InitChildOnEditor()
    {
        for (int i = 0; i < islandSlotAtt.Count; i++)
        {
            var id = string.Format("{0:D3}", i + 1);
            var slot = this.gameObject.transform.FindChild("Slot" + id).gameObject;

            var point = slot.GetComponent<IslandPoint>();

            point.SetPoint(islandSlotAtt[i]);
        }
    }

    /// <summary>
    /// Recreates slotInfo, tileRect and layers from scratch, replacing any previous contents; the
    /// getters call it lazily when their field is null.
    /// </summary>
    public void InitValue()
    {
        //スロット
        this.slotInfo = new List<Attributes.GeneratorA3Attribute.SlotInfo>();
        tileRect = new Dictionary<string, STileRect>();
        
        for (int i = 0; i < islandSlotAtt.Count; i++)
        {
            //Childの検索
            var id = string.Format("{0:D3}", i + 1);
            var slot = this.gameObject.transform.FindChild("Slot" + id).gameObject;
            
            var lpos = slot.transform.localPosition;
            var sTilePos = TilePostion.RelativeWorldPosToRelativeTilePos45(lpos.x, lpos.z, 1, 1);
                            
            // The marchPoint0 and marchPoint x/z offsets are converted to tile positions; y is
            // dropped.
            var p0 = TilePostion.OffWPostoTPos(new Vector2(
                islandSlotAtt[i].marchPoint0.x, islandSlotAtt[i].marchPoint0.z));
            var p = TilePostion.OffWPostoTPos(new Vector2(
                 islandSlotAtt[i].marchPoint.x, islandSlotAtt[i].marchPoint.z));
            // The slot id is 1-based, matching the child-name suffix.
            slotInfo.Add(new Attributes.GeneratorA3Attribute.SlotInfo(
                i + 1, 
                sTilePos, 
                islandSlotAtt[i].type, 
                lpos,
            	islandSlotAtt[i].dir,p0, p));
        }
        
        // Probes IslandArea001 through IslandArea010 and skips absent ones, so ids need not be
        // contiguous.
        for (int i = 0; i < 10; i++)
        {
            var id = string.Format("{0:D3}", i + 1);
            var iarea = this.gameObject.transform.FindChild("IslandArea" + id);
            if(iarea == null){ continue; }
            var arealist = iarea.gameObject;

            // Copies the component's x, y, w and h into a plain STileRect; a child lacking
            // TileRect45 makes tr null and the next line throws.
            TileRect45 tr = arealist.GetComponent<TileRect45>();
            STileRect rect = new STileRect();
            rect.x = tr.x;
            rect.y = tr.y;
            rect.w = tr.w;
            rect.h = tr.h;
            // Keys cannot collide here because tileRect was just recreated and each id is produced
            // once.
            tileRect.Add(id, rect);
        }
        
        //レイヤー
        layers = new List<STilePos[]>();
        // Layer indices 0, 1 and 2.
        for (int i = 0; i < 3; i++)
        {
            // The name depends only on the GameObject name, so every iteration gets the same
            // value.
            var masterName = GetObjectName();
            var obj = CollisionManager.Instance.GetCollisionObject(masterName);
            // An empty array stands in for a missing collision object or layer, which keeps
            // layers[i] aligned with layer i.
            if(obj == null)
            {
                layers.Add(new STilePos[0]);
            }
            else if (obj.collision.ContainsKey(i))
            {
                layers.Add(obj.collision[i]);
            }
            else
            {
                layers.Add(new STilePos[0]);
            }
        }
        
    }

    /// <summary>
    /// Index 0 gives "layer001", and index 9 gives "layer010".
    /// </summary>
    public static string GetLayerName(int index)
    {
        return string.Format("layer{0:D3}", (index + 1));
    }

    /// <summary>
    /// "Mark_Rock_002" yields "Rock"; the greedy group turns "Mark_A_B_003" into "A_B". A name that
    /// does not match asserts and returns the empty string, as does "Mark__001".
    /// </summary>
    public string GetObjectName()
    {
        var str = string.Empty;
        var orgstr = this.gameObject.name;
        
        var reg = new Regex(@"^Mark_(.*)_(\d\d\d)$");
        if (reg.IsMatch(orgstr))
        {
            Match match = reg.Match(orgstr);
            
            if (match.Groups[1].Value.Length > 0 && 
                match.Groups[2].Value.Length > 0)
            {
                str = match.Groups[1].Value;
                
            }
        }
        else
        {
            MapUtils.Assert(false);
        }

        return str;
    }
    
    /// <summary>
    /// Returns a new array, so changes to it do not touch islandSlotAtt.
    /// </summary>
    public SlotAtt[] GetSlotAtt()
    {
        return islandSlotAtt.ToArray();
    }

    public Attributes.GeneratorA3Attribute.SlotInfo[] GetSlotInfos()
    {
        if (slotInfo == null)
        {
            InitValue();
        }
        return slotInfo.ToArray();
    }      
    
    /// <summary>
    /// Returns the cached dictionary itself, so a caller's edits change this component's data.
    /// </summary>
    public Dictionary<string, STileRect> GetRectInfos()
    {
        if (tileRect == null)
        {
            InitValue();
        }
        return tileRect;
    }
    
    /// <summary>
    /// Returns the live list, which after InitValue always holds three arrays.
    /// </summary>
    public List<STilePos[]> GetLayer()
    {
        if (layers == null)
        {
            InitValue();
        }
        return layers;
    }

    /// <summary>
    /// Returns the live list rather than a copy.
    /// </summary>
    public List<List<Vector3>> GetWayPoint()
    {
        return waypoint;
    }

    public void setPointsList()
    {
        
    }


    /// <summary>
    /// Edit mode only; for each slot it draws a line from the slot's local position to each point
    /// and a circle at the point.
    /// </summary>
    void OnDrawGizmos()
    {
        if(Application.isPlaying) return;
        
        // master keeps the transform's x and z but has y fixed at 0, so circle heights come only
        // from slot and point y values.
        var mpos = this.gameObject.transform.position;
        var master = new Vector3(mpos.x, 0, this.gameObject.transform.position.z);
        for (int i = 0; i < slotInfo.Count; i++)
        {
            
            Gizmos.color = marchColor0;

            // March lines are flattened to y = 0 while starting at the slot's own height.
            var p0 = slotInfo[i].vpos + islandSlotAtt[i].marchPoint0;
            p0.y = 0;
            Gizmos.DrawLine(slotInfo[i].vpos, p0);

            // Line endpoints use vpos without the transform position, while circle centers add
            // master.x and master.z.
            var x0 = islandSlotAtt[i].marchPoint0.x + slotInfo[i].vpos.x + master.x;
            var z0 = islandSlotAtt[i].marchPoint0.z + slotInfo[i].vpos.z + master.z;
            var c0 = MapUtils.GetGizmosCircle(x0, z0);
            MapUtils.GizmosDrawLines(c0);

            Gizmos.color = marchColor;

            var p = slotInfo[i].vpos + islandSlotAtt[i].marchPoint;
            p.y = 0;
            Gizmos.DrawLine(slotInfo[i].vpos, p);

            var x = islandSlotAtt[i].marchPoint.x + slotInfo[i].vpos.x + master.x;
            var z = islandSlotAtt[i].marchPoint.z + slotInfo[i].vpos.z + master.z;
            var c = MapUtils.GetGizmosCircle(x, z);
            MapUtils.GizmosDrawLines(c);

            Gizmos.color = showColor;

            // The show line and circle stay at the slot's height.
            var top = slotInfo[i].vpos.y;
            var p1 = slotInfo[i].vpos + islandSlotAtt[i].showPoint;
            p1.y = top;               
            Gizmos.DrawLine(slotInfo[i].vpos, p1);

            var x1 = islandSlotAtt[i].showPoint.x + slotInfo[i].vpos.x + master.x;
            var z1 = islandSlotAtt[i].showPoint.z + slotInfo[i].vpos.z + master.z;

            // Dividing by 1/CityTileSide multiplies by it, so the radius is 20 × CityTileSide; a
            // side of 2 gives 40.
            var radius1 = 40f / (1f / CityTileConfig.CityTileSide) / 2f;
            var c1 = MapUtils.GetGizmosCircle(x1, z1, top, radius1);
            MapUtils.GizmosDrawLines(c1);

            Gizmos.color = portColor;

            var p2 = slotInfo[i].vpos + islandSlotAtt[i].portPoint;
            Gizmos.DrawLine(slotInfo[i].vpos, p2);

            var x2 = islandSlotAtt[i].portPoint.x + slotInfo[i].vpos.x + master.x;
            var z2 = islandSlotAtt[i].portPoint.z + slotInfo[i].vpos.z + master.z;
            // master.y is 0, so y2 equals p2.y.
            var y2 = master.y + p2.y;

            var c2 = MapUtils.GetGizmosCircle(x2, z2, y2, 0.5f);
            MapUtils.GizmosDrawLines(c2);
            

            
            Gizmos.color = petColor;
            
            var pet = slotInfo[i].vpos + islandSlotAtt[i].petPoint;
            Gizmos.DrawLine(slotInfo[i].vpos, pet);

            var petx = islandSlotAtt[i].petPoint.x + slotInfo[i].vpos.x + master.x;
            var petz = islandSlotAtt[i].petPoint.z + slotInfo[i].vpos.z + master.z;
            var pety = master.y + pet.y;

			// Equals 6 × CityTileSide; a side of 2 gives 12.
			var radiusP = 12f / (1f / CityTileConfig.CityTileSide) / 2f;
            var cp = MapUtils.GetGizmosCircle(petx, petz, pety, radiusP);
            MapUtils.GizmosDrawLines(cp);

            
            
            
            Gizmos.color = flagColor;
            
            var pf = slotInfo[i].vpos + islandSlotAtt[i].flagPoint;
            Gizmos.DrawLine(slotInfo[i].vpos, pf);

            var fx = islandSlotAtt[i].flagPoint.x + slotInfo[i].vpos.x + master.x;
            var fz = islandSlotAtt[i].flagPoint.z + slotInfo[i].vpos.z + master.z;

            var cf = MapUtils.GetGizmosCircle(fx, fz);
            MapUtils.GizmosDrawLines(cf);


        }
    }
 
    /// <summary>
    /// Same drawing as OnDrawGizmos, but it has no isPlaying check, so it also draws in play mode
    /// while the object is selected.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        
        var mpos = this.gameObject.transform.position;
        var master = new Vector3(mpos.x, 0, this.gameObject.transform.position.z);
        for (int i = 0; i < slotInfo.Count; i++)
        {
            Gizmos.color = marchColor0;

            var p0 = slotInfo[i].vpos + islandSlotAtt[i].marchPoint0;
            p0.y = 0;
            Gizmos.DrawLine(slotInfo[i].vpos, p0);

            var x0 = islandSlotAtt[i].marchPoint0.x + slotInfo[i].vpos.x + master.x;
            var z0 = islandSlotAtt[i].marchPoint0.z + slotInfo[i].vpos.z + master.z;
            var c0 = MapUtils.GetGizmosCircle(x0, z0);
            MapUtils.GizmosDrawLines(c0);

            Gizmos.color = marchColor;

            var p = slotInfo[i].vpos + islandSlotAtt[i].marchPoint;
            p.y = 0;
            Gizmos.DrawLine(slotInfo[i].vpos, p);

            var x = islandSlotAtt[i].marchPoint.x + slotInfo[i].vpos.x + master.x;
            var z = islandSlotAtt[i].marchPoint.z + slotInfo[i].vpos.z + master.z;
            var c = MapUtils.GetGizmosCircle(x, z);
            MapUtils.GizmosDrawLines(c);

            Gizmos.color = showColor;

            var top = slotInfo[i].vpos.y;
            var p1 = slotInfo[i].vpos + islandSlotAtt[i].showPoint;
            p1.y = top;               
            Gizmos.DrawLine(slotInfo[i].vpos, p1);

            var x1 = islandSlotAtt[i].showPoint.x + slotInfo[i].vpos.x + master.x;
            var z1 = islandSlotAtt[i].showPoint.z + slotInfo[i].vpos.z + master.z;

            var radius1 = 40f / (1f / CityTileConfig.CityTileSide) / 2f;
            var c1 = MapUtils.GetGizmosCircle(x1, z1, top, radius1);
            MapUtils.GizmosDrawLines(c1);

            Gizmos.color = portColor;

            var p2 = slotInfo[i].vpos + islandSlotAtt[i].portPoint;
            Gizmos.DrawLine(slotInfo[i].vpos, p2);

            var x2 = islandSlotAtt[i].portPoint.x + slotInfo[i].vpos.x + master.x;
            var z2 = islandSlotAtt[i].portPoint.z + slotInfo[i].vpos.z + master.z;
            var y2 = master.y + p2.y;

            var c2 = MapUtils.GetGizmosCircle(x2, z2, y2, 0.5f);
            MapUtils.GizmosDrawLines(c2);
            

            
            Gizmos.color = petColor;
            
            var pet = slotInfo[i].vpos + islandSlotAtt[i].petPoint;
            Gizmos.DrawLine(slotInfo[i].vpos, pet);

            var petx = islandSlotAtt[i].petPoint.x + slotInfo[i].vpos.x + master.x;
            var petz = islandSlotAtt[i].petPoint.z + slotInfo[i].vpos.z + master.z;
            var pety = master.y + pet.y;

			var radiusP = 12f / (1f / CityTileConfig.CityTileSide) / 2f;
            var cp = MapUtils.GetGizmosCircle(petx, petz, pety, radiusP);
            MapUtils.GizmosDrawLines(cp);

            
            
            
            Gizmos.color = flagColor;
            
            var pf = slotInfo[i].vpos + islandSlotAtt[i].flagPoint;
            Gizmos.DrawLine(slotInfo[i].vpos, pf);

            var fx = islandSlotAtt[i].flagPoint.x + slotInfo[i].vpos.x + master.x;
            var fz = islandSlotAtt[i].flagPoint.z + slotInfo[i].vpos.z + master.z;

            var cf = MapUtils.GetGizmosCircle(fx, fz);
            MapUtils.GizmosDrawLines(cf);

            
        }
    }
}
