using UnityEngine;

public class DialogComponent : MonoBehaviour
{
    private float m_lifeTime;
    private int m_heroID;
    private int m_contentID;
    private bool m_needShow;
    private CombatComponent m_combat;

    void Awake()
    {
        m_combat = transform.GetComponent<CombatComponent>();
        m_lifeTime = -1;
        m_needShow = false;
    }

	void Update()
	{
        UpdateDialog();
	}
    public void UpdateDialog()
    {
        if (!m_needShow)
        {
            return;
        }
        if (m_lifeTime <= 0)
        {
            HideDialog();
            return;
        }
        Vector3 sp = Camera.main.WorldToScreenPoint(transform.position);
        int x = GameUtils.TransTo2DFlashX((int)sp.x);
        int y = GameUtils.TransTo2DFlashY((int)sp.y);
        m_lifeTime -= Time.deltaTime;
    }

    public void ShowDialog(int heroID, int contentID)
    {
        // Any dialog still showing is reset first, so a new call restarts the 3.5-second timer.
        ForceCheckHideDialog();
        // Without a main camera nothing is sent and the dialog stays hidden.
        if (Camera.main != null)
        {
            m_lifeTime = 3.5f;
            m_heroID = heroID;
            m_contentID = contentID;
            m_needShow = true;
            Vector3 sp = Camera.main.WorldToScreenPoint(transform.position);
            int x = GameUtils.TransTo2DFlashX((int)sp.x);
            int y = GameUtils.TransTo2DFlashY((int)sp.y);
            LuaMessageMgr.SendMessage("ShowBoatDialog", m_combat.m_troopID.ToString() + '\u0001' + m_heroID + '\u0001' + m_contentID + '\u0001' + x + '\u0001' + y + '\u0001');
        }
    }

    /// <summary>
    /// Only resets local state; no message goes to Lua.
    /// </summary>
    public void HideDialog()
    {
        m_needShow = false;
        m_lifeTime = -1;
    }

    public bool IsShowDialog()
    {
        return m_needShow;
    }

    private void ForceCheckHideDialog()
    {
        if (m_needShow)
        {
            HideDialog();
        }
    }

    void OnDestroy()
    {
        ForceCheckHideDialog();
    }
}
