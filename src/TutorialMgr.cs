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
    public TutorialMapBattleNew m_battleMap;
    public BattleObjCreatorMap m_shipCreator;
    public int m_BattleRound = 0;

    //教程中各条行军的出发坐标（x*10000+y），每个战斗点一条
    private const int k_maxBattlePoints = 16;
    public int[] m_AttackSrcPoses = new int[k_maxBattlePoints];

    //教程舞台上的假战斗点
    public GameObject[] m_battlePoints;
    public FVMapBattleField[] m_shipCreators;
    public TutorialMonsterBattle[] m_battleMaps;
    public GameObject m_selfBattlePoint;
    public FVMapBattleField m_selfShipCreator;
    public TutorialMonsterBattle m_selfBattleMap;

    //教程战斗中进场的部队数
    public int m_attackTroopCount = 0;
    public int m_defendTroopCount = 0;

    public bool m_isNpcDead = false;

    //下一回合开始前的等待
    private const float k_roundDelay = 1.0f;
    private float m_roundDelay = -1f;
    public bool inTutorialMapBattleNew = false;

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

    /// <summary>
    /// Whether the scripted map battle of the new tutorial is being fought (the tutorial's Lua
    /// steps start and end it).
    /// </summary>
    public bool GetInTutorialMapBattleNew()
    {
        return inTutorialMapBattleNew;
    }

    public void setInTutorialMapBattle(bool inBattle, TutorialMapBattleNew battleMap)
    {
        inTutorialMapBattle = inBattle;
        m_battleMap = battleMap;
        m_shipCreator = battleMap != null ? battleMap.m_shipCreator.GetComponent<BattleObjCreatorMap>() : null;
    }

    /// <summary>
    /// The next round of the tutorial battle begins after a short wait (UpdateDelayAnimACT).
    /// </summary>
    public void AddRound()
    {
        m_BattleRound++;
        m_roundDelay = k_roundDelay;
    }

    /// <summary>
    /// Runs each frame of the tutorial battle: once the wait after AddRound is over, Lua is told
    /// the next round may begin (its steps start it).
    /// </summary>
    public void UpdateDelayAnimACT()
    {
        if (m_roundDelay < 0f)
        {
            return;
        }
        m_roundDelay -= Time.deltaTime;
        if (m_roundDelay < 0f)
        {
            LuaMessageMgr.SendMessage("TutorialBattleRound", m_BattleRound.ToString());
        }
    }

    public void addTroopInfo(int isAttacker)
    {
        if (isAttacker > 0)
        {
            m_attackTroopCount++;
        }
        else
        {
            m_defendTroopCount++;
        }
    }

    /// <summary>
    /// Each fake battle's march starts where its battle point stands (x*10000+y).
    /// </summary>
    public void InitAttackTroopPos()
    {
        if (m_battlePoints == null)
        {
            return;
        }
        for (int i = 0; i < m_battlePoints.Length && i < m_AttackSrcPoses.Length; i++)
        {
            if (m_battlePoints[i] != null)
            {
                Vector3 pos = m_battlePoints[i].transform.position;
                Vector2 coord = WorldMapConfig.PosToCoordinate(pos.x, pos.z);
                m_AttackSrcPoses[i] = WorldMapConfig.GetMapKey((int)coord.x, (int)coord.y);
            }
        }
    }

    /// <summary>
    /// The camera pulls back to see the hydra the player's ships attack.
    /// </summary>
    public void FocusNPC()
    {
        m_isNpcDead = false;
        CameraUtils.Instance.StopCamera();
        CameraUtils.Instance.ZoomToDis(CameraLODConst.m_tutorialHydraDis);
    }

    /// <summary>
    /// The player's own fake battle ends when the player's troop heads back.
    /// </summary>
    public void DestroySelfFakeBattle()
    {
        if (m_selfBattleMap != null)
        {
            Object.Destroy(m_selfBattleMap);
            m_selfBattleMap = null;
        }
        if (m_selfBattlePoint != null)
        {
            WorldMapMgr.getInstance().DestroyPoint(m_selfBattlePoint);
            m_selfBattlePoint = null;
        }
        m_selfShipCreator = null;
    }

    public void SetCameraStopFollow()
    {
        if (m_battleMap != null)
        {
            m_battleMap.SetCameraStopFollow();
        }
    }
}
