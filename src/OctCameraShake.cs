/*
 * Shakes the object's local position for a set duration, then snaps it back. Each frame it adds
 * three curve values, each scaled by one axis of strength, to the position captured in Awake.
 * Shake requests made while a shake is running are ignored.
 */
using UnityEngine;

public class OctCameraShake : MonoBehaviour
{
    Transform cachedTrans;

    //shake
    private bool mIsShaking = false;
    private float mTime;
    /// <summary>
    /// The default curves run from 0 to 0 with flat tangents, so they produce no offset until they
    /// are edited.
    /// </summary>
    public AnimationCurve XMoveCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 0f);
    public AnimationCurve YMoveCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 0f);
    public AnimationCurve ZMoveCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 0f);
    public float duration = 0.3f;
    public Vector3 strength = Vector3.one;
    private Vector3 mOriginalPos = Vector3.zero;

    public void StartShake()
    {
        if (mIsShaking)
            return;
        cachedTrans.localPosition = mOriginalPos;
		mIsShaking = true;
        mTime = 0f;
    }

    public void StartShake(float time)
    {
        if (mIsShaking)
            return;
        cachedTrans.localPosition = mOriginalPos;
        // This overload changes the duration for all later shakes as well.
        duration = time;
        mIsShaking = true;
        mTime = 0f;
    }

    void Awake()
    {
        cachedTrans = transform;
        mOriginalPos = cachedTrans.localPosition;
    }

    // Update is called once per frame

    void Update()
    {
        if (!mIsShaking)
            return;
        // Progress is normalised before the time advances: with a duration of 0.3 and 0.15
        // elapsed, the curves are read at 0.5.
        float t = Mathf.Clamp01(mTime / duration);
        UpdateShake(t);
        mTime += Time.deltaTime;

        if (mTime >= duration)
        {
            cachedTrans.localPosition = mOriginalPos;
            mIsShaking = false;
            mTime = 0f;
        }
    }

    void UpdateShake(float t)
    {
        float x = XMoveCurve.Evaluate(t);
        float y = YMoveCurve.Evaluate(t);
        float z = ZMoveCurve.Evaluate(t);
        Vector3 nPos = mOriginalPos + new Vector3(x * strength.x, y * strength.y, z * strength.z);
        cachedTrans.localPosition = nPos;
    }

}
