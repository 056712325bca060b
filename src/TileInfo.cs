/*
 * Holds map tile state, with island and reef types starting at -1 and isInit false.
 */
using UnityEngine;

public class TileInfo
{
    public Vector2 pos;
    public int islandType;
    public int reefType;
    public bool isInit;
    public int rotateType;
    public TileInfo(Vector2 position)
    {
        this.pos = position;
        this.islandType = -1;
        this.reefType = -1;
        this.isInit = false;
    }

    public bool CanPutReef()
    {
        // True only when both coordinates are multiples of 8, e.g. (16, 24) but not (16, 20).
        return (this.pos.x % 8) == 0 && (this.pos.y % 8) == 0;
    }
}
