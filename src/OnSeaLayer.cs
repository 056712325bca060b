/*
 * Builds one list of tile positions for each of three named layer objects under this sea object.
 * Each child's world X and Z are converted to tile coordinates. GetLayer builds the lists on first
 * use if Awake has not run yet.
 */
using MapEditor;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 此脚本挂在海洋物件上
/// </summary>
public class OnSeaLayer : MonoBehaviour {
    private List<List<STilePos>> layers = null;

    private void Awake()
    {
        InitValue();
    }

    public void InitValue()
    {
        layers = new List<List<STilePos>>();
        for (int i = 0; i < 3; i++)
        {
            // A list is added even when the layer object is missing, so the result always has
            // three entries.
            layers.Add(new List<STilePos>());
            string name = IslandDefaultType.GetLayerName(i);
            Transform trans = gameObject.transform.FindChild(name);
            if (trans != null)
            {
                foreach (Transform item in trans)
                {
                    Vector2 pos = new Vector2(item.position.x, item.position.z);
                    layers[i].Add(TilePostion.OffWPostoTPos(pos));
                }
            }
        }
    }

    public static string GetLayerName(int index)
    {
        // Index 0 gives "layer001" and index 2 gives "layer003".
        return string.Format("layer{0:D3}", index + 1);
    }

    public List<List<STilePos>> GetLayer()
    {
        if (this.layers == null)
            this.InitValue();
        return this.layers;
    }
}
