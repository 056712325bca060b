using UnityEngine;

public class TestAutoScale : MonoBehaviour {
    Transform tf;
	// Use this for initialization
	void Start () {
        tf = transform;	
	}
	
	// Update is called once per frame
	void Update () {
        // Scale ramps from 0 to nearly 1 each second, then snaps back to 0, e.g. at time 3.25 the
        // scale is 0.25.
        tf.localScale= Vector3.one * (Time.time - Mathf.FloorToInt(Time.time));
	}
}
