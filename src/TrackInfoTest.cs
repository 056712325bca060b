using UnityEngine;

/// <summary>
/// An offset path over normalised time 0..1 (a recoil kick, a camera shake), one curve per axis.
/// </summary>
public class TrackInfoTest : ScriptableObject
{
    public AnimationCurve XMoveCurve = AnimationCurve.Linear(0, 0, 1, 0);
    public AnimationCurve YMoveCurve = AnimationCurve.Linear(0, 0, 1, 0);
    public AnimationCurve ZMoveCurve = AnimationCurve.Linear(0, 0, 1, 0);

    public Vector3 Evaluate(float t)
    {
        return new Vector3(XMoveCurve.Evaluate(t), YMoveCurve.Evaluate(t), ZMoveCurve.Evaluate(t));
    }
}
