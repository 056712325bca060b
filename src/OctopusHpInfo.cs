/*
 * Faces a world-space HP/name label toward the camera and rescales it by camera distance every
 * frame, and once more on enable so it is sized before its first Update.
 */
using UnityEngine;

public class OctopusHpInfo : MonoBehaviour {

    public const float k_CityNameScaleOneHeight = 30;

    public Transform HPBar;

    public GameObject playerTxt;

    public Transform nameBg;

    public Transform Txt;
    
	// Update is called once per frame
	void Update () {
        setPlayeInfoScale();
        SetFaceToCamera();
    }

    private void SetFaceToCamera()
    {
        Transform cameraTrans = CameraUtils.Instance.CameraCtr.transform;
        if (cameraTrans == null)
        {
            return;
        }
        // The target point lies along the camera's forward, so the label takes the camera's
        // rotation and stays parallel to the screen.
        this.transform.LookAt(this.transform.position + cameraTrans.forward, cameraTrans.up);
    }

    public float standardDisFov = k_CityNameScaleOneHeight * CameraUtils.Instance.GetFovByCameraDis(k_CityNameScaleOneHeight);

    public float maxScale = 5;
    public float minScale = 1.35f;
    private void setPlayeInfoScale()
    {
        float scale = CameraUtils.Instance.GetScaleFromDic(k_CityNameScaleOneHeight);

        // The defaults give a threshold of about 1.85 times standardDisFov. Nearer than that, the
        // scale is held between 1.35 and 5; farther, it is multiplied by 0.27, so 4 becomes 1.08.
        float time = standardDisFov * maxScale * maxScale / minScale / 10;

        if (CameraUtils.Instance.CameraCtr && CameraUtils.Instance.CameraCtr.curCameraDis < time)
        {
            if (scale > maxScale)
            {
                scale = maxScale;
            }
            else if (scale < minScale)
            {
                scale = minScale;
            }
        }
        else
        {
            scale = scale * minScale / maxScale;
        }


        this.transform.localScale = new Vector3(scale, scale, transform.localScale.z);
    }

    private void OnEnable()
    {
        setPlayeInfoScale();
    }
}
