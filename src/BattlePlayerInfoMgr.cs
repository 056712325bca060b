using UnityEngine;

/// <summary>
/// Hands out battle player plates. One template is filled per plate and its content is then baked
/// onto the plate, as the plate shows a texture rendered from the template.
/// </summary>
public class BattlePlayerInfoMgr
{
    private static BattlePlayerInfoMgr s_instance;

    private GameObject m_template;

    public static BattlePlayerInfoMgr GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new BattlePlayerInfoMgr();
        }
        return s_instance;
    }

    public GameObject GetBattlePlayerInfoTemplate()
    {
        if (m_template == null)
        {
            m_template = PoolManager.Spawn("BattlePlayerInfoTemplate");
        }
        return m_template;
    }

    public GameObject GetBattlePlayerInfoObj()
    {
        return PoolManager.Spawn("BattlePlayerInfo");
    }

    /// <summary>
    /// Copies what the template shows now onto the plate.
    /// </summary>
    public void SetBattlePlayerInfoTexture(GameObject battlePlayerInfo)
    {
        BattlePlayerInfo info = battlePlayerInfo.GetComponent<BattlePlayerInfo>();
        BattlePlayerInfoTemplate template = GetBattlePlayerInfoTemplate().GetComponent<BattlePlayerInfoTemplate>();
        if (info == null || template == null)
        {
            return;
        }
        info.m_headIconId = template.curPlayerIconId;
        if (template.playerTxt != null)
        {
            TxtBtn txt = template.playerTxt.GetComponent<TxtBtn>();
            if (txt != null)
            {
                info.m_name = txt.m_name;
                info.m_unionName = txt.m_unionName;
            }
        }
        info.m_showUnion = template.unionIconBase != null && template.unionIconBase.activeSelf;
    }
}
