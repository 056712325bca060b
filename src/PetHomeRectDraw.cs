/*
 * Holds a pet habitat position and a four-corner array created on Awake.
 */
using UnityEngine;
public class PetHomeRectDraw : MonoBehaviour {

    public Vector3 PetHomePos;

    public Vector3[] PetHomeRect;
	void Awake () {
        this.PetHomeRect = new Vector3[4];
	}
}
