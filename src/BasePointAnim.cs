/*
 * Drives a point's Animator through an integer "state" parameter and keeps particle objects
 * created lazily from prefabs, cached by index. Callers fetch a particle with GetParticles and
 * switch it on themselves. CloseAllParticles hides every cached one without destroying it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasePointAnim : MonoBehaviour
{
    private Animator animator;
    public string animName;
    public List<GameObject> particlePrefabs;
    public Dictionary<int, GameObject> allParticles;
    public Animator m_animator
    {
        get { return animator; }
    }

    private void Awake()
    {
        // The Animator may be on a child; UpdateAnimState does nothing when none is found.
        animator = GetComponentInChildren<Animator>();
        allParticles = new Dictionary<int, GameObject>();
    }

    void OnEnable()
    {
        animName = string.Empty;
    }

    void OnDisable()
    {
    }

    public virtual void UpdateAnimState(int state)
    {
        if (animator)
        {
            animator.SetInteger("state", state);
        }
    }

    public void CloseAllParticles()
    {
        foreach (var kv in allParticles)
        {
            if (kv.Value != null)
            {
                GameUtils.TrySetAcitve(kv.Value, false);
            }
        }
    }
    public GameObject GetParticles(int index, bool justGet = false)
    {
        // A missing index is instantiated only when justGet is false and a prefab exists for it.
        // The new object is parented here, set to local origin and scale one, and left inactive.
        if (!allParticles.ContainsKey(index))
        {
            if (!justGet)
            {
                if (particlePrefabs.Count > index)
                {
                    var go = GameObject.Instantiate(particlePrefabs[index]) as GameObject;
                    go.transform.parent = this.transform;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.SetActive(false);
                    allParticles.Add(index, go);
                }
                else
                {
                    return null;
                }
            }
        }

        if (allParticles.ContainsKey(index))
        {
            return allParticles[index];
        }

        return null;
    }
}
