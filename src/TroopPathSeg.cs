/*
 * Holds one path point in 2D and 3D with a length.
 */
using UnityEngine;

public class TroopPathSeg
{
    public Vector2 Pos;

    public Vector3 Pos3D;

    public float Length = 0;
}
