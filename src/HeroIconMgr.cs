/*
 * Keeps one pooled hero head icon in a lazily created singleton and forwards show, hide, animation
 * and state calls to its HeroHead component. DestroyHeroIcon returns it to the pool and clears
 * both references, so a later Init spawns a new one.
 */
using UnityEngine;

public class HeroIconMgr
{
    private static HeroIconMgr _instance;
    private GameObject heroHead = null;
    static HeroIconMgr()
    {
    }
    
    private HeroHead headScript;

    public static HeroIconMgr getInstance()
    {
        if (_instance == null)
        {
            _instance = new HeroIconMgr();
        }
        return _instance;
    }

    public void Init()
    {
        // In the city nothing is spawned and the guarded calls below do nothing; a repeated Init
        // elsewhere reuses the existing head and only hides it.
        if(!Loading.IsCity)
        {
            if (heroHead == null)
            {
                heroHead = PoolManager.Spawn("HeroHead");
                heroHead.transform.position = GlobalConfig.HeroHeadConfig.k_ShowPos;
                headScript = heroHead.GetComponent<HeroHead>();
            }
            heroHead.SetActive(false);
        }
    }

	public void DestroyHeroIcon()
	{
		if (heroHead)
		{
			heroHead.SetActive(false);
			PoolManager.Despawn(heroHead);
		    heroHead = null;
			headScript = null;
		}
	}
	
	public void ShowHeroIcon(int headindex)
	{
		if (heroHead)
		{
	    	heroHead.SetActive(true);				
			// The index is lowered by one, so index 1 selects head 0.
			headScript.SetHeroHeads(headindex - 1);
		}
	}
	
	public void HideHeroIcon()
	{
		if (heroHead)
		{
	    	heroHead.SetActive(false);				
		}
	}
	
	public void PlayAnim(int anim)
	{
		headScript.SetHeroAnim(anim);
	}
	

	public void SetInBattle(bool b)
	{
		if(headScript != null)
			headScript.SetInBattle();
	}

    public void SetHeroHeadState(int headstate)
    {
        if (headScript != null)
            headScript.SetHeroHeadState(headstate);
    }
}
