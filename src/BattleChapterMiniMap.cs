/*
 * Draws a grid mini-map. Set sizes the grid and allocates per-cell buffers, SetNode fills one cell
 * at a time, and Refresh turns the cells into a black-and-white visibility mask on the range
 * quad's material plus one mesh of coloured icon quads. Cell index k means row k / width (bottom
 * row first) and column k % width in the node array, the anchors, the mask pixels and the icon
 * quads alike, so all four stay aligned. Refresh does nothing until Set has succeeded. Clear runs
 * on destroy or when Set gets a size below 1; it frees the generated objects and drops the
 * buffers.
 */
using System;
using UnityEngine;

public class BattleChapterMiniMap : MonoBehaviour {
	public int width{ get { return this._width; } }
	public int height{ get { return this._height; } }

	public GameObject rangeQuad;
	public Material iconMaterial;
	public Camera camera;

	[HideInInspector]
	public Color iconColorActive;
    [HideInInspector]
    public Color iconColorInactive;
	[HideInInspector]
	public float iconSizeThreshold = 0.16f;

	private int _width;
	private int _height;

	private BattleChapterMiniMapNode[] nodeArray;
	private Mesh iconMesh;
	private GameObject icon;
	/// <summary>
	/// Cell centres in the range quad's local space, where the quad spans -0.5 to 0.5 on x and y.
	/// </summary>
	private Vector3[] anchors;

	private Texture2D maskTexture;
	private Color[] maskColor;

    /// <summary>
    /// Mesh buffers are sized in Set for four vertices and six triangle indices per cell, and every
    /// Refresh reuses them.
    /// </summary>
    private Vector3[] vertices;
    private Color[] colors;
    private int[] trianges;
    private Vector2[] uvs;

	public BattleChapterMiniMapNode[] GetNodeArray() {
		return this.nodeArray;
	}

	void Awake() {
		this.camera.rect = GameUtils.GetRealMiniMapRect(false);
	}

	void OnDestroy() {
		this.Clear();
	}

	public void Refresh() {
		if (this.nodeArray == null) {
			return;
		}

		this.UpdateMaskGrid();
		this.RecreateIconMesh();
	}

	private void RecalculateRange () {
		if (this.rangeQuad == null) {
			DebugUtils.LogError("Range square not assigned.");
			return;
		}

		var filter = this.rangeQuad.GetComponentInChildren<MeshFilter>();
		var mesh = filter.sharedMesh;
		var verts = mesh.vertices;
		var trans = this.rangeQuad.transform;

		var k = 0;
		// Each cell is 1/width wide and its anchor sits half a cell in; for width 4 the x values
		// are -0.375, -0.125, 0.125 and 0.375.
		for (var i = 0; i < this._height; i++) {
			var y = -0.5f + 1f / this._height * (i + 0.5f);
			for (var j = 0; j < this._width; j++) {
				var x = -0.5f + 1f / this._width * (j + 0.5f);
				var v = new Vector3(x, y, 0);

				this.anchors[k++] = v;
			}
		}
	}

	/// <summary>
	/// State 0 maps to the inactive colour, 1 to the active colour, and any other value to white.
	/// </summary>
	private Color GetIconColor(int state) {
		var res = Color.white;
		if (state == 0) {
			res = this.iconColorInactive;
		}
		else if (state == 1) {
			res = this.iconColorActive;
		}
		return res;
	}

