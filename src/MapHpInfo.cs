/*
 * Billboards a world-space HP/name label toward the camera every frame and, unless stopScale is
 * set, resizes its x and y by camera distance while keeping the existing z scale.
 */
using UnityEngine;

public class MapHpInfo : MonoBehaviour
{
    public const float k_CityNameScaleOneHeight = 30;

    public Transform HPBar;

    public GameObject playerTxt;

    public Transform nameBg;

    public Transform Txt;

    public bool stopScale = false;

    private void Update()
    {
        if (!stopScale)
        {
            setPlayeInfoScale();
        }
        SetFaceToCamera();
    }

    private void SetFaceToCamera()
    {
        Transform cameraTrans = CameraUtils.Instance.CameraCtr.transform;
        if (cameraTrans == null)
        {
            return;
        }
        // Looking at a point one unit along the camera's forward copies the camera's orientation
        // instead of pointing the label at the camera's position.
        transform.LookAt(transform.position + cameraTrans.forward, cameraTrans.up);
    }

    public float standardDisFov = k_CityNameScaleOneHeight * CameraUtils.Instance.GetFovByCameraDis(k_CityNameScaleOneHeight);

    public float maxScale = 5;
    public float minScale = 1.35f;
    private void setPlayeInfoScale()
    {
        float scale = CameraUtils.Instance.GetScaleFromDic(k_CityNameScaleOneHeight);

        // With the default limits the threshold is standardDisFov*25/1.35/10, about 1.85 times
        // standardDisFov. Closer than that, the scale is clamped to 1.35..5. Farther, it is
        // multiplied by 0.27, so 6 becomes 1.62.
        float time = standardDisFov * maxScale * maxScale / minScale/10;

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
    }
}
