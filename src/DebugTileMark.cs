/*
 * Draws a one-unit cube gizmo in the chosen color at this object's position in the editor, whether
 * or not it is selected.
 */
using UnityEngine;

public class DebugTileMark : MonoBehaviour {
    public Color color;

    public void OnDrawGizmosSelected()
    {
        Gizmos.color = color;
        Vector3 v = gameObject.transform.position;
        Vector3 size = new Vector3(1, 1, 1);
        Gizmos.DrawCube(v, size);
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = color;
        Vector3 v = gameObject.transform.position;
        Vector3 size = new Vector3(1, 1, 1);
        Gizmos.DrawCube(v, size);
    }


}
