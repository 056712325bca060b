/*
 * One tile of the server map. It shows a pooled block mesh chosen by style, tinted overlay meshes
 * for selected areas, and pooled ServerView labels for the servers in it. Setting blockID clears
 * the server views and derives the style from the ID. A change of style despawns and respawns the
 * block mesh after removing all overlays. ServerMap recycles these components as the camera moves
 * and drives them through blockID, UpdateSelectArea and ShowServerInfo. A click maps the hit point
 * to block UV and hands the area found there to Lua.
 */
using UnityEngine;
using XLuaStruct;
using System.Collections.Generic;
using XLua;

public class ServerBlock : MonoBehaviour 
{
	public const int	BLOCK_STYLE_COUNT = 3;

	/// <summary>
	/// Overlay tint used when SelectArea gets no colour. It is RGBA (17,205,92,78)/255, so it is
	/// semi-transparent.
	/// </summary>
	public static Color	DefaultTintColor = new Color(17.0f/255, 205.0f/255, 92.0f/255, 78.0f/255);

	public Material areaSelect;

	/// <summary>
	/// Starts at -1 so that the first real ID always runs the setter's rebuild.
	/// </summary>
	private int					mBlockID = -1;
	private int 				mBlockStyle;
	private GameObject 			mBlockObj;
	private Material 			mBlockMaterial;

	/// <summary>
	/// Overlay objects keyed by the combined group/area id from SMArea.Combine.
	/// </summary>
	Dictionary<int, GameObject> mAreaObjs = new Dictionary<int, GameObject>();
	/// <summary>
	/// Pooled ServerView objects keyed by the block-area id of each server.
	/// </summary>
	Dictionary<int, GameObject> mServerView = new Dictionary<int, GameObject>();


	public int blockID {
		get { 
			return mBlockID; 
		}
		set { 
			// IDs with the same style, such as 0 and 3 (both style 1), clear the server views but
			// keep the block mesh and overlays.
			if (mBlockID != value) {
				mBlockID = value;
				DestroyServerViews();
				int s = GetBlockStyle(mBlockID);
				blockStyle = s;
			}
		}
	}

	/// <summary>
	/// Values from GetBlockStyle are 1..3 for non-negative IDs, while mBlockStyle starts at 0, so
	/// the first valid assignment always spawns a mesh.
	/// </summary>
	public int blockStyle {
		get { 
			return mBlockStyle; 
		}
		set { 
			if (mBlockStyle != value) {
				mBlockStyle = value;	
				OnBlockStyleChanged();
			}
		}
	}

	public Transform cachedTrans { get; private set; }


	/// <summary>
	/// cachedTrans is set here, and every positioning method depends on it.
	/// </summary>
	public void Awake() {
		cachedTrans = transform;
	}

	void OnDestroy() {
		DestroyBlockObj();
	}

	public void SetPosition(Vector3 pos) {
		cachedTrans.localPosition = pos;
	}

	public Vector3 GetPosition() {
		return cachedTrans.localPosition;
	}

	public void SetParent(Transform p) {
		cachedTrans.parent = p;
	}

	public void SetVisible(bool isVisible) {
		GameUtils.TrySetAcitve(gameObject, isVisible);
	}

	/// <summary>
	/// For example, blockID 4 gives 4%3+1=2. A negative ID gives 0 or below, since C# % keeps the
	/// sign (-1 gives 0).
	/// </summary>
	public static int GetBlockStyle(int blockID) {
		return blockID % BLOCK_STYLE_COUNT + 1;
	}

	public void OnBlockStyleChanged() {
		DestroyBlockObj();
		CreateBlockObj();
	}

	void CreateBlockObj() {
		// The pool name is built from the style, giving ServerBlock01 to ServerBlock03. The
		// block's material is kept so that new overlay materials can reuse its texture.
		mBlockObj = PoolManager.Spawn("ServerBlock0" + blockStyle, true);
		if (mBlockObj) {
			Transform t = mBlockObj.transform;
			t.parent = cachedTrans;
			t.localPosition = Vector3.zero;

			mBlockMaterial = mBlockObj.renderer.sharedMaterial;
		}
	}

