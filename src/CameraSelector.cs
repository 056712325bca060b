/*
 * Starts the camera manager in the camera type set in the inspector and lets a single tap switch
 * cameras. A tap in m_rectFreeAndBrow toggles browser and free, and a tap in m_rectFollowCam
 * switches to follow. Update also forwards to CameraMgr.Update every frame, which drives the
 * shake.
 */
using UnityEngine;

public class CameraSelector : MonoBehaviour {
	

	public int buttonPosX = 350;
    public Rect m_rectFreeAndBrow;
    public Rect m_rectFollowCam;
    //for selected camera
    public tCameraType m_cameraTypeSelect = tCameraType.tCameraBrower;
    
    //---
    private GameObject camHolder;
    private GameObject cameraInst;
    private GameObject[] m_allCarrier;
    private int m_idxCarrierCameraOn;
	
	// Use this for initialization
	void Start () {
		Debug.Log("start camera ins");
		// Init must precede any SwitchToCamera, as it finds the camera and the carriers.
		CameraMgr.getInstance().Init();
		
		if(m_cameraTypeSelect == tCameraType.tCameraBrower){
			CameraMgr.getInstance().SwitchToCamera(tCameraType.tCameraBrower);
			m_cameraTypeSelect = tCameraType.tCameraBrower;
		}else if(m_cameraTypeSelect == tCameraType.tCameraFree){
			CameraMgr.getInstance().SwitchToCamera(tCameraType.tCameraFree);
			m_cameraTypeSelect = tCameraType.tCameraFree;
		}else{
            CameraMgr.getInstance().SwitchToCamera(tCameraType.tCameraFollow);
            m_cameraTypeSelect = tCameraType.tCameraFollow;
		}
	}
	
	// Update is called once per frame
	void Update () {
		CameraMgr.getInstance().Update();
		
		if (SwfInput.touchCount == 1)
        {
            // Only the first frame of a touch counts, so holding a finger does not switch again
            // each frame.
            if (SwfInput.touches[0].phase != TouchPhase.Began)
                return ;
            DebugLog.getInstance().Print("Press pos:" + SwfInput.touches[0].position + " phase = " + SwfInput.touches[0].phase.ToString());
            if(m_rectFreeAndBrow.Contains(SwfInput.touches[0].position))
            {
                // Any type other than browser, including follow, goes to browser on this button.
                if(m_cameraTypeSelect == tCameraType.tCameraBrower)
				{
                    DebugLog.getInstance().Print("Press Free");
					CameraMgr.getInstance().SwitchToCamera(tCameraType.tCameraFree);
				}
				else
                {
                    DebugLog.getInstance().Print("Press Brower");
					CameraMgr.getInstance().SwitchToCamera(tCameraType.tCameraBrower);
                }				
            }
            else if(m_rectFollowCam.Contains(SwfInput.touches[0].position))
            {
                DebugLog.getInstance().Print("Press Follow");
                CameraMgr.getInstance().SwitchToCamera(tCameraType.tCameraFollow);
            }
			// Read back from the manager because a follow request can fall back to free when no
			// carrier camera is found.
			m_cameraTypeSelect = CameraMgr.getInstance().getCurrentCamType();
		}
	}
	
	void OnGUI () {
       
	}
}
