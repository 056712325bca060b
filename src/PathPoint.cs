/*
 * Component that only stores an array of positions as a public field.
 */
using UnityEngine;

public class PathPoint : MonoBehaviour {
    public Vector3[] points;
}
