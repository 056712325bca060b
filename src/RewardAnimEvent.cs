/*
 * Animation event handler that, when the animation ends, asks the MapGetReward on its grandparent
 * object to show the reward.
 */
using UnityEngine;

public class RewardAnimEvent : MonoBehaviour {
	
	public RewardAnimEvent()
	{
		
	}
	
	private void AnimEnd()
	{
		GameObject parent = transform.parent.parent.gameObject;
		MapGetReward reward = parent.GetComponent<MapGetReward>();
		
		reward.ShowGetReward();
	}
}
