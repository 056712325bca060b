// Stand-in for the Spine runtime (spine-unity): the asset that holds a skeleton's data file (a
// TextAsset with the Spine JSON export), its atlases and its mix durations. The data is read once
// and cached; an empty or missing data file gives a skeleton with a root bone only, whose
// animations are made on first use with SkeletonData.DefaultAnimationDuration (1 second).
using System;
using Spine;
using UnityEngine;

public class SkeletonDataAsset : ScriptableObject
{
    public TextAsset skeletonJSON;
    public float scale = 0.01f;
    public string[] fromAnimation = new string[0];
    public string[] toAnimation = new string[0];
    public float[] duration = new float[0];
    public float defaultMix;

    private SkeletonData m_skeletonData;
    private AnimationStateData m_stateData;

    /// <summary>Drops the cached data so the next GetSkeletonData reads the file again.</summary>
    public void Reset()
    {
        m_skeletonData = null;
        m_stateData = null;
    }

    /// <summary>The skeleton data, read from skeletonJSON on first call; quiet suppresses the log of a missing file.</summary>
    public SkeletonData GetSkeletonData(bool quiet)
    {
        if (m_skeletonData != null) return m_skeletonData;
        if (skeletonJSON == null && !quiet)
        {
            Debug.LogWarning("Skeleton JSON file not set for SkeletonData asset: " + name);
        }
        SkeletonJson json = new SkeletonJson();
        json.Scale = scale;
        string text = skeletonJSON == null ? null : skeletonJSON.text;
        try
        {
            m_skeletonData = json.ReadSkeletonData(text, skeletonJSON == null ? name : skeletonJSON.name);
        }
        catch (Exception ex)
        {
            if (!quiet) Debug.LogError("Error reading skeleton JSON file for SkeletonData asset: " + name + "\n" + ex.Message);
            return null;
        }
        m_stateData = null;
        return m_skeletonData;
    }

    /// <summary>Mix durations from fromAnimation/toAnimation/duration, defaultMix elsewhere.</summary>
    public AnimationStateData GetAnimationStateData()
    {
        if (m_stateData != null) return m_stateData;
        SkeletonData data = GetSkeletonData(false);
        if (data == null) return null;
        m_stateData = new AnimationStateData(data);
        FillStateData();
        return m_stateData;
    }

    public void FillStateData()
    {
        if (m_stateData == null) return;
        m_stateData.DefaultMix = defaultMix;
        for (int i = 0, n = Math.Min(fromAnimation.Length, Math.Min(toAnimation.Length, duration.Length)); i < n; i++)
        {
            if (fromAnimation[i].Length == 0 || toAnimation[i].Length == 0) continue;
            m_stateData.SetMix(fromAnimation[i], toAnimation[i], duration[i]);
        }
    }
}
