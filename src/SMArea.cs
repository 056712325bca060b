using UnityEngine;

/// <summary>
/// One area piece of a server-map block (ServerMapData): its group (0 = the block itself, 1..8 = the piece lying
/// towards a neighbour), its server area (0 = the block's centre), the polygon in block uv space and its mesh.
/// </summary>
[System.Serializable]
public class SMArea
{
    /// <summary>
    /// Room for the area number in the combined id: id = groupID * AREA_RANGE + areaID.
    /// </summary>
    public const int AREA_RANGE = 100;

    public int id;
    public int areaID;
    public int groupID;
    public Vector3 center;
    public Vector2[] uvs;
    public Vector3[] vertices;
    public int[] triangles;

    public static int Combine(int groupID, int areaID)
    {
        return groupID * AREA_RANGE + areaID;
    }

    public static void Separate(int combID, out int groupID, out int areaID)
    {
        groupID = combID / AREA_RANGE;
        areaID = combID % AREA_RANGE;
    }
}
