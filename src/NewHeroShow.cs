/*
 * Shows one selected hero model on a stage, tracking heroes in per-index arrays sized by the Lua
 * constant SA_Hero.HeroCount, where index -1 means no selection. ShowHero, SwitchHeroIn,
 * SwitchHeroOut and SwitchHero act at once on a hero whose object exists; otherwise GetHeroByIndex
 * starts a bundle load and the next step waits in heroModeDelegate until OnHeroLoad.
 * SetHeroPrefabByIndex builds a hero from its loaded bundle, and DestroyHero releases it with its
 * sounds. Each step reports its end to Lua by message name, and Update drives the selected hero's
 * idle and touch animations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NewHeroShow : MonoBehaviour
{
	/// <summary>
	/// This is a one-shot continuation that runs after an asynchronous hero load finishes.
	/// OnHeroLoad runs it once the selected hero exists and clears it first, so it fires only once.
	/// </summary>
	private HeroDelegate heroModeDelegate = null;
	
	/// <summary>
	/// m_heroes, m_animators and m_heroScale are parallel arrays by hero index; a null hero entry
	/// means not loaded, and GetHeroByIndex then requests it.
	/// </summary>
	private Animator[] m_animators = null;
	private GameObject[] m_heroes = null;
	private GameObject m_heroPrefab = null;
	/// <summary>
	/// Scale reapplied as localScale whenever a hero is reparented; outside debug mode
	/// SetHeroByIndex stores the hero's world scale here.
	/// </summary>
	private Vector3[] m_heroScale = null;

    public GameObject m_background;
	private int m_selectHeroIndex = 0;
	private int m_selectHeroState = 0;
	private int m_selectHeroCamp = 0;
	private GameObject m_pointPos = null;
	private GameObject m_heroesGO = null;
	private Material[] m_heroCamp = null;
	private int[] m_heroesCamp = null;

	private int m_touchX = 0;
	private int m_touchY = 0;
	/// <summary>
	/// One idle counter for whichever hero is selected, sent to its animator as idleTime.
	/// </summary>
	private float m_idleTime = 0;

	public bool debugHeroShow = false;	
	
	public Color ambientLight;
	public float shadowDis;
	public int shadowCascades;

    private LoadNavMesh loadNavMesh;

    #region Unity function
    public void Awake()
	{
		debugHeroShow = false;
		
		if (debugHeroShow)
		{
			CustomResManager.SetResQuality(GlobalSetting.E_DEVICE_CLASS.E_HighEnd_Device);
			RenderSettings.ambientLight = ambientLight;
			QualitySettings.shadowDistance = shadowDis;
			QualitySettings.shadowCascades = shadowCascades;
			CustomResManager.appResPath = Application.streamingAssetsPath;
			CustomResManager.docResPath = Application.streamingAssetsPath + "/..";
		}
		
		m_heroesCamp = new int[InvokeLua.Instance.GetLuaConst("SA_Hero.HeroCount")];
		if (debugHeroShow)
		{
			m_heroesCamp[0] = 2;
			m_heroesCamp[1] = 1;
			m_heroesCamp[2] = 1;
			m_heroesCamp[3] = 1;
			m_heroesCamp[4] = 1;
		}
		
		m_heroCamp = new Material[3];
		m_heroCamp[0] = CustomResManager.Load("Materials/Hero/HeroBG_1") as Material;
		m_heroCamp[1] = CustomResManager.Load("Materials/Hero/HeroBG_2") as Material;
		m_heroCamp[2] = CustomResManager.Load("Materials/Hero/HeroBG_3") as Material;
		
		// Same length as m_heroesCamp, so one hero index addresses every per-hero array.
		m_animators = new Animator[InvokeLua.Instance.GetLuaConst("SA_Hero.HeroCount")];
		m_heroes = new GameObject[InvokeLua.Instance.GetLuaConst("SA_Hero.HeroCount")];
		m_heroScale = new Vector3[InvokeLua.Instance.GetLuaConst("SA_Hero.HeroCount")];


        
        // Heros is the parent a shown hero rests under and HeroPos the parent the switch steps
        // move a hero to; if either child is missing, reading .gameObject throws here.
        m_heroesGO = transform.FindChild("Heros").gameObject;
		
		m_pointPos = transform.FindChild("HeroPos").gameObject;
		
		if (debugHeroShow)
		{
			for (int i = 0; i < InvokeLua.Instance.GetLuaConst("SA_Hero.HeroCount"); i++)
			{
				int id = NewHeroShowMgr.getInstance().GetHeroIDByIndex(i);
				m_heroes[i] = m_heroesGO.transform.FindChild("Hero_" + id).gameObject;
				m_heroes[i].SetActive(false);
				m_animators[i] = m_heroes[i].transform.GetComponent<Animator>();
				m_animators[i].enabled = debugHeroShow;
				m_heroScale[i] = m_heroes[i].transform.localScale;
			}
			m_selectHeroIndex = 0;
			m_heroes[0].SetActive(true);
        }   
    }

    // Use this for initialization
    public void Start()
	{
	}

    public void UpdateIdelTime(Animator animator,float t)
	{
        m_idleTime = t;
		animator.SetFloat("idleTime", m_idleTime);
	}
	
	// Update is called once per frame
	public void Update()
	{
		
		// Nothing is animated without a selected, loaded hero that has an animator.
		if (m_selectHeroIndex == -1)
		{
			return;
		}
		
		if (null == m_heroes[m_selectHeroIndex])
		{
			return;
		}
		
		Animator animator = m_animators[m_selectHeroIndex];
		if (null == animator)
		{
			return;
		}

 
		// A fresh random value each frame for the animator's transitions; isInIdle3 below mirrors
		// whether layer 0 is in idle_3.
		animator.SetFloat("random", UnityEngine.Random.value);

		AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
		if (info.IsName("idle_3"))
		{
			animator.SetBool("isInIdle3",true);
		}
		else
		{
			animator.SetBool("isInIdle3", false);
		}

		// With no touch the idle time grows, e.g. three frames of 0.02 s add 0.06 s; any touch
		// resets it to 0 and falls through to the special animation.
		if (debugHeroShow)
		{
			if (Input.touchCount == 0)
			{
				UpdateIdelTime(animator, m_idleTime + Time.deltaTime);
				return;
			}
		}
		else
		{
			if (SwfInput.touchCount == 0)
			{
				UpdateIdelTime(animator, m_idleTime + Time.deltaTime);
				return;
			}
		}
		
		UpdateIdelTime(animator, 0);
		
		if (debugHeroShow)
		{
			Vector3 pos = Input.touches[0].position;
			Debug.Log("debugHeroShow " + pos);
		}
		
		if (!debugHeroShow)
		{
			UpdateTouch();
		}

        // On touch, the hero with ID 3006 uses its own state names; a hero in idle_4 or idle_3
        // jumps to the matching end state, and otherwise the special starts unless one of its
        // states is already playing, so a held touch does not restart it every frame.
        if (NewHeroShowMgr.getInstance().GetHeroIDByIndex(m_selectHeroIndex) == 3006)
        {
            if (info.IsName("idle_4"))
            {
                animator.Play("idle_4_special1_end_1");
            }
            else if (!info.IsName("idle_1_2_3_special1_end_1") && !info.IsName("idle_4_special1_end_1"))
            {
                animator.Play("idle_1_2_3_special1_end_1");
            }
        }
        else
        {
            if (info.IsName("idle_3"))
            {
                animator.Play("idle_3_special1_end_1");
            }
            else if (!info.IsName("idle_1_2_special1") && !info.IsName("idle_3_special1_end_1"))
            {
                animator.Play("idle_1_2_special1");
            }
        }
        
        
    }
	
	private void UpdateMouse()
	{
    }

    private void UpdateTouch()
	{
		// Only the first touch is read: its start position is stored, and its end calls
		// UpdateMouse.
		if(SwfInput.touches[0].phase == TouchPhase.Began)
		{
			m_touchX = (int)SwfInput.touches[0].position.x;
			m_touchY = (int)SwfInput.touches[0].position.y;
		}
		else if(SwfInput.touches[0].phase == TouchPhase.Ended)
		{
			UpdateMouse();
		}
	}

    #endregion
    #region Switch Hero
    public void OnShowHeroStage()
	{
		
		
	}
	
	public void OnHideHeroStage()
	{
		
	}

    #endregion

    /// <summary>
    /// Called when a hero bundle finishes loading. The pending continuation runs first, if the
    /// selected hero exists; otherwise it waits for a later load. If the
    /// stage was hidden in the meantime, every hero is unloaded again; otherwise the animator
    /// of the selected hero, if present, is enabled.
    /// </summary>
    public void OnHeroLoad()
	{
		if (null != heroModeDelegate && m_selectHeroIndex != -1 && null != m_heroes[m_selectHeroIndex])
		{
			HeroDelegate pending = heroModeDelegate;
			heroModeDelegate = null;
			pending();
		}
		
		if (!gameObject.activeSelf)
		{
			UnloadAllHeroes();
			return;
		}

		if (m_selectHeroIndex == -1 || null == m_heroes[m_selectHeroIndex] || null == m_animators[m_selectHeroIndex])
		{
			return;
		}

		SetCurHeroAnimShow();
	}

    public void ShowHero(int newHeroIndex)
	{
		// Even with no hero selected, Lua still receives HeroInitEnd.
		m_selectHeroIndex = newHeroIndex;
		if (m_selectHeroIndex == -1)
		{
			OnHeroInitEnd();
			return;
		}
		
		// isInit is true when the hero is already loaded. No load follows then, so the end step
		// and enabling run here. Otherwise they happen through OnHeroLoad.
		bool isInit = null != m_heroes[m_selectHeroIndex];
		heroModeDelegate = isInit ? null : (HeroDelegate)OnHeroInitEnd;
		GetHeroByIndex(m_selectHeroIndex);
		// GetHeroByIndex on a loaded hero runs SetHeroByIndex, which turns its animator off
		// outside debug mode, so SetCurHeroAnimShow must follow to turn it back on.
		if (isInit)
		{
			OnHeroInitEnd();
			SetCurHeroAnimShow();
		}
	}
	
	public void SwitchHeroOut()
	{
		if (m_selectHeroIndex == -1)
		{
			OnHeroSwitchOutEnd();
			return;
		}
		
		// Whether loaded now or after a load, the out step ends in OnHeroSwitchOutEnd, which
		// outside debug mode destroys this hero again.
		if (m_heroes[m_selectHeroIndex])
		{
			GetHeroByIndex(m_selectHeroIndex);
			SwitchHeroOutAnim();
		}
		else
		{
			heroModeDelegate = SwitchHeroOutAnim;
			GetHeroByIndex(m_selectHeroIndex);
		}
	}
	
	public void SwitchHeroIn(int heroIndex)
	{
		m_selectHeroIndex = heroIndex;
		if (m_selectHeroIndex == -1)
		{
			OnHeroSwitchInEnd();
			return;
		}
		
		// The continuation is set before the load request because GetHeroByIndex may start an
		// asynchronous load. An already loaded hero is only reactivated, so it enters at once.
		bool isLoaded = null != m_heroes[m_selectHeroIndex];
		heroModeDelegate = isLoaded ? null : (HeroDelegate)SwitchHeroInAnim;
		GetHeroByIndex(m_selectHeroIndex);
		
		// SetHeroByIndex, reached through GetHeroByIndex for a loaded hero, left the animator off;
		// SetCurHeroAnimShow turns it on after the in step.
		if (debugHeroShow || isLoaded)
		{
			SwitchHeroInAnim();
			SetCurHeroAnimShow();
		}
	}
	
	/// <summary>
	/// args[0] is a move type and args[1] a hero index, both parsed from their string form; only
	/// the SA_HeroSwitch.MoveIn value does anything.
	/// </summary>
	public void SwitchHero(params object[] args)
	{
		int moveType = int.Parse(args[0].ToString());
		bool isInit = false;
		
		if (moveType == InvokeLua.Instance.GetLuaConst("SA_HeroSwitch.MoveIn"))
		{ //Switch in
			m_selectHeroIndex = int.Parse(args[1].ToString());
			
			GetHeroByIndex(m_selectHeroIndex);
			
			// Unlike SwitchHeroIn, readiness is judged after the load request by
			// NewHeroShowMgr.IsLoadingHero rather than by a null hero entry.
			if (debugHeroShow || (!NewHeroShowMgr.getInstance().IsLoadingHero(m_selectHeroIndex)))
			{
				isInit = true;
				SwitchHeroInAnim();
			}
			else
			{
				heroModeDelegate = SwitchHeroInAnim;
			}
		}
		
		if (isInit)
		{
			SetCurHeroAnimShow();
		}
	}

    #region 回调

    /// <summary>
    /// Activates the selected hero, if any, then sends HeroInitEnd to Lua; it runs directly or as
    /// the pending step after a load.
    /// </summary>
    private void OnHeroInitEnd()
	{
		if (m_selectHeroIndex != -1)
		{
			m_heroes[m_selectHeroIndex].SetActive(true);
		}
		
		LuaMessageMgr.SendMessage("HeroInitEnd", string.Empty);
	}

    #endregion


    #region private fun
    private Material GetHeroMaterial(int heroIndex)
	{
		int camp = m_heroesCamp[heroIndex];
		return m_heroCamp[camp - 1];
	}
	
	private void SetCurHeroAnimShow()
	{
		if (!debugHeroShow)
		{
			if (m_selectHeroState == InvokeLua.Instance.GetLuaConst("SA_HeroState.Not"))
			{
				m_animators[m_selectHeroIndex].enabled = true;
			}
			else
			{
				m_animators[m_selectHeroIndex].enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Does nothing for a hero that is not loaded. Sounds are removed before the bundle is passed
	/// to DisposeHeroBundle, and the null entry makes the next GetHeroByIndex load the hero again.
	/// </summary>
	private void DestroyHero(int heroIndex)
	{
		if (null != m_heroes[heroIndex])
		{
			UnloadHeroSounds(heroIndex);
			GameObject.Destroy(m_heroes[heroIndex]);
			m_heroes[heroIndex] = null;
			NewHeroShowMgr.getInstance().DisposeHeroBundle(heroIndex);
		}
	}
	
	/// <summary>
	/// Moves the selected hero under HeroPos at the origin with its stored scale and no rotation,
	/// then finishes the switch out; the hero object must exist.
	/// </summary>
	private void SwitchHeroOutAnim()
	{
		m_heroes[m_selectHeroIndex].transform.parent = m_pointPos.transform;
		m_heroes[m_selectHeroIndex].transform.localPosition = Vector3.zero;
		m_heroes[m_selectHeroIndex].transform.localScale = m_heroScale[m_selectHeroIndex];
		m_heroes[m_selectHeroIndex].transform.localEulerAngles = Vector3.zero;
		OnHeroSwitchOutEnd();
	}
	
	/// <summary>
	/// Same placement under HeroPos, after which OnHeroSwitchInEnd moves the hero back under Heros.
	/// </summary>
	private void SwitchHeroInAnim()
	{
		m_heroes[m_selectHeroIndex].transform.parent = m_pointPos.transform;
		m_heroes[m_selectHeroIndex].transform.localPosition = Vector3.zero;
		m_heroes[m_selectHeroIndex].transform.localScale = m_heroScale[m_selectHeroIndex];
		m_heroes[m_selectHeroIndex].transform.localEulerAngles = Vector3.zero;
		OnHeroSwitchInEnd();
	}
	
	public void HideHero()
	{
		m_heroes[m_selectHeroIndex].transform.parent = m_pointPos.transform;
		m_heroes[m_selectHeroIndex].transform.localPosition = Vector3.zero;
		m_heroes[m_selectHeroIndex].transform.localScale = m_heroScale[m_selectHeroIndex];
		m_heroes[m_selectHeroIndex].transform.localEulerAngles = Vector3.zero;
		
		// The Animation on this object is not restarted if the hide clip is already playing.
		if (!gameObject.animation.IsPlaying("HeroSwitchHideByOrder"))
		{
			gameObject.animation.Play("HeroSwitchHideByOrder");
		}
	}
	
		//this is like an animation end callback
	private void OnHeroSwitchOutEnd()
	{
		// Outside debug mode the hero that leaves is destroyed and its bundle disposed, so
		// switching back loads it again; every other loaded hero is only deactivated.
		if (!debugHeroShow && m_selectHeroIndex != -1)
		{
			DestroyHero(m_selectHeroIndex);
		}
		
		for (int index = 0; index < m_heroes.Length; index++)
		{ 
			if (m_heroes[index])
			{ 
				m_heroes[index].SetActive(false);
			}
		}
		
		LuaMessageMgr.SendMessage("HeroSwitchOutEnd", string.Empty);
	}

	private void OnHeroSwitchInStart()
	{
		for (int index = 0; index < m_heroes.Length; index++)
		{
			if (m_heroes[index])
			{
				if (index == m_selectHeroIndex)
				{
					m_heroes[index].SetActive(true);
				}
				else
				{
					m_heroes[index].SetActive(false);
				}
			}
		}
	}

	//this is like an animation end callback
	private void OnHeroSwitchInEnd()
	{
		// Leaves only the selected hero active and parents it back under Heros with its stored
		// scale.
		for (int index = 0; index < m_heroes.Length; index++)
		{
			if (m_heroes[index])
			{
				if (index == m_selectHeroIndex)
				{
					m_heroes[index].SetActive(true);
				}
				else
				{
					m_heroes[index].SetActive(false);
				}
			}
		}
		
		if (m_selectHeroIndex != -1)
		{
			m_heroes[m_selectHeroIndex].transform.parent = m_heroesGO.transform;
			m_heroes[m_selectHeroIndex].transform.localPosition = Vector3.zero;
			m_heroes[m_selectHeroIndex].transform.localScale = m_heroScale[m_selectHeroIndex];
			m_heroes[m_selectHeroIndex].transform.localEulerAngles = Vector3.zero;
		}
		
		LuaMessageMgr.SendMessage("HeroSwitchInEnd", string.Empty);
	}
	
	private void HideHeroEnd()
	{
		NewHeroShowMgr.getInstance().OnHideHeroStageEnd();
	}

	public void RotaHero(params object[] args)
	{
	}
	
	public void PlaySelectAnim(params object[] args)
	{
		// args[0] is a hero index in string form; calls for any hero but the selected one are
		// ignored.
		int heroIndex = int.Parse(args[0].ToString());
		
		if (heroIndex != m_selectHeroIndex)
			return;

		Animator animator = m_animators[m_selectHeroIndex];
		if (null == animator)
		{
			return;
		}

		animator.enabled = true;

		AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);


		// The special is not restarted while one of these states is already playing.
		if (info.IsName("idle_1_2_special1") || info.IsName("idle_3_special1_end_1"))
		{ 
		}
		else
		{
            if (NewHeroShowMgr.getInstance().GetHeroIDByIndex(m_selectHeroIndex) == 3006)
            {
                animator.Play("idle_1_2_3_special1_end_1");
            }
            else
            {
                animator.Play("idle_1_2_special1");
            }
            
		}
	}
	
	public void SetHeroPrefabByIndex(int heroIndex)
	{
		int id = NewHeroShowMgr.getInstance().GetHeroIDByIndex(heroIndex);
		
		// EndLoadHero runs before the retry below, whose GetHeroByIndex starts a new load only
		// when IsLoadingHero is false.
		NewHeroShowMgr.getInstance().EndLoadHero(heroIndex);
		
		// After the load, the prefab is fetched by hero name. If it is missing, the hero is
		// requested again and fetched a second time. If it is still null, creation waits for
		// that load.
		m_heroPrefab = BundleManager.Instance.GetObject(NewHeroShowMgr.getInstance().GetHeroNameByIndex(heroIndex)) as GameObject;
		
		if (m_heroPrefab == null)
		{
			GetHeroByIndex(heroIndex);
			m_heroPrefab = BundleManager.Instance.GetObject(NewHeroShowMgr.getInstance().GetHeroNameByIndex(heroIndex)) as GameObject;
			if (m_heroPrefab == null)
			{
				return;
			}
		}
		
		// A successful build instantiates the prefab, registers its sounds and then places it
		// through SetHeroByIndex.
		m_heroes[heroIndex] = GameObject.Instantiate(m_heroPrefab) as GameObject;
		
		LoadHeroSounds(heroIndex);
		
		SetHeroByIndex(heroIndex);
	}

	private void LoadHeroSounds(int heroIndex)
	{
		// Every object of exactly type AudioClip in the hero's bundle is added to the sound cache
		// under its key; UnloadHeroSounds removes the same keys.
		var resMap = BundleManager.Instance.GetObjects(NewHeroShowMgr.getInstance().GetHeroNameByIndex(heroIndex));
		foreach(var kv in resMap)
		{
			if(kv.Value.GetType() == typeof(AudioClip))
			{
				SoundManager.getInstance().m_cacheSound.Add(kv.Key, kv.Value);
			}
		}
	}
	
	private void UnloadHeroSounds(int heroIndex)
	{
		var resMap = BundleManager.Instance.GetObjects(NewHeroShowMgr.getInstance().GetHeroNameByIndex(heroIndex));
		foreach(var kv in resMap)
		{
			if(kv.Value.GetType() == typeof(AudioClip))
			{
				SoundManager.getInstance().m_cacheSound.Remove(kv.Key);
			}
		}
	}

    #endregion

    private void GetHeroByIndex(int heroIndex)
	{
		// A missing hero is found as child Hero_ plus its ID in debug mode, or loaded through the
		// bundle manager unless a load is already running; an existing one is reactivated and
		// placed again.
		if (m_heroes[heroIndex] == null)
		{
			if (debugHeroShow)
			{
				int id = NewHeroShowMgr.getInstance().GetHeroIDByIndex(heroIndex);
				m_heroes[heroIndex] = gameObject.transform.FindChild("Hero_" + id).gameObject;
			}
			else
			{
				if (!NewHeroShowMgr.getInstance().IsLoadingHero(heroIndex))
				{ 
					NewHeroShowMgr.getInstance().StartLoadHero(heroIndex);
					BundleManager.Instance.LoadHero(heroIndex);
				}
			}
		}
		else
		{
			SetHeroByIndex(heroIndex);
		}
	}

    #region 场景调用

    public void SetHeroByIndex(int heroIndex)
	{
		// Places the hero under Heros at the origin and leaves its animator off outside debug mode
		// until SetCurHeroAnimShow enables it.
		m_heroes[heroIndex].SetActive(true);
		m_animators[heroIndex] = m_heroes[heroIndex].transform.GetComponent<Animator>();
		m_animators[heroIndex].enabled = debugHeroShow;
		m_heroes[heroIndex].transform.parent = m_heroesGO.transform;
		m_heroes[heroIndex].transform.localPosition = Vector3.zero;
		
		// The character_shadow child must exist; it is hidden only on low-end devices.
		if (GlobalSetting.m_DeviceClass == GlobalSetting.E_DEVICE_CLASS.E_LowEnd_Device)
		{
			m_heroes[heroIndex].transform.FindChild("character_shadow").gameObject.SetActive(false);
		}
        else
		{
			m_heroes[heroIndex].transform.FindChild("character_shadow").gameObject.SetActive(true);
		}
		
		if (!debugHeroShow)
		{
			// Read after reparenting, so the stored scale is the hero's world scale under Heros;
			// the switch steps reapply it as localScale.
			m_heroScale[heroIndex] = m_heroes[heroIndex].transform.lossyScale;
		}
	}
	
	public void UnloadAllHeroes()
	{
		// Destroys every loaded hero by index; empty entries are skipped inside DestroyHero.
		for (int index = 0; index < InvokeLua.Instance.GetLuaConst("SA_Hero.HeroCount"); index++)
		{
			DestroyHero(index);
		}
	}

    /// <summary>
    /// 播放解锁动画
    /// </summary>
    public void PlayUnlockAnim()
    {
        int heroID = NewHeroShowMgr.getInstance().GetHeroIDByIndex(m_selectHeroIndex);
        // The stage camera clip is named after the hero ID, e.g. ID 3001 plays camera_hero_3001,
        // and it starts even if the hero has no animator.
        transform.animation.Play("camera_hero_" + heroID);
        Animator animator = m_animators[m_selectHeroIndex];

        if (null == animator)
        {
            return;
        }

        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);

        // The hero state depends on the ID: 3006 has its own, 3003 and 3001 share one, and every
        // other hero gets the third.
        if (heroID == 3006)
        {
            animator.Play("idle_3_to_1");
        }
        else if (heroID == 3003 || heroID == 3001)
        {
            animator.Play("idle_1_2_special1");
        }
        else
        {
            animator.Play("idle_3_special1_end_1");
        }
    }
    /// <summary>
    /// 解锁开始
    /// </summary>
    public void OnUnlockCameraAnimStart()
    {
        // The background stays hidden until PlayUnlockAnimEnd; Lua is notified even when the hero
        // object is missing.
        m_background.SetActive(false);
        LuaMessageMgr.SendMessage("HeroUnlockAnimStart", string.Empty);

        GameObject gameHero = m_heroes[m_selectHeroIndex];
        if(null == gameHero)
        {
            return;
        }
        HeroEvent heroEvent = gameHero.GetComponent<HeroEvent>();
        heroEvent.OnUnlockCameraAnimStart();
    }

    /// <summary>
    /// 解锁结束
    /// </summary>
    public void OnUnlockCameraAnimEnd()
    {
        // Lua is notified before the hero check, so the message is sent even with no hero object.
        LuaMessageMgr.SendMessage("HeroUnlockAnimEnd", string.Empty);

        GameObject gameHero = m_heroes[m_selectHeroIndex];
        if (null == gameHero)
        {
            return;
        }
        HeroEvent heroEvent = gameHero.GetComponent<HeroEvent>();
        heroEvent.OnUnlockCameraAnimEnd();
    }

    public void PlayUnlockAnimEnd()
    {
        m_background.SetActive(true);
    }

    public void OnUnlockCameraAnimShowEnd()
    {
        LuaMessageMgr.SendMessage("HeroUnlockAnimShowEnd", string.Empty);
    }

    public void OnUnlockCameraAnimHideStart()
    {
        LuaMessageMgr.SendMessage("HeroUnlockAnimHideStart", string.Empty);
    }

    #endregion

    #region 测试代码
    public void DebugSwitchHero()
    {
    	// The current hero switches out first, which outside debug mode destroys it; the next
    	// index wraps to 0, e.g. with 5 heroes index 4 goes to 0.
    	SwitchHeroOut();
    	
    	int heroIndex = m_selectHeroIndex + 1;
    	if (InvokeLua.Instance.GetLuaConst("SA_Hero.HeroCount") <= heroIndex)
    	{
    		heroIndex = 0;
    	}
    	
    	SwitchHeroIn(heroIndex);
    }
    #endregion
}
