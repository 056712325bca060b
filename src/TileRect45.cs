/*
 * Draws a diamond-shaped tile rectangle as editor gizmos. It is bright green when selected and
 * dimmed otherwise. The rectangle starts at tile x, y relative to this object and is w by h tiles.
 */
using UnityEngine;
using MapEditor;

/// <summary>
/// 矩形显示控制，加在一个gameobject 上
/// </summary>
public class TileRect45 : MonoBehaviour {
    public int x, y, w, h;

    public void OnDrawGizmosSelected() {
        Gizmos.color = Color.green;
        // On this 45-degree grid x + y must be even, so an odd sum moves y up by one. This writes
        // to the field, so x 3, y 4 becomes y 5 and stays that way.
        if ((x + y) % 2 != 0) {
            y++;
        }

        Vector2 pos2 = TilePostion.RelativeTilePosToRelativeWorldPos45(x, y, 1, 1);
        float xx = pos2.x + transform.position.x;
        // The 2D result's y component is used as a world Z offset.
        float yy = pos2.y + transform.position.z;

        Vector3[] poses = GizmosUtils.GetGizmosRect45(xx, yy, 1, 1, w, h);

        GizmosUtils.GizmosDrawLines(poses);
    }

    public void OnDrawGizmos() {
        Gizmos.color = Color.green / 3;
        // Same parity adjustment as the selected drawing, so both gizmos use the same anchor.
        if ((x + y) % 2 != 0) {
            y++;
        }

        Vector2 pos2 = TilePostion.RelativeTilePosToRelativeWorldPos45(x, y, 1, 1);
        float xx = pos2.x + transform.position.x;
        float yy = pos2.y + transform.position.z;

        Vector3[] poses = GizmosUtils.GetGizmosRect45(xx, yy, 1, 1, w, h);
        GizmosUtils.GizmosDrawLines(poses);
    }
}
