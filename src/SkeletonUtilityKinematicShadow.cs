using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>The sole purpose of this component is to create and handle a kinematic ragdoll
/// shadow instance of the animated parent skeletonRagdoll.
/// It also assigns all required transform hierarchy references
/// because Unity Inspector lacks a tree field...</summary>
public class SkeletonUtilityKinematicShadow : MonoBehaviour {
    public Transform parent;
    private Dictionary<Transform, Transform> shadowTable;
    private GameObject shadowRoot;

    public bool hideShadow = true;

    /// <summary>
    /// The clone is taken before the physics parts are stripped from this object, so the shadow
    /// keeps its joints, rigidbodies and colliders, and the animated original keeps none.
    /// </summary>
    void Start () {
        // Instatiante
        shadowRoot = (GameObject)Instantiate(this.gameObject);
        if (hideShadow)
        {
            shadowRoot.hideFlags = HideFlags.HideInHierarchy;
        }
        // Fix transform
        if (parent == null)
        {
            shadowRoot.transform.parent = this.transform.root;
        }
        else
        {
            shadowRoot.transform.parent = parent;
        }

        shadowTable = new Dictionary<Transform, Transform>();

        // Destroy all unnecessary components on shadow.
        // Those with colliders-> rigidbodies or joints should also be destroyed.
        Destroy(shadowRoot.GetComponent<SkeletonUtilityKinematicShadow>());
        shadowRoot.transform.position = this.transform.position;
        shadowRoot.transform.rotation = this.transform.rotation;

        // unitScale is the world length of one local x unit. A world x scale of 2 gives 2.
        Vector3 unitScalePoint = this.transform.TransformPoint(Vector3.right);
        float unitScale = Vector3.Distance(this.transform.position, unitScalePoint);
        shadowRoot.transform.localScale = Vector3.one;

        // shadowRoot joint hack: Fix joints so they don't attempt to line up to the unscaled shadow bone.
        Joint[] shadowJoints = shadowRoot.GetComponentsInChildren<Joint>();
        foreach (Joint j in shadowJoints)
        {
            // With unitScale 2, an anchor of (0.5, 0, 0) becomes (1, 0, 0).
            j.connectedAnchor *= unitScale;
        }

        // Remove physics components from the animated original
        Joint[] joints = this.GetComponentsInChildren<Joint>();
        foreach (Joint j in joints)
        {
            Destroy(j);
        }

        Rigidbody[] rigidbodies = this.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rigidbodies)
        {
            Destroy(r);
        }

        Collider[] colliders = this.GetComponentsInChildren<Collider>();
        foreach (Collider c in colliders)
        {
            Destroy(c);
        }

        SkeletonUtilityBone[] boneScripts = shadowRoot.GetComponentsInChildren<SkeletonUtilityBone>();
        SkeletonUtilityBone[] boneRigs = this.GetComponentsInChildren<SkeletonUtilityBone>();

        // Associate shadow bones to parent boneRigs
        foreach (SkeletonUtilityBone b in boneRigs)
        {
            if (b.gameObject == this.gameObject) continue;

            foreach (SkeletonUtilityBone sb in boneScripts)
            {
                // Only shadow bones with a Rigidbody are paired, and the first name match wins. If
                // two original bones share a name, both pair with the same shadow transform and
                // Add throws on the duplicate key.
                if (sb.gameObject.GetComponent<Rigidbody>() == null) continue;
                if (sb.boneName == b.boneName)
                {
                    shadowTable.Add(sb.transform, b.transform);
                    break;
                }
            }
        }

        // All relations established. Removing all SkeletonUtilityBones from shadowRoot.
        foreach (SkeletonUtilityBone b in boneScripts)
        {
            Destroy(b);
        }
    }

    /// <summary>
    /// The shadow root must have a Rigidbody. Without one, GetComponent returns null and this
    /// throws every physics step.
    /// </summary>
    void FixedUpdate () {
        // Execute a kinematic-style copy operation.
        shadowRoot.GetComponent<Rigidbody>().MovePosition(this.transform.position);
        shadowRoot.GetComponent<Rigidbody>().MoveRotation(this.transform.rotation);

        // local values only. (makes sense)
        foreach (KeyValuePair<Transform, Transform> entry in shadowTable)
        {
            // Values are copied from the shadow to the original, so the physics result drives the
            // visible bones.
            entry.Value.localPosition = entry.Key.localPosition;
            entry.Value.localRotation = entry.Key.localRotation;
        }
    }
}
