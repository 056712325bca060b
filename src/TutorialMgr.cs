using UnityEngine;

/// <summary>
/// The first-time tutorial: whether it runs offline (without the server, on a fixed city), the
/// tutorial's city record, the FTE stage from the "WorldMapFTE" bundle, and the scripted map
/// battle's state.
/// </summary>
public class TutorialMgr
{
    private static TutorialMgr m_instance;

    //离线教程（不连服务器，使用固定的城市）
    public bool m_isTutorialOffLine = false;

    //教程中自己的城市
    public CPointCity cityInfo;

    public GameObject m_fteStage;

    //教程地图战斗
    public bool inTutorialMapBattle = false;
    public bool inTutorialMapBattleRefresh = false;
    public TutorialMapBattle m_battleMap;
    public BattleObjCreator m_shipCreator;
    public int m_BattleRound = 0;

    //教程中各条行军的出发坐标（x*10000+y），每个战斗点一条
    private const int k_maxBattlePoints = 16;
    public int[] m_AttackSrcPoses = new int[k_maxBattlePoints];

    public bool m_isNpcDead = false;

    public static TutorialMgr getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new TutorialMgr();
        }
        return m_instance;
    }

    public bool IsTutorialOffLine()
    {
        return m_isTutorialOffLine;
    }

    /// <summary>
    /// The tutorial's city is known once its map point arrived.
    /// </summary>
    public bool IsMyCityOK()
    {
        return cityInfo != null;
    }

    /// <summary>
    /// The FTE bundle is in: the stage is made once and Lua is told the bundle is ready.
    /// </summary>
    public void OnStageLoadEnd()
    {
        if (m_fteStage == null)
        {
            Object prefab = BundleManager.Instance.GetObject("WorldMapFTE", "FTEStage");
            if (prefab != null)
            {
                m_fteStage = Object.Instantiate(prefab) as GameObject;
            }
        }

        LuaOnCustomBundleLoadEnd loadEnd = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnCustomBundleLoadEnd>(LuaMessageID.OnCustomBundleLoadEnd);
        if (loadEnd != null)
        {
            loadEnd("WorldMapFTE", string.Empty);
        }
    }

    public bool GetInTutorialMapBattleNew()
    {
        return inTutorialMapBattle && m_battleMap == null;
    }

    public void setInTutorialMapBattle(bool inBattle, TutorialMapBattle battleMap)
    {
        inTutorialMapBattle = inBattle;
        m_battleMap = battleMap;
        m_shipCreator = battleMap != null ? battleMap.m_shipCreator : null;
    }

    public void AddRound()
    {
        m_BattleRound++;
    }

    public void SetCameraStopFollow()
    {
        if (m_battleMap != null)
        {
            m_battleMap.SetCameraStopFollow();
        }
    }
}
