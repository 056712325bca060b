/*
 * Holds the single camera manager that moves the APCamera object between holders for three camera
 * types: browser paths in the scene, a free holder, and attach points on carrier objects tagged
 * Carrier. Init must run before SwitchToCamera, since it finds the camera and the carrier list.
 * Shake and Update together wobble the camera in follow mode; Update has to be called every frame
 * for the wobble to progress and be undone.
 */
using UnityEngine;

public enum tCameraType{
	tCameraNone = 0,
	tCameraFree,
	tCameraBrower,
	tCameraFollow,
};

//class for manage all action for all camera
public class CameraMgr {
	GameObject camHolder;
	GameObject cameraInst;

    private GameObject[] m_allCarrier;
    private int m_idxCarrierCameraOn;
    private int m_curBrowerCameraIdx;
    private string m_curBrowerCameraPath;
	//selected camera 
	private tCameraType m_cameraTypeSelect = tCameraType.tCameraBrower;
	
	//-----------define stucture for keep shake data ------
	private struct tShakeData{
		public float timeDelta;
		public bool inShake;
	};

	private tShakeData m_shakeData;

	//------------instance section ---------
	static CameraMgr m_instance;

	static CameraMgr(){
	}
	
	public static CameraMgr getInstance(){
		if(m_instance == null)
			m_instance =new CameraMgr();

		return m_instance;
	}

	//------ function section -------
	public void Init(){
		m_shakeData.inShake = false;
		m_shakeData.timeDelta = 0;

        // Each Init toggles the index between 0 and 1, starting with 1 from the default 0, so
        // successive calls alternate between the two browser paths.
        m_curBrowerCameraIdx = (m_curBrowerCameraIdx + 1) % 2;
	    if(m_curBrowerCameraIdx == 0)
	        m_curBrowerCameraPath = "CameraGroup/camera_PATH/Camera003/Dummy_Camera_1";
        else
            m_curBrowerCameraPath = "CameraGroup/camera_path2/Camera002/Dummy_02";
		cameraInst = GameObject.Find("APCamera");

		cameraInst.transform.parent = GameObject.Find("CameraGroup").transform;

        m_allCarrier = GameObject.FindGameObjectsWithTag("Carrier");
	    m_idxCarrierCameraOn = 0;
	}
	
	public void Shake(){
		// Only the follow camera shakes, and a shake already running is not restarted.
		if(m_cameraTypeSelect != tCameraType.tCameraFollow)
			return ;
		
		if(!m_shakeData.inShake){
			m_shakeData.inShake = true;
			m_shakeData.timeDelta = 0;
		}
	}
	
	/// <summary>
	/// Sum of all pitch applied so far, so the end of the shake can rotate it back in one step.
	/// </summary>
	float totalShakeDelta = 0;
	public bool Shakeing(){
		m_shakeData.timeDelta += Time.deltaTime;
		if(m_shakeData.timeDelta > 0.2f){
			m_shakeData.inShake = false;
			// After 0.2 s the summed pitch is undone, restoring the camera's angle from before the
			// shake.
			cameraInst.transform.Rotate(-totalShakeDelta,0,0,Space.World);
			totalShakeDelta = 0;
			return true;
		}
		
		// At 60 rad/s the wobble cycles about every 0.1 s; at t = 0.016 s the step is sin(0.96),
		// about 0.82 degrees.
		float angle = Mathf.Sin(m_shakeData.timeDelta * 60f);
		totalShakeDelta += angle;
		cameraInst.transform.Rotate(angle,0,0,Space.World);
		
		return false;
	}
	
	
	public void Update(){
		if(m_shakeData.inShake){
			Shakeing();
		}
	}
	
	public tCameraType getCurrentCamType(){
		return m_cameraTypeSelect;
	}

