/*
 * Fades a black background in or out by stepping its shared material's alpha once per frame, then
 * sends CSFTESetStepOK to Lua. StartBlackAni arms the fade and Update drives it. The cloud
 * container, UI canvas root and main-ship stage are hidden when a fade-in starts and are restored
 * only when a fade-out ends.
 */
using UnityEngine;

public class FTEStage : MonoBehaviour {
    public MeshRenderer blackBG;
    public Material m_blackMaterial;
    private Color c;
    public float blackAlpha;
    public float perOff;
    private float off;
    void Awake() {
        m_blackMaterial = blackBG.sharedMaterial;
        // -1 means no fade is running; Update acts only while the value is in 0..1 or has just
        // left that range.
        blackAlpha = -1;
        c = m_blackMaterial.color;
    }

    void Update() {
        if (blackAlpha >= 0 && blackAlpha <= 1) {
            c.a = blackAlpha;
            m_blackMaterial.color = c;
            // The step is per frame, not per second. With perOff 0.25, a fade-in applies 0, 0.25,
            // 0.5, 0.75 and 1, and the next frame's 1.25 is clamped to 1 and completes. A perOff
            // of zero never leaves the range, so no completion is sent.
            blackAlpha = blackAlpha + off;
        } else {
            if (blackAlpha != -1)
            {
                if (blackAlpha < 0)
                {
                    EnableOtherThings(true);
                    c.a = 0;
                    m_blackMaterial.color = c;
                }
                else {
                    c.a = 1;
                    m_blackMaterial.color = c;
                }
                blackAlpha = -1f;
                LuaMessageMgr.SendMessage("CSFTESetStepOK", "");
            }
        }
    }


    /// <summary>
    /// Only 2 shows the background; 1 and any other value hide it.
    /// </summary>
    public void EnableBG(int i) {
        switch (i) {
            case 1:
                GameUtils.TrySetAcitve(blackBG.gameObject, false);
                break;
            case 2:
                GameUtils.TrySetAcitve(blackBG.gameObject, true);
                break;
            default:
                GameUtils.TrySetAcitve(blackBG.gameObject, false);
                break;
        }
    }


    public void StartBlackAni(bool isShow) {
        if (isShow)
        {
            EnableOtherThings(false);
            blackAlpha = 0;
            off = perOff;
        }
        else {
            blackAlpha = 1;
            off = -perOff;
        }
        m_blackMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, blackAlpha);
        GameUtils.TrySetAcitve(blackBG.gameObject, true);
    }

    private void EnableOtherThings(bool isAble) {
		if (isAble)
		{
			GameUtils.TrySetAcitve (ContainerMgr.Instance.Cloud, true);
			GameUtils.TrySetAcitve (UIManager.GetInstance ().GetCanvasRoot (), true);

			bool isShow = false;
			LuaIsInGetMainShip inGetMainShip = LuaMessageWrapper.Instance.GetLuaFunction<LuaIsInGetMainShip>(LuaMessageID.IsInGetMainShip);
			if (inGetMainShip != null) isShow = inGetMainShip();

			MainShipMgr.SetShowStage(isShow);
		}else 
		{
			GameUtils.TrySetAcitve (ContainerMgr.Instance.Cloud, false);
			GameUtils.TrySetAcitve (UIManager.GetInstance ().GetCanvasRoot (), false);

			MainShipMgr.SetShowStage (false);
		}
    }
}
