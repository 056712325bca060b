using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the hero show stage (the "/Hero/HeroShow" prefab of the "WorldMapHeroShow" bundle) and the
/// hero list. Lua gives the hero ids in display order (SetHeroIDs); hero i's model and bundle are
/// both named "Hero_id". Tracks which heroes are loading so NewHeroShow never asks twice.
/// </summary>
public class NewHeroShowMgr
{
    private static NewHeroShowMgr _instance;

    /// <summary>
    /// The stage bundle is being loaded (set and cleared by BundleManager.LoadHeroBase).
    /// </summary>
    public bool m_isLoading = false;

    private int[] m_heroIDs = new int[0];
    private HashSet<int> m_loadingHeroes = new HashSet<int>();
    private GameObject m_heroStage = null;
    private NewHeroShow m_heroShow = null;

    public static NewHeroShowMgr getInstance()
    {
        if (_instance == null)
        {
            _instance = new NewHeroShowMgr();
        }
        return _instance;
    }

    /// <summary>
    /// The stage's NewHeroShow once InitHeroShow has run, else null.
    /// </summary>
    public NewHeroShow HeroShow
    {
        get { return m_heroShow; }
    }

    /// <summary>
    /// Hero ids by index, from Lua.
    /// </summary>
    public void SetHeroIDs(int[] heroIDs)
    {
        m_heroIDs = heroIDs ?? new int[0];
    }

    /// <summary>
    /// 0 for an index without a hero.
    /// </summary>
    public int GetHeroIDByIndex(int heroIndex)
    {
        if (heroIndex < 0 || heroIndex >= m_heroIDs.Length)
        {
            return 0;
        }
        return m_heroIDs[heroIndex];
    }

    public string GetHeroNameByIndex(int heroIndex)
    {
        return "Hero_" + GetHeroIDByIndex(heroIndex);
    }

    /// <summary>
    /// Makes the stage from the loaded bundle once and shows it.
    /// </summary>
    public void InitHeroShow()
    {
        if (m_heroStage == null)
        {
            GameObject prefab = BundleManager.Instance.GetObject("WorldMapHeroShow", "/Hero/HeroShow") as GameObject;
            if (prefab == null)
            {
                Debug.LogError("InitHeroShow: no /Hero/HeroShow in WorldMapHeroShow");
                return;
            }
            m_heroStage = Object.Instantiate(prefab) as GameObject;
            m_heroShow = m_heroStage.GetComponent<NewHeroShow>();
        }
        m_heroStage.SetActive(true);
    }

    public bool IsLoadingHero(int heroIndex)
    {
        return m_loadingHeroes.Contains(heroIndex);
    }

    public void StartLoadHero(int heroIndex)
    {
        m_loadingHeroes.Add(heroIndex);
    }

    public void EndLoadHero(int heroIndex)
    {
        m_loadingHeroes.Remove(heroIndex);
    }

    /// <summary>
    /// Hero heroIndex's bundle is in: the stage makes the hero and runs what waited for it.
    /// </summary>
    public void OnHeroLoad(int heroIndex)
    {
        if (m_heroShow == null)
        {
            EndLoadHero(heroIndex);
            return;
        }
        m_heroShow.SetHeroPrefabByIndex(heroIndex);
        m_heroShow.OnHeroLoad();
    }

    public void DisposeHeroBundle(int heroIndex)
    {
        BundleManager.Instance.DisposeBundleDeeply(GetHeroNameByIndex(heroIndex));
    }

    /// <summary>
    /// The stage's hide clip has ended: the stage is put away.
    /// </summary>
    public void OnHideHeroStageEnd()
    {
        if (m_heroStage != null)
        {
            m_heroStage.SetActive(false);
        }
    }

    /// <summary>
    /// Hero voices play only while the stage is shown.
    /// </summary>
    public bool CanPlaySound()
    {
        return m_heroStage != null && m_heroStage.activeSelf;
    }
}