	private void RecreateIconMesh () {
		if (this.iconMesh == null) {
			this.iconMesh = new Mesh();
		}

		this.iconMesh.Clear();

		var estW = 1f / this._width;
		var estH = 1f / this._height;
		// unit is the icon's half-size: 40% of the smaller cell side, capped at iconSizeThreshold.
		// For a 5 by 4 grid, 1/5 = 0.2 gives 0.08, so each icon covers 80% of a cell's width; a 1
		// by 1 grid would give 0.4, which is capped to 0.16.
		var unit = Mathf.Min(estW, estH) * 0.4f;
        unit = Mathf.Min(unit, this.iconSizeThreshold);

		var vctIndex = 0;
		var triIndex = 0;
		var trans = this.rangeQuad.transform;

		for (var i = 0; i < this.anchors.Length; i++) {
			var node = this.nodeArray[i];
            var type = node.type;
			var anchor = this.anchors[i];

            var color = this.GetIconColor(node.state);
			// Hidden nodes still get a quad, with alpha 0, so each cell keeps its fixed four
			// vertex slots.
			color.a = node.visible ? 1 : 0;

            // Corners go bottom-left, top-left, top-right, bottom-right, matching uvPos 0 to 3 in
            // CalculateUV; positions are converted to world space through the range quad's
            // transform.
            this.vertices[vctIndex] = trans.TransformPoint(new Vector3(anchor.x - unit, anchor.y - unit, 0));
            this.colors[vctIndex] = color;
			this.uvs[vctIndex++] = this.CalculateUV(type, 0);

            this.vertices[vctIndex] = trans.TransformPoint(new Vector3(anchor.x - unit, anchor.y + unit, 0));
            this.colors[vctIndex] = color;
			this.uvs[vctIndex++] = this.CalculateUV(type, 1);

            this.vertices[vctIndex] = trans.TransformPoint(new Vector3(anchor.x + unit, anchor.y + unit, 0));
            this.colors[vctIndex] = color;
			this.uvs[vctIndex++] = this.CalculateUV(type, 2);

            this.vertices[vctIndex] = trans.TransformPoint(new Vector3(anchor.x + unit, anchor.y - unit, 0));
            this.colors[vctIndex] = color;
			this.uvs[vctIndex++] = this.CalculateUV(type, 3);

			// i << 2 is i * 4, the first of this cell's four vertices; the triangles (0,1,2) and
			// (0,2,3) together cover the quad.
			var startVctIdx = i << 2;
			this.trianges[triIndex++] = startVctIdx;
			this.trianges[triIndex++] = startVctIdx + 1;
			this.trianges[triIndex++] = startVctIdx + 2;
			this.trianges[triIndex++] = startVctIdx;
			this.trianges[triIndex++] = startVctIdx + 2;
			this.trianges[triIndex++] = startVctIdx + 3;
		}

		this.iconMesh.vertices = this.vertices;
		this.iconMesh.colors = this.colors;
		this.iconMesh.triangles = this.trianges;
		this.iconMesh.uv = this.uvs;

		MeshFilter filter;
		MeshRenderer render;

		// The icon object is created once, as a child on the mini-map's own layer, and reused
		// until Clear destroys it.
		if (!this.icon) {
			this.icon = new GameObject("icon");
			this.icon.transform.parent = this.transform;
			this.icon.layer = this.gameObject.layer;
			filter = this.icon.AddComponent<MeshFilter>();
			render = this.icon.AddComponent<MeshRenderer>();
		}
		else {
			filter = this.icon.GetComponent<MeshFilter>();
			render = this.icon.GetComponent<MeshRenderer>();
		}

		filter.sharedMesh = this.iconMesh;
		render.sharedMaterial = this.iconMaterial;
	}

	/// <summary>
	/// Picks a cell of a 4 by 4 icon atlas, each cell a quarter of the texture. MyShip uses column
	/// 3, row 0; any other type t uses column (t-1) % 3 and row (t-1) / 3, so type 5 gives the base
	/// (0.25, 0.25). uvPos 2 and 3 add a quarter to x, and uvPos 1 and 2 add a quarter to y.
	/// </summary>
	private Vector2 CalculateUV(int type, int uvPos) {
		float baseX;
		float baseY;

		if (type == (int)ChapterEvent.MyShip) {
			baseX = 3 / 4f;
			baseY = 0;
		}
		else {
			var index = type - 1;
			var indexHori = index % 3;
			var indexVert = index / 3;

			baseX = indexHori / 4f;
			baseY = indexVert / 4f;
		}

		var x = uvPos >= 2 ? baseX + 1 / 4f : baseX;
		var y = (uvPos == 0 || uvPos == 3) ? baseY : baseY + 1 / 4f;

		return new Vector2(x, y);
	}