	void DestroyBlockObj() {
		// Overlays and server views are laid out for the current style, so they are removed
		// together with the block mesh.
		UnselectAllAreas();

		DestroyServerViews();

		if (mBlockObj) {
			PoolManager.Despawn(mBlockObj);
		}
	}

	void DestroyServerViews() {
		var e = mServerView.GetEnumerator();
		while (e.MoveNext()) {
			PoolManager.Despawn(e.Current.Value);
		}
		mServerView.Clear();
	}

	/// <summary>
	/// Converts the hit point to block-local space and divides by the block mesh scale, then adds
	/// 0.5 to get UV in 0..1. For example, localHit.x=2.5 with scale.x=10 gives u=0.75. Area id 0
	/// is the block centre and goes to a different Lua handler than server areas. mBlockObj must
	/// exist.
	/// </summary>
	public void OnClick(Vector3 hitPt) {
		Vector3 localHit = cachedTrans.InverseTransformPoint(hitPt);
		Vector3 scale = mBlockObj.transform.localScale;
		float x = (localHit.x/scale.x)+0.5f;
		float y = (localHit.y/scale.y)+0.5f;

		Vector2 uv = new Vector2(x, y);
		SMArea area = Singleton<ServerMapDataMgr>.Instance.GetAreaData(blockStyle, uv);
		if (area != null) {
			if (area.areaID == 0) {
				LuaOnClickServerBlockCenter OnClickServerBlockCenter = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnClickServerBlockCenter>(LuaMessageID.OnClickServerBlockCenter);
				if(OnClickServerBlockCenter != null){

					OnClickServerBlockCenter(blockID);


				}
			}
			else {
				int serverID = ServerMapUtils.GetServerID(blockID, area.groupID, area.areaID);
				LuaShowServerDetail ShowServerDetail = LuaMessageWrapper.Instance.GetLuaFunction<LuaShowServerDetail>(LuaMessageID.ShowServerDetail);
				if(ShowServerDetail != null){
					ShowServerDetail(serverID);
				}

			}


		}

	}


	/// <summary>
	/// Does nothing when the area is null or already shown. The overlay sits at local z=-1 and gets
	/// its own mesh, which DestroyAreaObj later frees.
	/// </summary>
	public void SelectArea(SMArea area, Color? c = null) {
		if (area == null) {
			return;
		}

		GameObject o;
		if (mAreaObjs.TryGetValue(area.id, out o)) {
			return;
		}

		string areaName = string.Format("area_{0}_{1}", area.groupID, area.areaID);
		GameObject areaObj = new GameObject(areaName);
		Transform t = areaObj.transform;
		t.parent = cachedTrans;
		t.localPosition = new Vector3(0f, 0f, -1f);

		Color tintColor = c.HasValue ? c.Value : DefaultTintColor;
		// Materials are shared per style and tint through ServerMapDataMgr. A new one copies
		// areaSelect, takes the block texture and draws one render-queue slot after it.
		Material m = Singleton<ServerMapDataMgr>.Instance.GetAreaMaterial(blockStyle, tintColor);
		if (!m) {
			m = new Material(areaSelect);
			m.SetColor(PropertyToId.Property_ID_TINT_COLOR, tintColor);
			m.mainTexture = mBlockMaterial.mainTexture;
			m.renderQueue = m.renderQueue+1;
			Singleton<ServerMapDataMgr>.Instance.AddAreaMaterial(blockStyle, tintColor, m);
		}

		MeshRenderer mr = areaObj.AddComponent<MeshRenderer>();
		mr.sharedMaterial = m;
		// Each overlay gets its own mesh, which is destroyed along with its GameObject.
		Mesh mesh = new Mesh();
		mesh.vertices = area.vertices;
		mesh.triangles = area.triangles;
		mesh.uv = area.uvs;
		MeshFilter mf = areaObj.AddComponent<MeshFilter>();
		mf.sharedMesh = mesh;

		mAreaObjs.Add(area.id, areaObj);
	}

