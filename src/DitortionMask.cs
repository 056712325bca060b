/*
 * Empty marker component; its only effect is to require a CameraFacingBillboard on the same
 * GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(CameraFacingBillboard))]
public class DitortionMask : MonoBehaviour {

}
