/*
 * Handles an animation callback by finding the AllianceCSAirDropPoint three parents above the
 * anim's transform and asking it to check whether the point should be destroyed.
 */
using UnityEngine;
public class AllianceCSWarPointAnimCallBack : MonoBehaviour
{
	public AllianceCSWarPointAnim anim;

	public void AnimCallBack()
	{
		GameObject target = anim.transform.parent.parent.parent.gameObject;
		if(target != null)
        {
			AllianceCSAirDropPoint dropPoint = target.GetComponent<AllianceCSAirDropPoint>();
			dropPoint.CheckDestroyPoint();
		}
    }

}
