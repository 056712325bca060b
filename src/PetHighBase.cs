/*
 * Drives a pet model's animations through a polled state machine. Each Update advances an idle
 * timer and a two-second feed window, then UpdateAutoMat reads the hunger, feed and
 * character-animation flags and calls EnterState, which plays the clips for that particular move
 * from one state to another. Clips are loaded lazily from a bundle named after the pet id and
 * cached on the Animation component under logical names mapped through animDic. Outside code calls
 * Init first, then FeedPet, SetHungry, OnPetBeClicked or SetBirth to set flags or force states,
 * and the next Update turns these into transitions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PetHighBase : MonoBehaviour
{
    /// <summary>
    /// state_none is transient: the next UpdateAutoMat moves it to hungry or normal depending on
    /// m_isHungry.
    /// </summary>
    public enum PetAnimState
    {
        state_none = -1,
        state_hello = 0,
        state_normal,
        state_hungry,
        state_click,
        state_feed,
        state_birth,
        state_randomAnim,
    }
    /// <summary>
    /// Set on the first read of self_animation; while null, no clip has been preloaded yet.
    /// </summary>
    private Animation m_anim;

    private int m_petId;

    private PetSound m_petSound;

    public Transform m_eatHand;//苹果吃的位置点
    public Transform m_throwPoint;//动态特效出现在猫手心
    public Transform m_throwPointHungry;//饥饿状态下,吃苹果消失在猫手心
    /// <summary>
    /// Starts at state_none, so unless Init sets hello, the first UpdateAutoMat picks hungry or
    /// normal.
    /// </summary>
    private PetAnimState m_curAnimState = PetAnimState.state_none;
    /// <summary>
    /// clipNames and animsName are paired by index into animDic: animsName[i] is the logical name
    /// the code plays, and clipNames[i] is the asset name inside the bundle.
    /// </summary>
    public string[] clipNames;
    public string[] animsName;
    public Dictionary<string, string> animDic;

    public Transform[] allParticles;//爱心，音符，汉字订制的粒子特效

    public GameObject[] allEatApple;//把切出的苹果放在这个数组里,方便清理

    public PetSound petSound;

    public Animation self_animation
    {
        get
        {
            // The first read builds animDic, caches the component and preloads every mapped clip.
            // m_anim is assigned before the preload loop because GetClip reads self_animation
            // again; in the other order, each call would re-enter this branch.
            if (null == m_anim)
            {
                GenAnimationName();
                m_anim = this.GetComponent<Animation>();
                var e = animDic.Keys.GetEnumerator();
                while (e.MoveNext())
                {
                    string clipName = e.Current;
                    GetClip(clipName);
                }
            }
            return m_anim;
        }
    }
    //模型prefab名
    private string prefabName { get; set; }

    public void GenAnimationName()
    {
        animDic = new Dictionary<string, string>();
        // Entries past the shorter array are ignored. For example, 5 clip names and 4 animation
        // names map only the first 4 pairs, and a repeated animsName value makes Dictionary.Add
        // throw.
        int size = Mathf.Min(clipNames.Length, animsName.Length);
        for (int i = 0; i < size; i++)
            animDic.Add(animsName[i], clipNames[i]);
    }

    //取得动画clip，优先从缓存里取，如果没有则加载
    public AnimationClip GetClip(string clipName)
    {
        // Looks the clip up on the component by its logical name. On a miss, it translates the
        // name through animDic, loads the asset from the bundle named by prefabName, and registers
        // it under the logical name so the next call hits the cache. Names absent from animDic
        // return null; callers test the result before playing, so a missing clip is silently
        // skipped.
        AnimationClip clip = self_animation.GetClip(clipName);
        if (clip == null)
        {
            string aniName;
            if (!animDic.TryGetValue(clipName, out aniName))
            {
                return null;
            }
            clip = BundleManager.Instance.GetObject(prefabName, aniName, true) as AnimationClip;
            if (clip)
            {
                self_animation.AddClip(clip, clipName);
            }
        }
        return clip;
    }

    //外部调用初始化，必须调用
    public void Init(bool ishungry, int petId)
    {
        // prefabName, which GetClip uses to load clips, comes from the pet id, e.g. id 12 gives
        // "Pet_12". A hungry pet keeps its current state, so from state_none the UpdateAutoMat
        // call below moves it straight to hungry.
        m_petId = petId;
        prefabName = "Pet_" + m_petId;
        SetHungry(ishungry);
        if (!ishungry)
        {
            m_curAnimState = PetAnimState.state_hello;
            if (GetClip("hello")) self_animation.Play("hello");
        }

        // Runs one state-machine step right away instead of waiting for the next frame.
        UpdateAutoMat();
    }

    public void SetHungry(bool ishungry)
    {
        m_isHungry = ishungry;
    }

    //处理动画状态机
    public void Update()
    {
        // Timers run first, so a feed window that expires here is acted on by UpdateAutoMat in
        // this same frame.
        UpdateNormalTime();
        UpdateFeedAnimTime();
        UpdateAutoMat();
    }

    private void UpdateNormalTime()
    {
        // The idle timer runs only after OnEnterNormal has armed it. Leaving normal disarms and
        // zeroes it, so each stay in normal gets a fresh random delay.
        if (m_CanUpdateNormalTime)
        {
            m_t_internal += Time.deltaTime;
            if (m_t_internal >= m_randomInternal)
            {
                // From normal this starts a character animation. If the pet has no configured
                // entry, m_isPlayChAnim stays false and the next step returns to normal with a new
                // delay.
                EnterState(PetAnimState.state_randomAnim);
            }
        }
    }

    //动画状态机
    private void UpdateAutoMat()
    {
        // Only polls flags and clip playback. The animation work for a transition lives in
        // EnterState, keyed by the state being left.
        switch (m_curAnimState)
        {
            case PetAnimState.state_none:
                if (m_isHungry)
                {
                    EnterState(PetAnimState.state_hungry);
                }
                else
                {
                    EnterState(PetAnimState.state_normal);
                }
                break;
            case PetAnimState.state_hello:
                // hello goes back through state_none once its clip stops, so hungry or normal is
                // chosen on the next frame; feeding cuts it short.
                if (!self_animation.IsPlaying("hello"))
                {                    
                    EnterState(PetAnimState.state_none);
                }
                else if (m_isPlayFeedAnim)
                {
                    EnterState(PetAnimState.state_feed);
                }
                break;
            case PetAnimState.state_normal:
                if (m_isHungry)
                {
                    EnterState(PetAnimState.state_hungry);
                }
                else if (m_isPlayFeedAnim)
                {
                    EnterState(PetAnimState.state_feed);
                }
                break;
            case PetAnimState.state_hungry:
                // Feeding is checked before hunger because FeedPet clears m_isHungry in the same
                // call. In the other order, a fed hungry pet would go to normal instead of feed.
                if (m_isPlayFeedAnim)
                {
                    EnterState(PetAnimState.state_feed);
                }
                else if (!m_isHungry)
                {
                    EnterState(PetAnimState.state_normal);
                }
                break;
            case PetAnimState.state_click:
                if (!self_animation.IsPlaying("touch"))
                {
                    EnterState(PetAnimState.state_none);
                }
                //当播放点击吃，吃完了开始播放吃的苹果
                //喂食都要算 点击防打扰吧
                if (m_isPlayFeedAnim)
                {
                    EnterState(PetAnimState.state_feed);
                }
                break;
            case PetAnimState.state_feed:
                // Leaves feed once the two-second window in UpdateFeedAnimTime closes, e.g.
                // FeedPet at 0 s with no further feeding exits just after 2 s.
                if (!m_isPlayFeedAnim)
                {
                    m_feedAnimTime = 0;
                    if (m_isHungry)
                    {
                        EnterState(PetAnimState.state_hungry);
                    }
                    else
                    {
                        EnterState(PetAnimState.state_normal);
                    }
                }
                // Consumes one FeedPet call and toggles the flag back to false. It restarts the
                // eat start/idle pair, using the hungry or idle variant depending on how feed was
                // entered, and resets the window, so feeding again while eating keeps the pet
                // eating for another two seconds.
                if (m_isFeedOnce)
                {
                    HideAllParticles();
                    CleanEatAppleArray();
                    m_isFeedOnce = !m_isFeedOnce;
                    if (m_isHungryToFeed)
                    {
                        if (GetClip("eat_start"))
                            self_animation.CrossFadeQueued("eat_start",0.01f,QueueMode.PlayNow);
                        if (GetClip("eat_idle")) self_animation.CrossFadeQueued("eat_idle");
                    }
                    else
                    {
                        if (GetClip("idle_eat_start")) self_animation.CrossFadeQueued("idle_eat_start", 0.01f, QueueMode.PlayNow);
                        if (GetClip("idle_eat_idle")) self_animation.CrossFadeQueued("idle_eat_idle");
                    }
                    m_feedAnimTime = 0;
                }
                break;
            case PetAnimState.state_birth:
                // SetBirth gives birth the default wrap mode, so the clip stops after one play;
                // the pet then moves to hello and Lua is notified.
                if (!self_animation.IsPlaying("birth"))
                {
                    EnterState(PetAnimState.state_hello);
                    LuaMessageMgr.SendMessage("PetBornEndInStage", string.Empty);
                }
                break;
            case PetAnimState.state_randomAnim:
                // Stays here until WaitForPlayChAnimEndDelay clears m_isPlayChAnim after the
                // queued clips' total length; feeding interrupts it.
                if (!m_isPlayChAnim)
                {
                    EnterState(PetAnimState.state_normal);
                }
                else if (m_isPlayFeedAnim)
                {
                    EnterState(PetAnimState.state_feed);
                }
                break;
            default:
                break;
        }
    }

    private void OnEnterNormal()
    {
        // Picks the idle delay in seconds between the manager's min and max, then arms the timer
        // that UpdateNormalTime reads.
        m_randomInternal = Random.Range((float)Singleton<PetManager>.getInstance().m_petStandby_min, (float)Singleton<PetManager>.getInstance().m_petStandby_max);
        m_CanUpdateNormalTime = true;
    }

    //状态机状态改变
    //hello可以被其他任何状态中断。
    public void EnterState(PetAnimState nextState)
    {
        // m_curAnimState is updated first, and the switch is on the state being left. The same
        // target can therefore play different clips depending on the source: normal reached from
        // hungry plays eat_end, while from none it crossfades to idle. Pairs with no case only
        // change the state.
        PetAnimState prestate = m_curAnimState;
        m_curAnimState = nextState;

        //处理声音
        if (nextState == PetAnimState.state_feed || (prestate != PetAnimState.state_click && nextState == PetAnimState.state_click))
        {
            StopAllSound();
        }

        switch (prestate)
        {
            case PetAnimState.state_none:
                if (nextState == PetAnimState.state_normal)
                {
                    OnEnterNormal();
                    if (GetClip("idle")) self_animation.CrossFade("idle");
                }
                else if (nextState == PetAnimState.state_hungry)
                {
                    if (GetClip("hungry")) self_animation.Play("hungry");
                    if (GetClip("hungry_idle")) self_animation.PlayQueued("hungry_idle");
                }
                break;
            case PetAnimState.state_hello:
                if (nextState == PetAnimState.state_feed)
                {
                    m_isHungryToFeed = false;
                    if (GetClip("idle_eat_start")) self_animation.PlayQueued("idle_eat_start", QueueMode.PlayNow);
                    if (GetClip("idle_eat_idle")) self_animation.PlayQueued("idle_eat_idle");

                }
                else if (nextState == PetAnimState.state_click)
                {
                    if (GetClip("touch")) self_animation.Play("touch");
                }
                break;
            case PetAnimState.state_normal:

                // Disarming here keeps the idle timer from firing a random animation while in
                // another state.
                if (nextState != PetAnimState.state_normal)
                {
                    m_CanUpdateNormalTime = false;
                    m_t_internal = 0;
                }
                if (nextState == PetAnimState.state_click)
                {
                    if (GetClip("touch")) self_animation.Play("touch");
                }
                else if (nextState == PetAnimState.state_hungry)
                {
                    if (GetClip("hungry")) self_animation.CrossFadeQueued("hungry", 0.3f, QueueMode.PlayNow);
                    if (GetClip("hungry_idle")) self_animation.CrossFadeQueued("hungry_idle");
                }
                else if (nextState == PetAnimState.state_feed)
                {
                    m_isHungryToFeed = false;
                    if (GetClip("idle_eat_start")) self_animation.PlayQueued("idle_eat_start", QueueMode.PlayNow);
                    if (GetClip("idle_eat_idle")) self_animation.PlayQueued("idle_eat_idle");
                }
                else if (nextState == PetAnimState.state_randomAnim)
                {
                    Dictionary<int, Dictionary<string, List<string>>> petAnims = Singleton<PetManager>.getInstance().m_petPetCharacterAnims;
                    int petId = PetStageShowMgr.getInstance().GetCurPetid();
                    if (petAnims.ContainsKey(petId))
                    {
                        // Random.Range with int arguments excludes the upper bound, so the key is
                        // one of character1 to character4.
                        int randomId = Random.Range(1, 5);
                        string petKey = "character" + randomId;
                        if (petAnims[petId].ContainsKey(petKey))
                        {
                            string characterSound = string.Empty;
                            string[] anims = new string[0];
                            // The Lua function fills the clip list and the sound. When it is not
                            // registered, both stay empty: nothing plays and the wait below is 0
                            // s.
                            LuaGetAnimConfig LuaGetAnimConfigFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetAnimConfig>(LuaMessageID.GetAnimConfig);
                            if (LuaGetAnimConfigFunction != null)
                                LuaGetAnimConfigFunction(petId, petKey, out anims, out characterSound);

                            petSound.StopAllSound();

                            List<string> animsLisit = new List<string>(anims);
                            if (characterSound!= null && characterSound != string.Empty)
                            {
                                petSound.PlaySoundDelay(characterSound, 1.5f);
                            }

                            //在饥饿动画播放起始处加上
                            if (m_isHungry)
                            {
                                animsLisit.Insert(0, "eat_end");
                            }
                            PlayAnimQueued(animsLisit);

                            // The total sums only clips that could be loaded, e.g. 2.0 s and 1.5 s
                            // clips give 3.5 s. StopAllCoroutines drops any earlier wait, so only
                            // this timer clears m_isPlayChAnim.
                            float totalLength = GetAnimGroupLength(animsLisit);
                            StopAllCoroutines();
                            m_isPlayChAnim = true;
                            StartCoroutine(WaitForPlayChAnimEndDelay(totalLength));
                        }
                    }
                }
                break;
            case PetAnimState.state_hungry:
                if (nextState == PetAnimState.state_feed)
                {
                    // Entering feed from hungry sets m_isHungryToFeed, so later feed restarts and
                    // the exit to normal use the eat_* clips. Every other entry into feed uses the
                    // idle_eat_* clips.
                    m_isHungryToFeed = true;
                    if (GetClip("eat_start")) self_animation.PlayQueued("eat_start", QueueMode.PlayNow);
                    if (GetClip("eat_idle")) self_animation.PlayQueued("eat_idle");
                }
                else if (nextState == PetAnimState.state_normal)
                {
                    OnEnterNormal();
                    if (GetClip("eat_end")) self_animation.PlayQueued("eat_end", QueueMode.PlayNow);
                }
                break;
            case PetAnimState.state_click:
                if (nextState == PetAnimState.state_feed)
                {
                    m_isPlayChAnim = false;
                    m_isHungryToFeed = false;
                    if (GetClip("idle_eat_start")) self_animation.CrossFadeQueued("idle_eat_start", 0.01f, QueueMode.PlayNow);
                    if (GetClip("idle_eat_idle")) self_animation.CrossFadeQueued("idle_eat_idle");
                }
                break;
            case PetAnimState.state_feed:
                if (nextState == PetAnimState.state_hungry)
                {
                    if (GetClip("hungry")) self_animation.CrossFadeQueued("hungry", 0.3f, QueueMode.PlayNow);
                    if (GetClip("hungry_idle")) self_animation.CrossFadeQueued("hungry_idle");
                }
                else if (nextState == PetAnimState.state_normal)
                {
                    OnEnterNormal();
                    if (m_isHungryToFeed)
                    {
                        if (GetClip("eat_end")) self_animation.PlayQueued("eat_end", QueueMode.PlayNow);
                        if (GetClip("idle")) self_animation.PlayQueued("idle");
                    }
                    else
                    {
                        if (GetClip("idle_eat_end")) self_animation.PlayQueued("idle_eat_end", QueueMode.PlayNow);
                        if (GetClip("idle")) self_animation.PlayQueued("idle");
                    }
                }
                else if (nextState == PetAnimState.state_click)
                {
                    if (GetClip("touch")) self_animation.Play("touch");
                    // Clicking during feed closes the feed window, so the click state does not
                    // bounce straight back into feed.
                    m_isPlayFeedAnim = false;
                    m_feedAnimTime = 0;
                }
                break;
            case PetAnimState.state_randomAnim:
                if (nextState == PetAnimState.state_normal)
                {
                    OnEnterNormal();
                    if (GetClip("idle")) self_animation.CrossFade("idle");
                }
                else if (nextState == PetAnimState.state_click)
                {
                    if (GetClip("touch")) self_animation.Play("touch");
                }
                else if (nextState == PetAnimState.state_feed)
                {
                    m_isHungryToFeed = false;
                    if (GetClip("idle_eat_start")) self_animation.PlayQueued("idle_eat_start", QueueMode.PlayNow);
                    if (GetClip("idle_eat_idle")) self_animation.PlayQueued("idle_eat_idle");
                }
                break;
            case PetAnimState.state_birth:
                if (nextState == PetAnimState.state_hello)
                {
                    if (GetClip("hello")) self_animation.Play("hello");
                }
                break;
        }

        //如果状态改变至点击或喂食，清除缓存苹果，关爱心和音符特效
        if (nextState == PetAnimState.state_click || nextState == PetAnimState.state_feed)
        {
            CleanEatAppleArray();
            HideAllParticles();
        }
    }

    //外界调用点击宠物，播动画，关闭点击界面
    public void OnPetBeClicked(Vector2 pressPos)
    {
        // Clicks are ignored while hungry, during birth and in the transient none state, but the
        // log message and click effect are still sent.
        if (m_curAnimState != PetAnimState.state_hungry && m_curAnimState != PetAnimState.state_birth && m_curAnimState != PetAnimState.state_none)
        {
            EnterState(PetAnimState.state_click);
        }
        
        ClickPetEffect(pressPos);
    }

    //点击后3D表现，表现逻辑都写到lua
    public void ClickPetEffect(Vector2 pressPos)
    {
        //计费点上传
        LuaMessageMgr.SendMessage("CS_BILOG_BUTTON", "City.Pet" + '\x0001' + "ClickPet" + '\x0001' + "PET");

        Vector3 screenTo2DFlash = GameUtils.ScreenTo2DFlashViewportPoint(pressPos);
        float touchx = screenTo2DFlash.x;
        float touchy = screenTo2DFlash.y;
        // Sent to Lua as x|y, e.g. "0.25|0.6".
        string pointStr = touchx + "|" + touchy;
        LuaMessageMgr.SendMessage("ShowClickAnim", pointStr);
    }

    private IEnumerator WaitForPlayChAnimEndDelay(float t)
    {
        // Runs on this component, so StopAllCoroutines in EnterState cancels a pending wait.
        yield return new WaitForSeconds(t);
        m_isPlayChAnim = false;
    }

    //外部调用改变宠物是否饥饿状态，饥饿动画就播这个状态
    //m_isHungry = 饥饿：true，吃饱了：false
    public bool m_isHungry;

    private bool m_isPlayChAnim;//持续播个性化动作 或喂食

    private bool m_isPlayFeedAnim;//持续播喂食的状态

    private bool m_isFeedOnce;//喂食只进入喂食动画一次

    public bool m_isHungryToFeed;//判断在饥饿状态喂食还是正常状态喂食

    //外部调用喂食，无论何种状态都可喂食
    public void FeedPet()
    {
        // Only sets flags; the next UpdateAutoMat enters feed from hello, normal, hungry, click or
        // random animation, while none passes through normal first and birth waits. Clearing
        // m_isHungry makes the pet return to normal, not hungry, after eating.
        m_isPlayFeedAnim = true;
        m_isFeedOnce = true;
        m_isHungry = false;
    }

    private float m_feedAnimTime = 0;

    private void UpdateFeedAnimTime()
    {
        if (m_isPlayFeedAnim)
        {
            m_feedAnimTime += Time.deltaTime;
            // The window ends once accumulated frame time exceeds 2 s. m_feedAnimTime is reset by
            // the feed state and by clicks during feed, not here.
            if (m_feedAnimTime > 2f)
            {
                m_isPlayFeedAnim = false;
            }
        }
    }

    //队列播放动画
    private void PlayAnimQueued(List<string> anims)
    {
        // The first clip uses PlayNow to replace whatever is playing, and the rest queue behind
        // it. Unloadable names are skipped, so if the first clip is missing, the second queues
        // behind the current animation.
        if (anims.Count >= 1)
            if (GetClip(anims[0])) self_animation.PlayQueued(anims[0], QueueMode.PlayNow);
        for (int i = 1; i < anims.Count; i++)
        {
            if (GetClip(anims[i])) self_animation.PlayQueued(anims[i]);
        }
    }

    //获得动画队列长度
    private float GetAnimGroupLength(List<string> anims)
    {
        float length = 0;
        for (int i = 0; i < anims.Count; i++)
        {
            if (GetClip(anims[i]))
                length = length + self_animation.GetClip(anims[i]).length;
        }
        return length;
    }

    public void SetBirth()
    {
        // Sets the state directly, bypassing EnterState, so no sounds stop and no transition clips
        // run. The Default wrap mode lets birth end, which allows UpdateAutoMat to move on to
        // hello.
        m_curAnimState = PetAnimState.state_birth;
        if (GetClip("birth"))
        {
            self_animation["birth"].wrapMode = WrapMode.Default;
            self_animation.Play("birth");
        }
    }

    public void HideAllParticles()
    {
        for (int i = 0; i < allParticles.Length; i++)
        {
            GameUtils.TrySetAcitve(allParticles[i].gameObject, false);
        }
    }

    /// <summary>
    /// Idle timer state: the delay chosen by OnEnterNormal, whether the timer is running, and the
    /// elapsed seconds.
    /// </summary>
    private float m_randomInternal = 3;
    private bool m_CanUpdateNormalTime = false;
    private float m_t_internal = 0;

    //停止所有可能的音效动画协同
    public void StopAllSound()
    {
        if (petSound != null)
        {
            petSound.StopAllSound();
        }
    }

    //在eatApple中把新切出来的小苹果放到数组里，吃新苹果之前清理数组，避免苹果重复露出
    public void AddToEatAppleArray(GameObject appleEat)
    {
        // Stores the apple in the first empty slot. When every slot is taken, the apple is not
        // recorded, and CleanEatAppleArray will not destroy it.
        for (int i = 0; i < allEatApple.Length; i++)
        {
            if (null == allEatApple[i])
            {
                allEatApple[i] = appleEat;
                return;
            }
        }
    }

    public void CleanEatAppleArray()
    {
        // Slots are nulled after Destroy so AddToEatAppleArray can reuse them.
        for (int i = 0; i < allEatApple.Length; i++)
        {
            Destroy(allEatApple[i]);
            allEatApple[i] = null;
        }
    }
}
