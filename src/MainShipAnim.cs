/*
 * Switches particle effects to follow the animation playing on a child Animator. Particle sets are
 * matched to clip names through a dictionary built from two parallel lists. Each frame, Update
 * feeds a random value to the animator and, on a state change, turns on the particles named after
 * the new clip. With isContinue off, only the current set is tracked and stopped on change; with
 * it on, every set is switched on or off directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainShipAnim : MonoBehaviour
{
    Animator animator;
    AnimatorStateInfo asi;
    public string animName;
    public MainShipParticle particle;
    public List<string> names;
    public List<MainShipParticle> particles;
    public Dictionary<string, MainShipParticle> allParticles;
    AnimationInfo[] ais;
    public bool isContinue;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        allParticles = new Dictionary<string, MainShipParticle>();
        // names and particles must line up by index, and Dictionary.Add throws on a repeated name.
        for (var i = 0; i < names.Count; ++i)
            allParticles.Add(names[i], particles[i]);
    }

    void OnEnable()
    {
        StopParticle();
        // Clearing the name makes the next Update treat the current state as new and start its
        // particles.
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
            // DisableParticles returns -1 unless an entry is missing, in which case the last
            // missing index is logged.
            int error = particle.DisableParticles();
            if (error != -1)
            {
                Logly.Instance.BuglyLogError("MainShipAnim StopParticle warning: " + gameObject.name + " " + particle.name + " " + error);
            }
            particle = null;
        }
    }

    void Update()
    {
        if (animator)
        {
            animator.SetFloat("random", Random.value);
        }
        asi = animator.GetCurrentAnimatorStateInfo(0);
        // A change is found by comparing the current state's name with the stored clip name.
        if (!asi.IsName(animName))
        {
            if (!isContinue)
            {
                StopParticle();
                ais = animator.GetCurrentAnimationClipState(0);
                if (0 < ais.Length)
                {
                    animName = ais[0].clip.name;
                    MainShipParticle p;
                    if (allParticles.TryGetValue(animName, out p))
                    {
                        particle = p;
                        particle.EnableParticles();
                    }
                }
            }
            else
            {
                ais = animator.GetCurrentAnimationClipState(0);
                if (0 < ais.Length)
                {
                    animName = ais[0].clip.name;
                    // In continuous mode the field particle is not updated, so StopParticle leaves
                    // these sets alone.
                    foreach (var ap in allParticles)
                    {
                        if (ap.Key == animName)
                            ap.Value.EnableParticles();
                        else
                            ap.Value.DisableParticles();
                    }
                }
            }
        }
    }
}
