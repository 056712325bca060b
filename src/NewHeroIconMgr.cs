/*
 * Exposes one pooled hero head object to Lua under the table name HeroIconMgr. Init builds the
 * single instance and registers it, and scripts then call its named void functions to spawn, show,
 * hide, animate or despawn the head. The spawned object and its LuaMono are shared state that
 * InitHeroIcon sets and DestroyHeroIcon clears, so PlayAnim relies on InitHeroIcon having run.
 */
using UnityEngine;

public class NewHeroIconMgr : CSharpClass
{
	static NewHeroIconMgr _instance;
	LuaMono heroHeadScrip;
	GameObject heroHead;

	/// <summary>
	/// These keys are the names Lua scripts use to look up each function.
	/// </summary>
	NewHeroIconMgr()
	{
		MyVoidDelegate InitHero = new MyVoidDelegate(InitHeroIcon);
		MyVoidDelegate DestroyHero = new MyVoidDelegate(DestroyHeroIcon);
		MyVoidDelegate ShowHero = new MyVoidDelegate(ShowHeroIcon);
		MyVoidDelegate HideHero = new MyVoidDelegate(HideHeroIcon);
		MyVoidDelegate PlayAnimFunc = new MyVoidDelegate(PlayAnim);
		m_funcVoidList.Add("InitHeroIcon", InitHero);
		m_funcVoidList.Add("DestroyHeroIcon", DestroyHero);
		m_funcVoidList.Add("ShowHeroIcon", ShowHero);
		m_funcVoidList.Add("HideHeroIcon", HideHero);
		m_funcVoidList.Add("PlayAnim", PlayAnimFunc);
	}

	public static void Init()
	{
		if (_instance == null)
		{
			_instance = new NewHeroIconMgr();
			LuaScriptManager.instance.AddLuaTable("HeroIconMgr", _instance);
		}
	}

	void InitHeroIcon(params object[] args)
	{
		// Later calls reuse the head that is already spawned and only hide it again.
		if (heroHead == null)
		{
			heroHead = PoolManager.Spawn("HeroHead");
			heroHead.transform.position = GlobalConfig.HeroHeadConfig.k_ShowPos;
			heroHeadScrip = heroHead.GetComponent<LuaMono>();
		}
		heroHead.SetActive(false);
	}

	void DestroyHeroIcon(params object[] args)
	{
		if (heroHead != null)
		{
			heroHead.SetActive(false);
			PoolManager.Despawn(heroHead);
			heroHead = null;
			heroHeadScrip = null;
		}
	}

	void ShowHeroIcon(params object[] args)
	{
		if (heroHead != null)
		{
			heroHead.SetActive(true);
		}
	}

	void HideHeroIcon(params object[] args)
	{
		if (heroHead != null)
		{
			heroHead.SetActive(false);
		}
	}

	//播放新动作
	void PlayAnim(params object[] args)
	{
		// args[0] must be a boxed int, because unboxing to int fails for any other type.
		int aniType = (int)args[0];
		heroHeadScrip.CallVoidFunction("SetHeroAnim", aniType);
	}
}
