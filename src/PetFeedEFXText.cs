/*
 * When its animation ends, destroys its parent if named PetFeedAddExpEFXMain, otherwise only
 * deactivates the parent.
 */
using UnityEngine;

public class PetFeedEFXText : MonoBehaviour 
{
	void OnAnimationEnd ()
    {
        if (transform.parent.gameObject.name == "PetFeedAddExpEFXMain")
        {
            Destroy(transform.parent.gameObject);
        }
        else
        {
            transform.parent.gameObject.SetActive (false);
        }
	}
}
