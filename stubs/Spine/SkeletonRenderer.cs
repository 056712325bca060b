// Stand-in for the Spine runtime (spine-unity): the component that builds a Skeleton from its
// SkeletonDataAsset (Awake and Reset) and would draw it. No drawing here: LateUpdate only keeps
// the skeleton's world transforms current; the material lives on the GameObject's Renderer.
using Spine;
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    public string initialSkinName;
    public bool calculateNormals;
    public bool calculateTangents;
    public float zSpacing;

    [System.NonSerialized]
    public bool valid;
    [System.NonSerialized]
    public Skeleton skeleton;

    /// <summary>Builds a new skeleton in its setup pose from the data asset (none if it has no data).</summary>
    public virtual void Reset()
    {
        valid = false;
        skeleton = null;
        if (skeletonDataAsset == null)
        {
            Debug.LogError("Missing SkeletonData asset.", this);
            return;
        }
        SkeletonData skeletonData = skeletonDataAsset.GetSkeletonData(false);
        if (skeletonData == null) return;
        valid = true;
        skeleton = new Skeleton(skeletonData);
    }

    public virtual void Awake()
    {
        Reset();
    }

    public virtual void LateUpdate()
    {
        if (!valid) return;
        skeleton.UpdateWorldTransform();
    }
}
