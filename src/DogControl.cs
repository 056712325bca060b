/*
 * Drives an idle dog model through a timed cycle: it rests on the idle clip for a random few
 * seconds, then plays one randomly chosen action clip and goes back to idle when told that clip
 * has ended. Update only measures the rest period. Every move out of an action comes through the
 * public OnAnimEnd, which nothing in this class calls. Clips are looked up on the Animation
 * component; if a clip is missing, it is loaded by name from BundleManager and added before
 * playing.
 */
using UnityEngine;

public class DogControl : MonoBehaviour
{
    public enum EDogState
    {
        Idle = 0,
        Action,
    }

    public enum EDogAnim
    {
        Idle = 0,
        Action1,
        Action2,
        Action3,
        Action4,
        Action1_1,
        Action1_2,
        Action1_3,
    }
    public EDogState curState;
    public EDogAnim nowAnim = EDogAnim.Idle;

    //动作1随机循环次数
    public int timeAction1 = 0;
    //动作1已经循环次数
    public int timeHasLoop = 0;
    //休息时间
    public int idleTime = 0;
    public float m_t = 0;
    private Animation m_animation;

    /// <summary>
    /// Caches the animation component on first access so later calls skip the lookup.
    /// </summary>
    public Animation selfAnim
    {
        get
        {
            if (m_animation == null)
            {
                m_animation = animation;
            }
            return m_animation;
        }     
    }

    /// <summary>
    /// Replays whichever enum animation was chosen last, so a re-enabled dog resumes that clip.
    /// </summary>
    void OnEnable()
    {
        PlayAnim(nowAnim);
    }

    void Update()
    {
        if (curState == EDogState.Idle)
        {
            m_t += Time.deltaTime;
            // idleTime is a whole number of seconds. With idleTime 4, the dog switches to an
            // action once about 4 seconds of frame time have accumulated, and the timer restarts
            // at zero.
            if (m_t >= idleTime)
            {
                m_t = 0;
                SetDogState(EDogState.Action);
            }
        }       
    }

    /// <summary>
    /// Starts in Idle, which also rolls the first rest length and plays the idle clip. Unity runs
    /// this before OnEnable, which then replays the same clip.
    /// </summary>
    private void Awake()
    {
        m_t = 0;
        curState = EDogState.Idle;
        SetDogState(EDogState.Idle, true);
    }

    private void PlayAnim(string clipName)
    {
        Animation anim = selfAnim;
        AnimationClip c = anim.GetClip(clipName);
        if (c == null)
        {
            // A clip missing from the component is loaded from the Animation bundle and registered
            // under the requested name, so the next call finds it with GetClip.
            c = BundleManager.Instance.GetObject("Animation", clipName, true) as AnimationClip;
            if (c)
            {
                anim.AddClip(c, clipName);
            }
        }
        anim.Play(clipName);    
    }

    /// <summary>
    /// Records the choice in nowAnim before mapping it to a clip name. Action1_1 has no case, so it
    /// updates nowAnim but plays nothing.
    /// </summary>
    public void PlayAnim(EDogAnim anim)
    {
        nowAnim = anim;
        switch (anim)
        {
            case EDogAnim.Idle:
                {
                    PlayAnim("Dog_idle");
                    break;
                }
            case EDogAnim.Action1:
                {
                    PlayAnim("Dog_idle1_start");
                    break;
                }
            case EDogAnim.Action1_2:
                {
                    PlayAnim("Dog_idle1_loop"); 
                    break;
                }
            case EDogAnim.Action1_3:
                {
                    PlayAnim("Dog_idle1_end"); 
                    break;
                }
            case EDogAnim.Action2:
                {
                    PlayAnim("Dog_idle2");
                    break;
                }
            case EDogAnim.Action3:
                {
                    PlayAnim("Dog_idle3"); 
                    break;
                }
            case EDogAnim.Action4:
                {
                    PlayAnim("Dog_idle4");
                    break;
                }
        }
    }

    private void PlayDogAnim(EDogState curState)
    {
        if (curState == EDogState.Idle)
        {
            // The integer overload of Range excludes the upper bound, so the rest lasts 3, 4, 5 or
            // 6 seconds.
            idleTime = UnityEngine.Random.Range(3, 7);
            PlayAnim(EDogAnim.Idle); 
        }
        else if (curState == EDogState.Action)
        {
            timeHasLoop = 0;
            // Range(1, 5) yields 1 to 4, which map to Action1 through Action4; the Action1_x
            // sub-steps are never picked here.
            EDogAnim action = (EDogAnim)UnityEngine.Random.Range(1, 5);            
            PlayAnim(action);		
        }       
    }

    /// <summary>
    /// Plays the state's animation first and then records the state, so Update acts on the new
    /// state from the next frame.
    /// </summary>
    public void SetDogState(EDogState state, bool force = false)
    {
        PlayDogAnim(state);
        curState=state;
    }

    /// <summary>
    /// Picks the next step from the clip that just ended. The Action1_2 loop repeats until
    /// timeHasLoop reaches timeAction1, and any ended clip other than Idle, Action1_1 or Action1_2
    /// sends the dog back to Idle.
    /// </summary>
    public void OnAnimEnd(EDogAnim animName)
    {
        //  |--局内逻辑状态			|--动作状态			 |--动作状态2		
        //	|idle(趴下表情)  ->		idle					idle
        //  |             -	>		idle1_start		  -> idle1_loop–>	idle1_end ->   idle
        //  |             -	>		idle2	 			  -> 			 	idle
        //  |             -	>		idle3				  ->			 	idle 
        //  |(摇尾动一下)	->		idle4			.     -> 			 	idle 
        if (animName == EDogAnim.Idle)
        {
            SetDogState(EDogState.Action);
        }
        else if (animName == EDogAnim.Action1_1)
        {
            PlayAnim(EDogAnim.Action1_2); 
        }
        else if (animName == EDogAnim.Action1_2)
        {
            // timeHasLoop was zeroed when the action began. With timeAction1 at 2, the loop clip
            // plays twice before the end clip; with 0 or 1, it ends after the first pass.
            timeHasLoop++;
            if (timeHasLoop >= timeAction1)
            {
                PlayAnim(EDogAnim.Action1_3); 
            }
            else
            {
                PlayAnim(EDogAnim.Action1_2); 
            }
        }
        else if (animName == EDogAnim.Action1_3)
        {
            SetDogState(EDogState.Idle);
        }
        else
        {
            SetDogState(EDogState.Idle);			
        }
    }
}
