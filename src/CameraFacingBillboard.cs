/*
 * Turns an object so that it lies flat to the main camera's view. The camera is taken from
 * CameraUtils.Instance.CameraCtr.m_mainCamera in three places: Start, Init (run from OnEnable),
 * and Update while m_Camera is still null. Each place then runs SetForward. SetForward re-aims the
 * object only when the camera's position changed since the last check, when the controller reports
 * hasMoved, or once after Init sets m_needUpdateOnce. Update does nothing unless m_needUpdate is
 * set.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
	private GameObject target;
	public bool m_isFaceUp = false;
	public bool m_isFaceDown = false;
	
	public Camera m_Camera;
	public bool m_faceCameraDynamic =false;

	public Mesh m_modelMesh;

	Transform mytransform;
	Transform camtransform;

	public bool m_needUpdate = false;
	public bool m_needOffSet = false;
    public bool m_needUpdateOnce = false;

	Vector3 m_prevLocation;
	Vector3 m_camForward;
	Vector3 m_selfForward;

    void Start()
    {
        mytransform = transform;
		if(CameraUtils.Instance.CameraCtr == null)
		{
			return;	
		}
        m_Camera = CameraUtils.Instance.CameraCtr.m_mainCamera;
        camtransform = m_Camera.transform;
        SetForward();
	}

	/// <summary>
	/// Reading this property stores the new position, so a second read in the same frame returns
	/// false.
	/// </summary>
	public bool cameraMoved
	{
		get
		{
			if (camtransform == null)
			{
				return false;
			}
			var newLocation = camtransform.position;
			if (newLocation != m_prevLocation)
			{
				m_prevLocation = newLocation;
				return true;
			}
			return false;
		}
	}

	void SetForward()
	{
		if (m_Camera)
		{
			// This is read before the flag test so that the stored camera position is refreshed on
			// every call, even when other flags already force the turn.
			bool moved = cameraMoved;
            if (camtransform == null)
            {
                return;
            }
            float curX;
            float destX;
            float offset;

            Quaternion quat = mytransform.rotation ;

            Vector3 euler = quat.eulerAngles;
            curX = euler.x;

            if(moved || m_needUpdateOnce || CameraUtils.Instance.CameraCtr.hasMoved)
            {
                // This copies the camera's forward and up axes, so the object's rotation matches
                // the camera's rotation rather than pointing at the camera's position.
                mytransform.LookAt(mytransform.position + camtransform.forward, camtransform.up);
                m_needUpdateOnce = false;
            }

            // The shift is proportional to the change in X Euler angle caused by the turn above.
            // For example, a change of 10 degrees moves the object 0.06 along world X and 0.06
            // along world -Z.
            if (m_needOffSet)
            {
                destX = mytransform.rotation.eulerAngles.x;
                offset = destX - curX;
                mytransform.Translate(new Vector3(offset * 0.006f, 0,-offset*0.006f), Space.World);
                    
            }			
		
			// Face-up and face-down replace the rotation above. They point the object along world
			// up or world down, with its up axis toward the camera's forward.
			if (m_isFaceUp)
			{
				mytransform.LookAt(mytransform.position + Vector3.up, camtransform.forward);
			}
			else if(m_isFaceDown)
			{
				mytransform.LookAt(mytransform.position + -Vector3.up, camtransform.forward);
			}
			m_camForward = camtransform.forward;
			m_selfForward = mytransform.forward;
		}
	}

    void Update()
	{
		if(!m_needUpdate)
			return;
        if (m_Camera == null)
        {
			if(CameraUtils.Instance.CameraCtr == null)
			{
				return;	
			}
            m_Camera = CameraUtils.Instance.CameraCtr.m_mainCamera;
            camtransform = m_Camera.transform;
            SetForward();
            return;
        }
		SetForward();
	}

    void OnEnable()
    {
        Init();
    }
    
    public void Init()
    {
        m_needUpdateOnce = true;
        if (CameraUtils.Instance.CameraCtr == null)
        {
            return;
        }

        m_Camera = CameraUtils.Instance.CameraCtr.m_mainCamera;

        if (m_Camera == null)
        {
            return;
        }

        mytransform = transform;
        camtransform = m_Camera.transform;
        SetForward();
    }

}
