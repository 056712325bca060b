/*
 * Drives a server map made of a fixed pool of ServerBlock tiles that follow the camera. Whenever
 * the camera enters a new block cell, UpdateBlocks keeps tiles that are still needed and reassigns
 * the rest to the uncovered block IDs around the centre. It then reapplies the stored selections
 * and shows server labels, requesting missing server data through Lua. SetViewSize creates the
 * pool and SetMapSize sets which blocks are visible and where the border and camera limits lie.
 * Selections are kept per block ID in mSelectAreas, apart from the tiles, so they survive tile
 * recycling.
 */
using UnityEngine;
using XLuaStruct;
using System.Collections.Generic;
using XLua;

public class ServerMap : MonoBehaviour {
	public ServerMapCamera mapCamera;

	public float		borderWidth;
	public float 		cameraExtention = 0.2f; //相机移动边界的延展边界
	public int 			borderOffsetInPixels = 17;
	public int 			cornerOffsetInPixels = 17;
	public Vector2 		designResolution = new Vector2(640, 1136);
	public Material 	areaSelect;
	public Material		borderMaterial;
	public Material		cornerTopLeft;
	public Material		cornerBottomLeft;

	Transform			mBlockParent;
	ServerMapBorder		mBorder;
	ServerBlock[]		mBlocks;

	/// <summary>
	/// -9999 marks the centre as unknown, so the next UpdateBlocks reassigns tiles even if the
	/// camera has not moved.
	/// </summary>
	int mCenterX = -9999;
	int mCenterY = -9999;

	/// <summary>
	/// Scratch collections reused by UpdateBlocks to avoid allocating on each camera move.
	/// </summary>
	HashSet<int> mToShow = new HashSet<int>();
	List<ServerBlock> mToSet = new List<ServerBlock>();

	/// <summary>
	/// Block ID to the set of combined area IDs selected in it. Blocks with no loaded tile are
	/// included.
	/// </summary>
	Dictionary<int, HashSet<int>>	mSelectAreas = new Dictionary<int, HashSet<int>>();

	List<int> mTmpServerIDs = new List<int>();


	public Transform cachedTrans { get; private set; }

	public int mapSize { get; private set; } //地图服务器的数目，自动计算  
	public int viewSize { get; private set; }

	/// <summary>
	/// mapCamera must be assigned before Awake, since Init registers the position callback only if
	/// it is set.
	/// </summary>
	void Awake() {
		Init();
	}

	void OnDestroy() {
		UnregisterCameraCallback();
	}

	void Init() {
		cachedTrans = this.transform;

		GameObject blocksParentObj = new GameObject("Blocks");
		mBlockParent = blocksParentObj.transform;
		mBlockParent.parent = this.transform;
		mBlockParent.localPosition = Vector3.zero;
		mBlockParent.localScale = Vector3.one;

		RegisterCameraCallback();
		Singleton<ServerMapDataMgr>.Instance.Init();
	}

	public void Reset() {
		mCenterX = -9999;
		mCenterY = -9999;
		UnselectAllAreas();
	}

	/// <summary>
	/// Sizes below 1 become 1. The border must be updated before the camera limit is computed,
	/// because the limit reads mBorder.bound. The camera then jumps to the origin.
	/// </summary>
	public void SetMapSize(int size) {
		if (size == mapSize) {
			return;	
		}

		Reset();
		mapSize = Mathf.Max(1, size);

		UpdateBlockView();
		UpdateBorder();

		if (mapCamera) {
			Vector4 b = ServerMapUtils.CalculateCameraLimit(mBorder.bound, borderWidth, GetCameraOrthographicSize());
			mapCamera.SetCameraLimit(b);
			mapCamera.MoveTo(Vector3.zero, 0.0f);
		}
	}

	/// <summary>
	/// Destroys the whole tile pool and creates GetBlockCountOfRange(size) new tiles with blockID
	/// -1. Reset clears the stored centre so that the next UpdateBlocks assigns every one of them.
	/// </summary>
	public void SetViewSize(int size) {
		if (size == viewSize) {
			return;	
		}

		viewSize = Mathf.Max(1, size);
		Reset();

		if (mBlocks != null) {
			for (int i = 0, iEnd = mBlocks.Length; i < iEnd; ++i) {
				Destroy(mBlocks[i].gameObject);
			}
		}
		int blockCount = ServerMapUtils.GetBlockCountOfRange(size);
		mBlocks = new ServerBlock[blockCount];
		for (int i = 0; i < blockCount; ++i) {
			mBlocks[i] = CreateBlock();
		}

		if (mapCamera) {
			mapCamera.OnPositionChanged();
		}		
	}
	
