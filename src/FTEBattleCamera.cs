/*
 * Exposes a method that tells the tutorial manager to stop the camera from following.
 */
using UnityEngine;
using UnityEngine.Events;

public class FTEBattleCamera : MonoBehaviour
{
	public void StopFollowCamera()
	{
		TutorialMgr.getInstance().SetCameraStopFollow();
	}
}
