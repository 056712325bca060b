using System;
using UnityEngine;

/// <summary>
/// The world boss model on its map point: where its shots and each skill's shots leave from, and
/// turning the model to face a target.
/// </summary>
public class WorldBossBase : MonoBehaviour
{
    [Serializable]
    public class SkillPoints
    {
        public GameObject[] points;
    }

    public GameObject[] shootPoints;
    /// <summary>
    /// One entry per skill, by skill number (from 0).
    /// </summary>
    public SkillPoints[] skillPoints;
    public Transform rotateRoot;

    /// <summary>
    /// Turns the model about y only, so it stays upright.
    /// </summary>
    public void LookAt(Vector3 pos)
    {
        Transform t = rotateRoot != null ? rotateRoot : transform;
        Vector3 dir = pos - t.position;
        dir.y = 0;
        if (dir != Vector3.zero)
        {
            t.rotation = Quaternion.LookRotation(dir);
        }
    }

    public GameObject GetWorldBossBaseShootPoint(int index, bool needRandom)
    {
        return PickPoint(shootPoints, index, needRandom);
    }

    public GameObject GetWorldBossBaseSkillPoint(int skillNum, int index, bool needRandom)
    {
        if (skillPoints == null || skillNum < 0 || skillNum >= skillPoints.Length || skillPoints[skillNum] == null)
        {
            return null;
        }
        return PickPoint(skillPoints[skillNum].points, index, needRandom);
    }

    /// <summary>
    /// An index past the end wraps round; needRandom picks any point.
    /// </summary>
    private static GameObject PickPoint(GameObject[] points, int index, bool needRandom)
    {
        if (points == null || points.Length == 0)
        {
            return null;
        }
        if (needRandom)
        {
            return points[UnityEngine.Random.Range(0, points.Length)];
        }
        return points[Mathf.Abs(index) % points.Length];
    }
}