	/// <summary>
	/// Falls back to 1 when there is no camera.
	/// </summary>
	public float GetCameraOrthographicSize() {
		float cameraOrthographicSize = 1.0f;
		if (mapCamera) {
			if (mapCamera.camera) {
				cameraOrthographicSize = mapCamera.camera.orthographicSize;
			}
		}
		return cameraOrthographicSize;
	}

	void RegisterCameraCallback() {
		if (mapCamera) {
			mapCamera.RegisterPosChangeCallback(OnCameraPosChanged);
		}
	}

	void UnregisterCameraCallback() {
		if (mapCamera) {
			mapCamera.UnregisterPosChangeCallback(OnCameraPosChanged);
		}
	}

	public void FocusOnBlock(int blockID, bool immediate = true) {
		Vector3 pos = ServerMapUtils.GetBlockPos(blockID);
		MoveCameraTo(pos, immediate);
	}

	public void FocusOnServer(int serverID, bool immediate = true) {
		int blockID = ServerMapUtils.GetBlockOfServer(serverID);
		int areaID = ServerMapUtils.GetBlockAreaOfServer(serverID);
		Vector3 areaPos = ServerMapUtils.GetBlockAreaOffset(blockID, areaID);
		Vector3 dest = ServerMapUtils.GetBlockPos(blockID)+areaPos;
		MoveCameraTo(dest, immediate);
	}

	/// <summary>
	/// The camera moves instantly when immediate is true, and otherwise over 0.3.
	/// </summary>
	public void MoveCameraTo(Vector3 pos, bool immediate = true) {
		if (mapCamera) {
			mapCamera.MoveTo(pos, immediate?0.0f:0.3f);
		}
	}

	public ServerBlock CreateBlock() {
		GameObject blockObj = new GameObject("block");
		ServerBlock block = blockObj.AddComponent<ServerBlock>();
		block.SetParent(mBlockParent);
		block.areaSelect = areaSelect;
		return block;
	}

	public void UpdateBorder() {
		if (mBorder == null) {
			
			GameObject borderParentObj = new GameObject("Borders");
			
			Transform t = borderParentObj.transform;
			t.parent = cachedTrans;
			t.localPosition = new Vector3(0.0f, 0.0f, 0f);

			mBorder = borderParentObj.AddComponent<ServerMapBorder>();
			mBorder.borderMaterial = borderMaterial;
			mBorder.cornerTopLeft = cornerTopLeft;
			mBorder.cornerBottomLeft = cornerBottomLeft;
			mBorder.borderOffsetInPixels = borderOffsetInPixels;
			mBorder.cornerOffsetInPixels = cornerOffsetInPixels;
			mBorder.designResolution = designResolution;
		}

		mBorder.bound = CalculateBorderBound();
	}

	/// <summary>
	/// Returns (centre x, centre y, width, height). With servers present, it spans the positions of
	/// blocks 0 through the block of the last server, plus one block and cameraExtention on each
	/// side. For example, block x positions from -10 to 10 with blockSize.x=10 give a width of
	/// 20+10+0.4=30.4. With no servers, it is (0,0) plus mapSize blocks of extent.
	/// </summary>
	public Vector4 CalculateBorderBound() {
		Vector2 mapSizeInWorldSpace = ServerMapUtils.blockSize*mapSize;
		Vector4 bound = new Vector4(0, 0, mapSizeInWorldSpace.x, mapSizeInWorldSpace.y);
		int serverCount = Singleton<ServerMapDataMgr>.Instance.GetServerCount();
		if (serverCount > 0) {
			int blockCount = ServerMapUtils.GetBlockOfServer(serverCount)+1;

			Vector3 mini = new Vector3(float.MaxValue, float.MaxValue, 0f);
			Vector3 maxi = new Vector3(float.MinValue, float.MinValue, 0f);
			for (int i = 0; i < blockCount; ++i) {
				Vector3 blockPos = ServerMapUtils.GetBlockPos(i);
				mini = Vector3.Min(mini, blockPos);
				maxi = Vector3.Max(maxi, blockPos);
			}
			Vector3 center = (mini+maxi)*0.5f;
			Vector3 disp = maxi-mini;
			float width = disp.x+ServerMapUtils.blockSize.x+cameraExtention*2.0f;
			float height = disp.y+ServerMapUtils.blockSize.y+cameraExtention*2.0f;
			
			bound = new Vector4(center.x, center.y, width, height);
		}
		return bound;
	}

