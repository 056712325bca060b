/*
 * Owns the single mini-map instance. OpenMiniMap instantiates the bundle prefab or, if a mini-map
 * already exists, clears it. Set, SetData and RefreshMiniMap then forward to it, and each does
 * nothing while no mini-map exists.
 */
using UnityEngine;

public class BattleChapterMiniMapMgr : Singleton<BattleChapterMiniMapMgr> {
	public BattleChapterMiniMap MiniMap { get; private set; }
	public int Width { get; private set; }
	public int Height { get; private set; }

	GameObject mapGo;

	public void OpenMiniMap() {
		if (this.MiniMap) {
			// A 0 by 0 size makes the mini-map clear its buffers, so the next Set starts from
			// scratch.
			this.MiniMap.Set(0, 0);
			return;
		}

		var minimapPrefab = BundleManager.Instance.GetObject("BattleChapterMiniMap");
		
		if (minimapPrefab) {
			this.mapGo = GameObject.Instantiate(minimapPrefab) as GameObject;
			this.MiniMap = this.mapGo.GetComponentInChildren<BattleChapterMiniMap>();
		}
	}

	public void CloseMiniMap() {
		if (this.mapGo) {
			GameObject.Destroy(this.mapGo);
			this.MiniMap = null;
		}
	}

	public void Set(int width, int height) {
		if (this.MiniMap) {
			this.Width = width;
			this.Height = height;
			this.MiniMap.Set(width, height);
		}
	}

	public void SetData (int index, int chapterEvent, int state = 1, bool visible = true) {
		if (this.MiniMap) {
			this.MiniMap.SetNode(index, chapterEvent, state, visible);
		}
	}
	
	public void RefreshMiniMap() {
		if (this.MiniMap) {
			this.MiniMap.Refresh();
		}
	}
}
