/*
 * Decides per icon whether a minimap base icon, its player head and its info bar are shown as the
 * zoom crosses 176, 170 or 160, or once after each pool spawn. Global zoom rules run first, then
 * own-map, per-type and world-boss rules, and only the final fallback marks the icon in view.
 */
using UnityEngine;

public class LodMiniMapBaseIcon : LodControlBase {
    public const float k_ShowMiniMapBaseLodMin = 176f;//mini_map底标和头像显示隐藏控制的临界值
    public const float k_ShowMiniMapBaseLodMinLevel2 = 170f;//mini_map底标和头像显示隐藏控制的临界值，显示头像，信息框消失的临界值
    public const float k_ShowMiniMapBaseLodMinLevel3 = 160f;//mini_map进行开关操作的临界值，<160切换到camera，>160切换到ocean.

    private MiniMapBaseIcon iconCom;
    private float m_selfShowFlod;//---------------只影响这个icon自己是否显示 每种类型的icon都有不同的值

    void Awake()
    {
        iconCom = GetComponent<MiniMapBaseIcon>();
        PoolObject poolObj = GetComponent<PoolObject>();
        poolObj.Spawned += OnSpawn;
        poolObj.Despawned += OnDespawn;
    }

    public void OnSpawn(object sender, System.EventArgs e)
    {
        isNeedUpdateOnce = true;
        AddLodUpdateCallback();
    }

    public void OnDespawn(object sender, System.EventArgs e)
    {
        RemoveLodUpdateCallback();
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        bool changed = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMiniMapBaseLodMin) 
            || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMiniMapBaseLodMinLevel2)
            || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMiniMapBaseLodMinLevel3);
        if (isNeedUpdateOnce || changed)
        {
            // An icon at the current role's position, or one that asks for it, bypasses the
            // per-type zoom cut-off but is still hidden off the player's own map.
            bool needAlwaysShow = iconCom.pos == RoleMgr.CurrentRole.pos || iconCom.IsNeedAlwaysShow();
            //全局控制 头像（独立）

            if(iconCom.playerHead != null)
                GameUtils.TrySetAcitve(iconCom.playerHead.gameObject, newLod.flod < k_ShowMiniMapBaseLodMin);

			MiniMapIconWorldBoss iconWB = GetComponent<MiniMapIconWorldBoss>();
            //先全局控制
            if (newLod.flod > k_ShowMiniMapBaseLodMin)
            {
                iconCom.SetInfoBar(false);
                iconCom.SetRelicCenterEffect(false);
            }
            else if (needAlwaysShow && !WorldMapMgr.getInstance().isInMyMap())
            {
                m_isInLodView = false;
            }
            else if (newLod.flod < MiniMapMgr.GetShowFlodByPointType(iconCom.pointType)
                && !needAlwaysShow)
            {
                m_isInLodView = false;
            }   
			else if(iconWB != null && !iconWB.CheckShowByState())
			{
                SetInLodView(false);
			}
            else
            {                
                iconCom.SetRelicCenterEffect(true);
                // Example: at 172 the text and info bar show; at 165 both hide, while the icon
                // stays in view if 165 is not below its type's show level.
                iconCom.SetTxtShow(newLod.flod > k_ShowMiniMapBaseLodMinLevel2);//锅炉按钮（独立）
                iconCom.SetInfoBar(newLod.flod > k_ShowMiniMapBaseLodMinLevel2);
                iconCom.SetMiniMapInfoBar();
                m_isInLodView = true;
            }
        }

        isNeedUpdateOnce = false;
    }
}