	/// <summary>
	/// Servers whose block is outside the map or has no loaded tile are skipped, and
	/// UpdateServerView shows them once their block is loaded.
	/// </summary>
	public void ShowServerInfos(ServerInfo[] infoArray) {
		for (int i = 0, iEnd = infoArray.Length; i < iEnd; ++i) {
			int serverID = infoArray[i].mapID;
			int blockID = ServerMapUtils.GetBlockOfServer(serverID);
			if (!ServerMapUtils.IsBlockInMapScope(blockID, mapSize)) {
				continue;
			}

			ServerBlock block = GetServerBlock(blockID);
			if (!block) {
				continue;
			}
			block.ShowServerInfo(infoArray[i]);
		}
	}

	/// <summary>
	/// Linear scan of the pool that returns null for blocks not loaded. mBlocks must already exist.
	/// </summary>
	public ServerBlock GetServerBlock(int blockID) {
		for (int i = 0, iEnd = mBlocks.Length; i < iEnd; ++i) {
			if (mBlocks[i].blockID == blockID) {
				return mBlocks[i];
			}
		}
		return null;
	}

	void UpdateBlocks(Vector3 camPos) {

		if (viewSize == 0) {
			return;
		}

		// Rounds to the nearest block coordinate, symmetric about zero. For example, camPos.x=14
		// with blockSize.x=10 gives (int)1.9=1, and -14 gives (int)-1.9=-1.
		int curCenterX = (int)(camPos.x / ServerMapUtils.blockSize.x + Mathf.Sign(camPos.x) * 0.5f);
		int curCenterY = (int)(camPos.y / ServerMapUtils.blockSize.y + Mathf.Sign(camPos.y) * 0.5f);
		if (curCenterX == mCenterX && curCenterY == mCenterY) {
			return;
		}
		mCenterX = curCenterX;
		mCenterY = curCenterY;

		mToShow.Clear();
		mToSet.Clear();

		// mToShow starts as the centre plus its neighbours within viewSize. Tiles already showing
		// one of those IDs keep it and that ID is dropped from mToShow. Every other tile is free
		// for reuse.
		int curCenterBlockID = ServerMapUtils.GetBlockIDByCoordinate(curCenterX, curCenterY);
		mToShow.Add(curCenterBlockID);

		// update blocks shown on screen
		int[] neighbours = ServerMapUtils.GetNeighborsOfBlock(curCenterBlockID, viewSize);
		mToShow.UnionWith(neighbours);
		for (int i = 0, iEnd = mBlocks.Length; i < iEnd; ++i) {
			if (!mToShow.Contains(mBlocks[i].blockID)) {
				mToSet.Add(mBlocks[i]);
			}
			else {
				mToShow.Remove(mBlocks[i].blockID);
			}
		}
		// The pool must hold at least as many free tiles as leftover IDs, or mToSet[index] runs
		// out of range. Free tiles beyond that keep their old ID and position.
		var e = mToShow.GetEnumerator();
		int index = 0;
		while (e.MoveNext()) {
			int blockID = e.Current;
			mToSet[index].blockID = blockID;
			mToSet[index].SetPosition(ServerMapUtils.GetBlockPos(blockID));
			mToSet[index].SetVisible(ServerMapUtils.IsBlockInMapScope(blockID, mapSize));
			mToSet[index].UpdateSelectArea(mSelectAreas);
			++index;
		}

		UpdateServerView();
	}

	/// <summary>
	/// Checks area slots 1..7 of each loaded tile. Server IDs outside 1..serverCount are ignored.
	/// Cached infos are shown at once, and the missing ones are sent in one request.
	/// </summary>
	public void UpdateServerView() {
		if (mBlocks == null) {
			return;
		}

		int serverCount = Singleton<ServerMapDataMgr>.Instance.GetServerCount();
		if (serverCount < 1) {
			return;
		}

		int blockCount = mBlocks.Length;
		int areaCount = 7;
		mTmpServerIDs.Clear();
		for (int i = 0; i < blockCount; ++i) {
			ServerBlock b = mBlocks[i];
			if (!b)  {
				continue;
			}
			for (int j = 0; j < areaCount; ++j) {
				int id = ServerMapUtils.GetServerID(b.blockID, j+1);
				if (id < 1 || id > serverCount) {
					continue;
				}
				ServerInfo? info = Singleton<ServerMapDataMgr>.Instance.GetServerInfo(id);
				if (!info.HasValue) {
					mTmpServerIDs.Add(id);
				}
				else {
					b.ShowServerInfo(info.Value);
				}
			}
		}
		if (mTmpServerIDs.Count > 0) {
			SendServerInfoReq(mTmpServerIDs.ToArray());
		}
	}

