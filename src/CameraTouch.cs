/*
 * Moves and zooms the APCamera from touch input. GameCamera snapshots a camera's starting field of
 * view and pose; both snapshots here wrap the same APCamera. Each frame TouchMgr is updated first.
 * One finger then rotates the camera, and in free mode also drives it, while two fingers zoom
 * relative to the starting field of view.
 */
using UnityEngine;
using Prj303.Control;


struct GameCamera
{
    public GameObject obj;
    public float initFOV;
	public Vector3 initDir;
	public Vector3 initPos;
	public Vector3 initEulerAngle;

	public void Init(GameObject _obj)
	{
		 obj = _obj;
         initFOV = _obj.camera.fieldOfView;
         initDir = _obj.transform.forward;
         initPos = _obj.transform.position;
         initEulerAngle = _obj.transform.localEulerAngles;
	}
}

public class CameraTouch : MonoBehaviour {

	// States
	
    public float sensitivityX=0.01f;
    public float sensitivityY=0.25f;
	public float ZoomSensitivity = 1;
	public float miniFOV = 30;
	public float maxFOV = 90;

	GameCamera FreeCamera = new GameCamera();
	GameCamera FPSCamera = new GameCamera();

    private float totalRotate = 0;
    private float totalDis = 0;

    private Prj303.Control.TouchMgr gTouchMgr; 
    private GameObject BattleLine;

    void Awake()
	{	
        BattleLine = GameObject.Find("CameraGroup/BattleCameraCenterLine");
        if (BattleLine == null)
            Debug.LogError("cant'f find BattleCameraCenterLine");
        }

    // Use this for initialization
    void Start () {
	
		FreeCamera.Init(GameObject.Find("APCamera"));
		FPSCamera.Init(GameObject.Find("APCamera"));

	}

    private void MoveCamera(float rotate, float drive)
    {
        if(CameraMgr.getInstance().getCurrentCamType() == tCameraType.tCameraFollow)
            return ;
        //take care about camera rotate angle limit
        if ((totalRotate < 30 && rotate > 0) || (rotate < 0 && totalRotate > -30))
        {
            totalRotate += rotate*sensitivityX;
            FreeCamera.obj.transform.Rotate(Vector3.up, rotate*sensitivityX, Space.World);
        }
        // Browser mode only allows turning; driving along the BattleCameraCenterLine forward
        // happens in free mode only.
        if(CameraMgr.getInstance().getCurrentCamType() == tCameraType.tCameraBrower)
            return ;
        FreeCamera.obj.transform.Translate(BattleLine.transform.forward * drive * sensitivityY, Space.World);  
   }

    private void ZoomCamera(float scale ) 
    {
        // The pinch scale divides the starting FOV: 60 at scale 2 gives 30, and at scale 0.5 gives
        // 120, clamped to 90. Scale 0 gives infinity, which also clamps to maxFOV.
        float fov = FreeCamera.initFOV / scale;
        fov = Mathf.Clamp(fov, miniFOV, maxFOV);
        FreeCamera.obj.camera.fieldOfView = fov;
    }


    void UpdateMouse()
    {
        if (SwfInput.GetMouseButton(0))
        {
            float mouseXDelta = SwfInput.GetAxis("Mouse X");
            float mouseYDelta = SwfInput.GetAxis("Mouse Y");
            if (mouseXDelta == 0 && mouseYDelta == 0)
                return; 
            MoveCamera(mouseXDelta,mouseYDelta);
        }
        else if (SwfInput.GetMouseButton(1))
        {
            //向前或者向后推
            float mouseYDelta = SwfInput.GetAxis("Mouse X");
            // Horizontal drag feeds the zoom; dividing by 360 turns a small delta into a small
            // scale, which ZoomCamera turns into a wide field of view.
            if (mouseYDelta == 0)
                return;        
            ZoomCamera(mouseYDelta / 360 );
        }
    }

    void UpdateTouch()
    {
        if (SwfInput.touchCount == 0)
            return; 



        // TouchMgr must update before its move and scale values are read this frame.
        TouchMgr.getInstance().Update();

        if(SwfInput.touchCount == 1)
        {
            float xDelta = TouchMgr.getInstance().getMoveX();
            float yDelta = TouchMgr.getInstance().getMoveY();
            if (xDelta == 0 && yDelta == 0)
                return;
            MoveCamera(xDelta, yDelta);

        }
        else if (SwfInput.touchCount == 2)
        {
            float scale = TouchMgr.getInstance().getCurrentScale();
            ZoomCamera(scale);
        }
        else
        {
            DebugLog.getInstance().Print("more than 2 finger");
        }
    }
   
    void Update()
    {
        UpdateTouch();
	}
	
   
}