	public void SelectArea(int combID, Color? c = null) {
		int groupID, areaID;
		SMArea.Separate(combID, out groupID, out areaID);
		SelectArea(groupID, areaID, c);
	}

	/// <summary>
	/// Checks the dictionary before fetching area data, so areas already shown cost no lookup.
	/// </summary>
	public void SelectArea(int groupID, int areaID, Color? c = null) {
		int id = SMArea.Combine(groupID, areaID);

		GameObject o;
		if (mAreaObjs.TryGetValue(id, out o)) {
			return;
		}

		SMArea area = Singleton<ServerMapDataMgr>.Instance.GetAreaData(blockStyle, id);
		SelectArea(area, c);
	}

	public void UnselectArea(int combID) {
		int groupID, areaID;
		SMArea.Separate(combID, out groupID, out areaID);
		UnselectArea(groupID, areaID);
	}

	public void UnselectArea(int groupID, int areaID) {
		int id = SMArea.Combine(groupID, areaID);
		GameObject o;
		if (mAreaObjs.TryGetValue(id, out o)) {
			DestroyAreaObj(o);
			mAreaObjs.Remove(id);
		}
	}

	public void UnselectAllAreas() {
		var e = mAreaObjs.GetEnumerator();
		while (e.MoveNext()) {
			var o = e.Current.Value;
			DestroyAreaObj(o);
		}
		mAreaObjs.Clear();
	}

	/// <summary>
	/// Destroys the mesh explicitly, because SelectArea created it with new Mesh and destroying the
	/// GameObject would not free it.
	/// </summary>
	private void DestroyAreaObj(GameObject o) {
		MeshFilter mf = o ? o.GetComponent<MeshFilter>() : null;
		if (mf && mf.sharedMesh) {
			Destroy(mf.sharedMesh);
		}
		Destroy(o);
	}

	/// <summary>
	/// Brings the overlays in line with this block's entry in selectAreas. If the block has no
	/// entry, every overlay is removed. Otherwise overlays not in the set are removed and missing
	/// ones added. Areas added this way use DefaultTintColor, since the colour is not stored.
	/// </summary>
	public void UpdateSelectArea(Dictionary<int, HashSet<int>> selectAreas) {
		if (selectAreas == null) {
			return;
		}

		HashSet<int> areas;
		if (!selectAreas.TryGetValue(blockID, out areas)) {
			UnselectAllAreas();
			return;
		}

		// remove areas that is not in select areas
		HashSet<int> toRemove = new HashSet<int>(this.mAreaObjs.Keys);
		toRemove.ExceptWith(areas);
		var e = toRemove.GetEnumerator();
		while (e.MoveNext()) {
			UnselectArea(e.Current);
		}

		// add areas that is not in this block view
		e = areas.GetEnumerator();
		while (e.MoveNext()) {
			SelectArea(e.Current);
		}
	}

	/// <summary>
	/// Block and area are derived from info.mapID, not from this block's ID. Only one view is
	/// spawned per block area, and later calls for the same area are ignored.
	/// </summary>
	public void ShowServerInfo(ServerInfo info) {
		int blockID = ServerMapUtils.GetBlockOfServer(info.mapID);
		int blockAreaID = ServerMapUtils.GetBlockAreaOfServer(info.mapID);
		if (mServerView.ContainsKey(blockAreaID)) {
			return;
		}

		GameObject o = PoolManager.Spawn("ServerView", false);
		if (!o) {
			return;
		}
		mServerView.Add(blockAreaID, o);
		Vector3 v = ServerMapUtils.GetBlockAreaOffset(blockID, blockAreaID);
		Transform t = o.transform;
		t.parent = cachedTrans;
		t.localPosition = v;

		ServerView serverView = o.GetComponent<ServerView>();
		if (serverView) {
			serverView.SetUnionIcon(info.iconID);
			serverView.SetUnionName(info.unionName);
			serverView.SetServerName(info.serverName);
			serverView.isNew = false;
			serverView.isDevelope = false;
			serverView.hasRole = info.hasRole;
			serverView.isNew = info.isNew;
		}
	}
}