	void UpdateBlockView() {
		if (mBlocks == null) {
			return;	
		}

		for (int i = 0, iEnd = mBlocks.Length; i < iEnd; ++i) {
			bool isVisible = ServerMapUtils.IsBlockInMapScope(mBlocks[i].blockID, mapSize);
			mBlocks[i].SetVisible(isVisible);
		}
	}

	public void SendServerInfoReq(int[] serverIDs) {
		if (serverIDs == null || serverIDs.Length == 0) { 
			return;
		}

		
		if (swf2D.xLuaEnv == null) {
			return;
		}

		// Lua tables are 1-based, so the ID at index i goes to key i+1.
		LuaTable tb = swf2D.xLuaEnv.NewTable();
		for (int i = 0; i < serverIDs.Length; ++i) {
			tb.Set<int, int>(i+1, serverIDs[i]);
		}
		LuaSendServerInfoReq SendServerInfoReq = LuaMessageWrapper.Instance.GetLuaFunction<LuaSendServerInfoReq>(LuaMessageID.SendServerInfoReq);
		if(SendServerInfoReq != null){
			SendServerInfoReq(tb);
		}

	}

	public void SelectServer(int serverID, Color? c = null) {
		int blockID = ServerMapUtils.GetBlockOfServer(serverID);
		int areaID = ServerMapUtils.GetBlockAreaOfServer(serverID);
		SelectBlockArea(blockID, areaID, c);
	}

	public void UnselectServer(int serverID) {
		int blockID = ServerMapUtils.GetBlockOfServer(serverID);
		int areaID = ServerMapUtils.GetBlockAreaOfServer(serverID);
		UnselectBlockArea(blockID, areaID);
	}

	/// <summary>
	/// A block area can be split into pieces across several blocks, each a pair of block ID and
	/// combined area ID. Each piece inside the map is recorded even if its block has no tile, so
	/// UpdateBlocks applies it when that block loads.
	/// </summary>
	public void SelectBlockArea(int blockID, int areaID, Color? c = null) {
		var e = ServerMapUtils.GetBlockAreaDebris(blockID, areaID);
		foreach (var v in e) {
			int bID = v.x;
			if (!ServerMapUtils.IsBlockInMapScope(bID, mapSize)) {
				continue;
			}
			
			HashSet<int> areas;
			if (!mSelectAreas.TryGetValue(bID, out areas)) {
				areas = new HashSet<int>();
				mSelectAreas.Add(bID, areas);
			}
			int combID = v.y;
			areas.Add(combID);

			ServerBlock b = GetServerBlock(bID);
			if (b != null) {
				b.SelectArea(combID, c);
			}
		}
	}

	/// <summary>
	/// Drops a block's entry once its last area is removed, so UpdateSelectArea then clears that
	/// tile completely.
	/// </summary>
	public void UnselectBlockArea(int blockID, int areaID) {
		var e = ServerMapUtils.GetBlockAreaDebris(blockID, areaID);
		foreach (var v in e) {
			int bID = v.x;
			if (!ServerMapUtils.IsBlockInMapScope(bID, mapSize)) {
				continue;
			}

			HashSet<int> areas;
			if (!mSelectAreas.TryGetValue(bID, out areas)) {
				continue;
			}

			int combID = v.y;
			areas.Remove(combID);
			if (areas.Count == 0) {
				mSelectAreas.Remove(bID);
			}
			
			ServerBlock b = GetServerBlock(bID);
			if (b != null) {
				b.UnselectArea(combID);
			}
		}
	}

	/// <summary>
	/// Entries for blocks with no loaded tile have nothing to remove, but they are still cleared
	/// with the rest.
	/// </summary>
	public void UnselectAllAreas() {
		var e = mSelectAreas.GetEnumerator();
		while (e.MoveNext()) {
			int blockID = e.Current.Key;
			ServerBlock b = GetServerBlock(blockID);
			if (b == null) {
				continue;
			}
			
			HashSet<int> areas = e.Current.Value;
			var e2 = areas.GetEnumerator();
			while (e2.MoveNext()) {
				int areaID = e2.Current;
				b.UnselectArea(areaID);
			}
		}
		mSelectAreas.Clear();
	}

	void OnCameraPosChanged(Vector3 camPos) {
		UpdateBlocks(camPos);
	}
}
