using UnityEngine;

public class NavTest : MonoBehaviour 
{

	private NavMeshAgent cube;		// The cube that is wandering the screen.
	public Transform target;
	// Use this for initialization
	void Start ()
	{
		cube = this.gameObject.GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(target != null)
		{
			cube.SetDestination(target.position);
		}
	}
}
