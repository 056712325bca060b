/*
 * Clears a static flag, shared by all instances, on the first Start.
 */
using UnityEngine;

public class LevelListener : MonoBehaviour {

    static bool isFirstStart = true;

	void Start () {
	    
        if (isFirstStart)
        {
            isFirstStart = false;
           
        }
	}
}
