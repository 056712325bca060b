/*
 * Does the same clip-driven particle switching as MainShipAnim, but only when a caller invokes
 * UpdateAnim. It has no random parameter and no continuous mode. The Animator found in the
 * children is exposed read-only through m_animator.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainShipEquipAnim : MonoBehaviour
{
    Animator animator;
    public Animator m_animator
    {
        get
        {
            return animator;
        }
    }

    AnimatorStateInfo asi;
    public string animName;
    public MainShipEquipParticle particle;
    public List<string> names;
    public List<MainShipEquipParticle> particles;
    public Dictionary<string, MainShipEquipParticle> allParticles;
    AnimationInfo[] ais;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        allParticles = new Dictionary<string, MainShipEquipParticle>();
        for (var i = 0; i < names.Count; ++i)
            allParticles.Add(names[i], particles[i]);
    }

    void OnEnable()
    {
        StopParticle();
        animName = string.Empty;
    }

    void OnDisable()
    {
        StopParticle();
    }

    void StopParticle()
    {
        if (particle)
        {
            // Any result other than -1 is the index of the last missing particle system.
            int error = particle.DisableParticles();
            if (error != -1)
            {
                Logly.Instance.BuglyLogError("MainShipAnim StopParticle warning: " + gameObject.name + " " + particle.name + " " + error);
            }
            particle = null;
        }
    }

    /// <summary>
    /// Needs the Animator that Awake found. On a state change it stops the tracked set and starts
    /// the one keyed by the first clip's name, if there is one.
    /// </summary>
    public void UpdateAnim()
    {
        asi = animator.GetCurrentAnimatorStateInfo(0);
        if (!asi.IsName(animName))
        {
            StopParticle();
            ais = animator.GetCurrentAnimationClipState(0);
            if (0 < ais.Length)
            {
                animName = ais[0].clip.name;
                MainShipEquipParticle p;
                if (allParticles.TryGetValue(animName, out p))
                {
                    particle = p;
                    particle.EnableParticles();
                }
            }
        }
    }
}
