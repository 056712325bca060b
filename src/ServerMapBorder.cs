using UnityEngine;

/// <summary>
/// The frame drawn round the server map: the bound (centre x, y and width, height in world units, as
/// ServerMap.CalculateBorderBound gives it) and the materials and pixel offsets of its edges and corners.
/// </summary>
public class ServerMapBorder : MonoBehaviour
{
    public Vector4 bound;
    public Material borderMaterial;
    public Material cornerTopLeft;
    public Material cornerBottomLeft;
    public int borderOffsetInPixels;
    public int cornerOffsetInPixels;
    public Vector2 designResolution;
}