	private void Clear() {
		// Destroy is used while playing and DestroyImmediate in edit mode.
		if (Application.isPlaying) {
			Destroy(this.icon);
			Destroy(this.iconMesh);
			Destroy(this.maskTexture);
		}
		else {
			DestroyImmediate(this.icon);
			DestroyImmediate(this.iconMesh);
			DestroyImmediate(this.maskTexture);
		}

		// With nodeArray null, Refresh returns early. Because _width and _height are kept, the
		// next Set reallocates even if the size is unchanged.
		this.nodeArray = null;
		this.anchors = null;

		this.maskColor = null;

		this.vertices = null;
	    this.colors = null;
	    this.trianges = null;
	    this.uvs = null;
	}

	public bool Set (int width, int height) {
		// Returns false without doing any work when the size is unchanged and buffers exist; it
		// returns true only after a fresh allocation.
		if (width == this._width && height == this._height && this.nodeArray != null) {
			return false;
		}

		this._width = width;
		this._height = height;

		// A size below 1 is still stored, but everything is cleared and false is returned.
		if (width < 1 || height < 1) {
			this.Clear();
			return false;
		}

		this.nodeArray = new BattleChapterMiniMapNode[this._width * this._height];
		this.anchors = new Vector3[this._width * this._height];

		// The old mask texture is freed before a new one of the new size replaces it.
		if (this.maskTexture) {
			if (Application.isPlaying) {
				Destroy(this.maskTexture);
			}
			else {
				DestroyImmediate(this.maskTexture);
			}
		}
		this.maskTexture = new Texture2D(this._width, this._height);
		// Point filtering with clamping keeps each cell a hard-edged block of one mask pixel.
		this.maskTexture.filterMode = FilterMode.Point;
		this.maskTexture.wrapMode = TextureWrapMode.Clamp;

		this.maskColor = new Color[this._width * this._height];

		// Fills the anchors allocated above, using the _width and _height already stored.
		this.RecalculateRange();

		//创建mesh
		var vectornum = this.anchors.Length * 4;
	    this.vertices = new Vector3[vectornum];
	    this.colors = new Color[vectornum];
	    this.trianges = new int[this.anchors.Length * 6];
	    this.uvs = new Vector2[vectornum];
		
		return true;
	}

	private void UpdateMaskGrid () {
		// Invisible cells are black and visible ones white, one colour per texel in cell order;
		// Apply uploads them before the texture is bound as _MaskTex.
		for (int i = 0, l = this.nodeArray.Length; i < l; i++) {
            this.maskColor[i] = !this.nodeArray[i].visible ? Color.black : Color.white;
		}

		this.maskTexture.SetPixels(this.maskColor);
		this.maskTexture.Apply();

		this.rangeQuad.renderer.sharedMaterial.SetTexture("_MaskTex", this.maskTexture);
	}

	/// <summary>
	/// Only stores the node; nothing is drawn until Refresh. visible defaults to false here,
	/// whereas the manager's SetData defaults it to true.
	/// </summary>
	public void SetNode (int index, int type, int state, bool visible=false) {
		if (this.nodeArray == null) {
			DebugUtils.LogError("Init battle chapter mini map size first.");
			return;
		}

		// An index outside the grid is logged and ignored.
		if (index < 0 || index >= this.nodeArray.Length) {
			DebugUtils.LogError(string.Format("Set node index out of range, index = {0}, range = [0, {1}]",
				index, this.nodeArray.Length));
			return;
		}

		var node = new BattleChapterMiniMapNode() {
			type = type,
			state = state,
			visible = visible,
		};
        this.nodeArray[index] = node;
	}
}
