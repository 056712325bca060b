/*
 * Keeps a width and height for a rectangle placed on a GameObject.
 */
using UnityEngine;
using MapEditor;

/// <summary>
/// 矩形显示控制，加在一个gameobject 上
/// </summary>
public class RectDraw : MonoBehaviour {

    public float w, h;

    public Vector3 GetPos(int i) {
        return Vector3.zero;
    }
}
