// Stand-in for the Spine runtime (spine-unity): a transform that follows a named bone of the
// SkeletonRenderer above it (bone x/y laid on the transform's local x/y, rotation about z).
using Spine;
using UnityEngine;

public class SkeletonUtilityBone : MonoBehaviour
{
    public string boneName;
    public Transform parentReference;
    public bool position = true;
    public bool rotation = true;

    [System.NonSerialized]
    public Bone bone;

    private SkeletonRenderer m_renderer;

    void Start()
    {
        m_renderer = GetComponentInParent<SkeletonRenderer>();
    }

    void LateUpdate()
    {
        if (m_renderer == null || m_renderer.skeleton == null || string.IsNullOrEmpty(boneName)) return;
        if (bone == null || bone.Skeleton != m_renderer.skeleton)
        {
            bone = m_renderer.skeleton.FindBone(boneName);
            if (bone == null) return;
        }
        if (position) transform.localPosition = new Vector3(bone.X, bone.Y, 0);
        if (rotation) transform.localRotation = Quaternion.Euler(0, 0, bone.Rotation);
    }
}
