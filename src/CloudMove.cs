/*
 * Moves the object along its local right axis every frame, and records whether it is shown and
 * when it was last disabled.
 */
using UnityEngine;

public class CloudMove : MonoBehaviour
{
	public float speed;
	public float startDisableTime;
	public bool isShow;
    public Transform myTransform;
	
    void Awake()
    {
        myTransform = transform;
    }
    
    void Update()
    {
        // speed is in units per frame, not per second, because it is not multiplied by
        // Time.deltaTime.
        myTransform.Translate(Vector3.right * speed);
    }

    void OnDisable()
    {
        this.isShow = false;
        this.startDisableTime = Time.time;
    }

    void OnEnable()
    {
        this.isShow = true;
    }
}