	public void SwitchToCamera(tCameraType typeOfCam){
		switch(typeOfCam){
		case tCameraType.tCameraBrower:
            camHolder = GameObject.Find(m_curBrowerCameraPath);
			cameraInst.transform.parent = camHolder.transform;
			cameraInst.transform.localPosition = new Vector3(0,0,0);
            // The two browser paths use different local yaw, 90 or 180, chosen by the index set in
            // Init.
            if (m_curBrowerCameraIdx == 0)
                    cameraInst.transform.localEulerAngles = new Vector3(0, 90, 0);
            else
                    cameraInst.transform.localEulerAngles = new Vector3(0, 180, 0);
			cameraInst.camera.fieldOfView = 80;
			m_cameraTypeSelect = tCameraType.tCameraBrower;
            break;
		case tCameraType.tCameraFree:
            camHolder = GameObject.Find("CameraFree");
			cameraInst.transform.parent = camHolder.transform;
			cameraInst.transform.localPosition = new Vector3(0,0,0);
			cameraInst.transform.localEulerAngles = new Vector3(0,0,0);
			cameraInst.camera.fieldOfView = 80;
			m_cameraTypeSelect = tCameraType.tCameraFree;			
            break;
		case tCameraType.tCameraFollow:
            Transform camAttachPoint = FindNextOnboardCamera();
		     // With no usable carrier, the camera falls back to free mode.
		     if(camAttachPoint == null || camAttachPoint.gameObject == null)
		     {
		         SwitchToCamera(tCameraType.tCameraFree);
                 m_cameraTypeSelect = tCameraType.tCameraFree;
		         return ;
		     }
		     cameraInst.transform.parent = camAttachPoint;
		     cameraInst.transform.localPosition = new Vector3(0, 0, 0);
		     cameraInst.transform.localEulerAngles = new Vector3(270, 180, 0);
             m_cameraTypeSelect = tCameraType.tCameraFollow;
			break;
		}
	}

    /// <summary>
    /// May return null when the current carrier slot was cleared by
    /// OnChangeOnBoardCameraOnDestroyed.
    /// </summary>
    public GameObject getCurrentAttachObj()
    {
        return m_allCarrier[m_idxCarrierCameraOn];
    }

    //when current attched object is destroyed, Notify Onboard camera to find the newest one
    public void OnChangeOnBoardCameraOnDestroyed()
    {
        if (m_cameraTypeSelect != tCameraType.tCameraFollow)
            return;
        // Clearing the slot makes the ring search skip it; if every slot is null, the switch falls
        // back to free.
        m_allCarrier[m_idxCarrierCameraOn] = null;
        SwitchToCamera(tCameraType.tCameraFollow);
    }

    private Transform FindNextOnboardCamera()
    {
        DebugLog.getInstance().Print("current carrier number = " + m_allCarrier.Length);
        // Integer Range excludes 2, so this is 0 or 1 and picks between the two Apache cameras.
        int defaultAttachPointIdx = UnityEngine.Random.Range(0, 2);
        DebugLog.getInstance().Print("Random cam is " + defaultAttachPointIdx);

        // Walks the carriers as a ring after the current one. With 4 carriers and current
        // index 2 it checks 3, 0, 1, 2. The current one is tried last, so a single carrier is
        // found.
        for (int i = m_idxCarrierCameraOn + 1; i <= m_idxCarrierCameraOn + m_allCarrier.Length; ++i)
        {
            int idx = i % m_allCarrier.Length;
            GameObject aircarrier = m_allCarrier[idx];
            if (aircarrier == null)
                continue;
            Transform camAttachPoint = null;
            // The carrier model is chosen by name prefix; other names are skipped. If the child
            // path is absent, Find returns null, the index is still updated, and the caller falls
            // back to free mode.
            if (aircarrier.name.StartsWith("Apache"))
            {
                if (defaultAttachPointIdx == 0)
                    camAttachPoint = aircarrier.transform.Find("ah-6/Camera_01");
                else
                    camAttachPoint = aircarrier.transform.Find("ah-6/Camera_02");
            }
            else if (aircarrier.name.StartsWith("Hammer"))
            {
                camAttachPoint = aircarrier.transform.Find("hmmwv/Object003/Camera_01");
            }
            else if (aircarrier.name.StartsWith("M1new"))
            {
                camAttachPoint = aircarrier.transform.Find("Object081/Object172/Camera_02");
            }
            else
                continue;
            DebugLog.getInstance().Print("Find camera of :" + aircarrier.name);
            m_idxCarrierCameraOn = idx;
            return camAttachPoint;
        }
        DebugLog.getInstance().Print("can't find camera on board");
        // Also reached when there are no carriers, since the loop bounds then give zero
        // iterations.
        return null;
    }
  }
