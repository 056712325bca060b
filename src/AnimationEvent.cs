using UnityEngine;

public class HeadquarterAnimation : MonoBehaviour {

    public ShootBase shootBase;
    private Animation anim;

    // Use this for initialization
    void Start()
    {
        anim = gameObject.animation;
    }
	
    /// <summary>
    /// Public so an animation event can call it; it always fires with argument 0.
    /// </summary>
    public void Fire()
    {
        shootBase.ShootTargetByAnim(0);
    }

}

public class RandomAnimation : MonoBehaviour
{
	// Use this for initialization
	void Start () 
    {
        Animation anim = animation;
        if(anim != null)
        {
            foreach (AnimationState state in anim)
            {
                // Starting each clip at a random normalized time keeps copies of the same object
                // from animating in step.
                state.normalizedTime = Random.value;
            }
        }
        else
        {
            Animator animator = gameObject.GetComponent<Animator>();
            if(animator != null)
            {
                int layer = 0;
                AnimatorStateInfo animatorInfo = animator.GetCurrentAnimatorStateInfo(layer);
                // Restarts the current layer 0 state at a random point instead of its beginning.
                animator.Play(animatorInfo.nameHash, layer, Random.value);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

public class AnimationEvent : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Hides the whole object, so an event at the end of a clip can remove it.
    /// </summary>
    public void Event()
    {
        gameObject.SetActive(false);
    }
}
