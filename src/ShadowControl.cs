using UnityEngine;

public class ShadowControl : MonoBehaviour
{
	bool cashShadow, receiveShadow;
	MeshRenderer mr;
	// Use this for initialization
	void Start ()
	{
		mr = GetComponent<MeshRenderer> ();  	
		if (mr) {
			// Saved once here, so SetShadow(true) restores these values instead of forcing shadows
			// on.
			cashShadow = mr.castShadows;
			receiveShadow = mr.receiveShadows;		
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	public void SetShadow (bool hasShadow) {
		//set if it has mesh render
		if (mr) {
			if (hasShadow) {
				mr.castShadows = cashShadow;
				mr.receiveShadows = receiveShadow;
			} else {
				mr.castShadows = false;
				mr.receiveShadows = false;
			}
		}
		// control its child
		foreach(Transform i in transform) {
			// Only direct children are checked, so a child without ShadowControl blocks the change
			// from reaching its descendants.
			ShadowControl mrc =	i.gameObject.GetComponent<ShadowControl> ();
			if(mrc)
				mrc.SetShadow (hasShadow);
		}
	}
		
}
