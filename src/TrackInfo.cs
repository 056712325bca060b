using UnityEngine;

/// <summary>
/// A flight path as curves over normalised time: SpeedCurve maps time 0..1 to the fraction of the
/// way from start to target, and the X/Y/Z curves add an offset at that fraction (an arc, a swerve).
/// TrackMgr keeps them by name.
/// </summary>
public class TrackInfo : ScriptableObject
{
    public enum DirectionType
    {
        None,
        Motion,
    }

    public float AniTime = 1.0f;
    public AnimationCurve SpeedCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public AnimationCurve XMoveCurve = AnimationCurve.Linear(0, 0, 1, 0);
    public AnimationCurve YMoveCurve = AnimationCurve.Linear(0, 0, 1, 0);
    public AnimationCurve ZMoveCurve = AnimationCurve.Linear(0, 0, 1, 0);
    public DirectionType NodeDirection = DirectionType.Motion;

    /// <summary>
    /// The point at normalised time t on the way from start to target.
    /// </summary>
    public Vector3 Evaluate(float t, Vector3 start, Vector3 target)
    {
        float s = SpeedCurve.Evaluate(t);
        return Vector3.Lerp(start, target, s) + new Vector3(XMoveCurve.Evaluate(s), YMoveCurve.Evaluate(s), ZMoveCurve.Evaluate(s));
    }
}
