/*
 * Holds tuning values for the city camera: rotation speeds and limits, zoom and radius bounds,
 * lock and return rates, and response curves. Awake calls LoadCameraOtherSetting. That method
 * passes this component and the path of CameraSetting.xml under CustomResManager.docResPath to
 * GameUtils.SimpleSerial. Nothing in this class reads the values. Other components read the public
 * fields and the curve properties.
 */
using UnityEngine;

public class CameraCitySetting : MonoBehaviour
{
    private float m_checkConfigTime = 0;
    private string fileModifyTime = string.Empty;

    public float speedHori;
    public float speedVert;

    public float rotateMinX;
    public float rotateMinY;
    public float rotateMaxX;
    public float rotateMaxY;

    public float vartTan;
    public float HoriTan;

    public float DecRateX;
    public float DecRateY;

    //缩放参数
    public float ScaleRate;

    public float minRadius;
    public float maxRadius;
    public float minAngles;
    public float maxAngles;
    public float RecalRange;
    public float tightVertRatio;
    public float lockVert;
    public float lockVertMin;
    public float lockVertMax;
    public float returnLockRate;
    public float returnLockMinAngle;

    public float lockRadius;

    public float lockRadiusMin;
    public float lockRadiusMax;

    public float returnRadiusMins;
    public float returnRadiusRate;

    public float tightRadiusRatio;


    /// <summary>
    /// The default curve runs from (0,0) to (1,1) with tangent 1 at both keys. An unedited curve
    /// therefore returns its own input for inputs between 0 and 1; for example, 0.3 gives 0.3.
    /// </summary>
    public AnimationCurve m_normalRotFactor = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
    public AnimationCurve normalRotFactor
    {
        get
        {
            return m_normalRotFactor;
        }

    }

    public AnimationCurve m_normalRotFactorFar = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
    /// <summary>
    /// normalRotFactorNear returns m_normalRotFactor, the same curve as normalRotFactor, so editing
    /// it changes both. Only normalRotFactorFar reads m_normalRotFactorFar.
    /// </summary>
    public AnimationCurve normalRotFactorNear
    {
        get
        {
            return m_normalRotFactor;
        }
    }

    public AnimationCurve normalRotFactorFar
    {
        get
        {
            return m_normalRotFactorFar;
        }

    }

    public AnimationCurve m_rotaFactorLerp = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
    public AnimationCurve rotaFactorLerp
    {
        get
        {
            return m_rotaFactorLerp;
        }
    }


    public float selectBuildAngleMin;
    public float selectBuildAngleMax;

    public float RadToAnglefactor;
    public float horizonFactor;
    public float normalFactor;
    public float battleFactor;
    public float decTime;



    public float decStartTime;

    //释放领地的
    public float releaseMax;
    public float releaseMin;
    public float releaseFactor;
    public float releaseSmooth;
    public float moveThreshold;

    void Awake()
    {
        LoadCameraOtherSetting();
    }

    /// <summary>
    /// This is public, so it can be called again after Awake to reread the same file into this
    /// component.
    /// </summary>
    public void LoadCameraOtherSetting()
    {
        string path = CustomResManager.docResPath + "/CameraSetting.xml";
        GameUtils.SimpleSerial(this, path);
    }

    public float zoomMax;
    public float zoomMin;
    public float zoomDefault;

    public float tileScale;
    public float judgeTime;
    public float xScale;
    public float yScale;

    public float zoomFactor;
    public float zoomThreshold;
    public float zoomMaxBack;
    public float zoomMinBack;
    public float zoomBackDec;
}
