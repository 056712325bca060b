/*
 * Drives a tower marker on the world map. On spawn it turns on its two camera-facing billboards
 * and caches three localized status texts. Each frame it shows a pooled shield effect while
 * shieldEndTime is in the future, then refreshes a countdown label. The label's time comes from
 * three millisecond timestamps, occTime, shieldEndTime and recoveryTime, stored by SetOccTime,
 * SetEndTime and SetRecoveryTime. checkPoint picks the shield scale, the info bar height, the
 * click-area shape and whether the world boss collider is on.
 */
using UnityEngine;
using System;

public class ForDemoFakeMTower : ForDemoFakeBase {
    /// <summary>
    /// Code here checks for values 0 to 4. The default -1 matches none of them, so the shield keeps
    /// scale 1, the info bar is raised and the click area and world boss collider stay inactive.
    /// </summary>
    public int checkPoint = -1;
    public GameObject txt;
    public Color friendColor;
    public Color enemyColor;
    public UnionIcon icon;
    private GameObject shield;
    public GameObject m_infoBar;
    /// <summary>
    /// These three texts are fetched lazily, and an empty value means "not fetched yet". OnDespawn
    /// clears them, so each new spawn fetches them again.
    /// </summary>
    private string endTextEx = string.Empty;
    private string occTextEx = string.Empty;
    private string recoveryTextEx = string.Empty;
    private bool hasShield = false;
    public CameraFacingBillboard txtFace;
    public CameraFacingBillboard iconFace;
    public bool isCenterMTower;
    public double shieldEndTime;
    private double occTime;
    private double recoveryTime;
    public TextMesh recoveryTimeTex;
    /// <summary>
    /// Set by any time setter that receives a future timestamp. UpdateTime clears it once all three
    /// times have passed, and after that the countdown stays off until a setter re-arms it.
    /// </summary>
    private bool canUpdateTime = false;
    private int m_battleAtkCnt = 0;
    
    private WorldBossFlag worldBossFlagComponent;

    void Awake() {
        init();
        m_type = 4;
    }

    public int battleAtkCnt {
        get { return m_battleAtkCnt; }
    }

    public override void OnSpawn() {
        base.OnSpawn();
        txtFace.m_needUpdate = true;
        iconFace.m_needUpdate = true;
        txtFace.Init();
        iconFace.Init();
        // The same lazy fetch is repeated in UpdateTime, so a text that is still empty here is
        // filled later while a countdown runs.
        if(occTextEx == string.Empty) {
            occTextEx = InvokeLua.Instance.GetGameText("LC_MAP_Tower_status_Occued");
        }
        if(endTextEx == string.Empty) {
            endTextEx = InvokeLua.Instance.GetGameText("LC_MAP_Tower_status_protected");
        }
        if(recoveryTextEx == string.Empty) {
            recoveryTextEx = InvokeLua.Instance.GetGameText("LC_COMMON_TOTEM_ENEMY_RECOVERY_TIME");
        }
    }

    public override void OnDespawn() {
        base.OnDespawn();
        txtFace.m_needUpdate = false;
        iconFace.m_needUpdate = false;
        // The times are reset before SetShield(false), so the pooled shield goes back to the pool
        // right away instead of on the next Update.
        shieldEndTime = 0;
        occTime = 0;
        recoveryTime = 0;
        endTextEx = string.Empty;
        occTextEx = string.Empty;
        recoveryTextEx = string.Empty;
        SetShield(false);
    }

    public override void HideText() {
        txt.SetActive(false);
    }

    public override void ShowText() {
        txt.SetActive(true);
    }

    public void SetUnionIcon(int logo, int bg) {
        icon.SetIcon(logo, bg);
    }

    public void SetUnionColor(Color color) {
        icon.SetColor(color, color);
    }

    public void SetShowUnionIcon(bool isShow) {
        icon.gameObject.SetActive(isShow);
    }

    public void UpdateSpecialState() {
    }

    public void SetInfoBar() {
        Vector3 posInfobar = Vector3.zero;
        // Only checkPoint 4 keeps the info bar at the local origin. Every other value lifts it one
        // unit on y.
        if(checkPoint != 4) {
            posInfobar = new Vector3(0f, 1f, 0f);
        }
        m_infoBar.transform.localPosition = posInfobar;
    }

    public void SetInfoBarShow(bool show) {
        m_infoBar.SetActive(show);
    }

    public void SetIcon(int logoIndex) {
        // A logo index of zero or below falls back to icon (-1, 16) tinted red. This branch does
        // not change the icon's active state.
        if(logoIndex > 0) {
            icon.gameObject.SetActive(true);
            WorldMapMgr.SetUnionIcon(icon, logoIndex);
        } else {
            icon.SetIcon(-1, 16);
            icon.SetColor(Color.red, Color.red);
        }
    }

    public void SetIconTextPos() {
        // The center tower uses higher, further-out offsets for both the name text and the union
        // icon.
        if(isCenterMTower) {
            txtFace.transform.parent.localPosition = new Vector3(3.55f, 5.07f, -3.75f);
            iconFace.transform.localPosition = new Vector3(3.67f, 5.70f, -3.37f);
        } else {
            txtFace.transform.parent.localPosition = new Vector3(2.30f, 0f, -2.50f);
            iconFace.transform.localPosition = new Vector3(2.42f, 0.63f, -2.12f);
        }
    }

    // 设置WorldBoss隐藏或者显示
    public void SetWorldBossColliderVisible(int state) {
        // The collider is enabled only for checkPoint 4. For any other value the state argument is
        // ignored and every boss flag is hidden.
        bool enable = (checkPoint == 4);
        BoxCollider collider = this.transform.GetComponent<BoxCollider>();
        if (collider != null) {
            collider.enabled = enable;
        }
        // The WorldBossFlag under Base/Mesh/WorldBoss is looked up once and cached. If that child
        // is missing, the lookup runs again on every call.
        if(worldBossFlagComponent == null) {
            Transform tsfWorldBoss = this.transform.Find("Base/Mesh/WorldBoss");

            if(tsfWorldBoss) {
                worldBossFlagComponent = tsfWorldBoss.GetComponent<WorldBossFlag>();
            }
        }
        if(worldBossFlagComponent) {
            // Enum.ToObject converts any int without checking it, so a state outside the enum's
            // members still reaches SetState.
            if(enable)
                worldBossFlagComponent.SetState((WorldBossFlag.BOSS_SHOW_SATE)Enum.ToObject(typeof(WorldBossFlag.BOSS_SHOW_SATE), state));
            else
                worldBossFlagComponent.HiddenAll();
        }
    }



    public void SetClickCollider() {
        // Only checkPoint 0 reshapes the click area, to lie across the gate between the two
        // positions TerrainManager returns for this map key.
        if(checkPoint == 0) {
            Transform cAreaTrans = mesh.transform.FindChild("clickArea");
            BoxCollider box = cAreaTrans.GetComponent<BoxCollider>();
            if(box != null) {
                int x = WorldMapConfig.GetMapKey(c_pos.x, c_pos.y);
                Vector3[] points = TerrainManager.getInstance().GetGateShowPos(x);
                if(points.Length > 0) {
                    // t runs from points[1] to points[0], and t1 is t turned 90 degrees in the XZ
                    // plane. For example, with points[0]=(4,0,0) and points[1]=(0,0,0), t=(1,0,0),
                    // t1=(0,0,-1) and the box becomes (4,1,3).
                    Vector3 t = Vector3.Normalize(points[0] - points[1]);
                    Vector3 t1 = new Vector3(t.z, 0f, -t.x);
                    cAreaTrans.rotation = Quaternion.LookRotation(t1, Vector3.up);
                    float dis = Vector3.Magnitude(points[0] - points[1]);
                    box.size = new Vector3(dis, 1, 3);
                }
            }
        }
    }




    void Update() {
        // The shield state is refreshed before the countdown text on every frame.
        updateMTowerShieldEndTime();
        UpdateTime();
    }

    void UpdateTime() {
        if(canUpdateTime) {
            double now = GameUtils.ServerTimeMSec;
            // The countdown stays visible while any of the three timestamps is still ahead of
            // server time.
            if(now <= occTime || now <= shieldEndTime || now <= recoveryTime) {
                if(occTextEx == string.Empty) {
                    occTextEx = InvokeLua.Instance.GetGameText("LC_MAP_Tower_status_Occued");
                }
                if(endTextEx == string.Empty) {

                    endTextEx = InvokeLua.Instance.GetGameText("LC_MAP_Tower_status_protected");
                }
                if(recoveryTextEx == string.Empty) {
                    recoveryTextEx = InvokeLua.Instance.GetGameText("LC_COMMON_TOTEM_ENEMY_RECOVERY_TIME");
                }

                double t = 0;
                string lt = string.Empty;
                String text = lt.Replace("%1", GameUtils.GetLeftTime(t));
                // Priority is occupation, then shield, then recovery. For example, if occTime has
                // passed but shieldEndTime is still ahead, the protected text is used, with %1
                // replaced by the value GetLeftTime derives from the shield end time. The recovery
                // text appends that value instead of replacing a placeholder.
                if(now <= occTime) {
                    t = occTime;
                    lt = occTextEx;
                    text = lt.Replace("%1", GameUtils.GetLeftTime(t));
                } else if(now <= shieldEndTime) {
                    t = shieldEndTime;
                    lt = endTextEx;
                    text = lt.Replace("%1", GameUtils.GetLeftTime(t));
                } else {
                    t = recoveryTime;
                    lt = recoveryTextEx;
                    text = lt + GameUtils.GetLeftTime(t);
                }
                recoveryTimeTex.text = text;
            } else {
                // Once all three times have passed, updating stops and the label is hidden.
                canUpdateTime = false;

                recoveryTimeTex.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// All three setters store the timestamp unconditionally. They arm and show the countdown only
    /// for a positive time that has not yet passed, so storing zero or a past time never re-shows
    /// the label.
    /// </summary>
    public void SetEndTime(double t) {
        shieldEndTime = t;

        double now = GameUtils.ServerTimeMSec;
        if(shieldEndTime > 0.0f && now <= shieldEndTime) {
            canUpdateTime = true;

            recoveryTimeTex.gameObject.SetActive(true);
        }
    }

    public void SetOccTime(double t) {
        occTime = t;

        double now = GameUtils.ServerTimeMSec;
        if(occTime > 0.0f && now <= occTime) {
            canUpdateTime = true;

            recoveryTimeTex.gameObject.SetActive(true);
        }
    }

    public void SetRecoveryTime(double t) {
        recoveryTime = t;

        double now = GameUtils.ServerTimeMSec;
        if(recoveryTime > 0.0f && now <= recoveryTime) {
            canUpdateTime = true;

            recoveryTimeTex.gameObject.SetActive(true);
        }
    }

    public void SetRecoveryTimeColor(Color c) {
        recoveryTimeTex.color = c;
    }

    /// <summary>
    /// The attack count is only stored here. It is read back through battleAtkCnt or
    /// GetBattleAtkCnt.
    /// </summary>
    public void SetBattleAtkCnt(int cnt) {
        m_battleAtkCnt = cnt;
    }

    public int GetBattleAtkCnt() {
        return battleAtkCnt;
    }

    //处理我方图腾护盾过期问题

    void updateMTowerShieldEndTime() {
        updateShieldState();
    }

    void updateShieldState() {
        double now = GameUtils.ServerTimeMSec;
        // The shield is on only while server time is strictly before shieldEndTime. A zero end
        // time means no shield.
        if(shieldEndTime > 0.0f && now < shieldEndTime) {
            SetShield(true);
        } else {
            SetShield(false);
        }
    }

    /// <summary>
    /// The shield is spawned from the pool once and reused. Its scale is re-applied on every call,
    /// which means every frame while the shield is active.
    /// </summary>
    void SetShield(bool isOn) {
        if(isOn) {
            if(shield == null) {
                shield = PoolManager.Spawn("MTowerShield", false);
                shield.transform.parent = this.transform.transform;
                shield.transform.position = this.transform.position;
            }
            float scale = 1.0f;
            // Scale by checkPoint is 0 to 3, 1 and 2 to 4, 3 to 5, 4 to 8, and 1 for any other
            // value. The particle start size follows at 3.3 times that scale, for example 16.5 for
            // checkPoint 3.
            if(checkPoint == 0) {
                scale = 3.0f;
            } else if(checkPoint == 1) {
                scale = 4.0f;
            } else if(checkPoint == 2) {
                scale = 4.0f;
            } else if(checkPoint == 3) {
                scale = 5.0f;
            } else if(checkPoint == 4) {
                scale = 8.0f;
            }
            shield.transform.localScale = Vector3.one * scale;
            MTowerShieldControl control = shield.GetComponent<MTowerShieldControl>();
            control.particle.startSize = 3.3f * scale;
            // Simulate(0) restarts the particle system at time zero, so the new size is used from
            // the first frame.
            control.particle.Simulate(0);
        } else if(shield != null) {
            // The reference is cleared after despawning, so the next SetShield(true) takes a fresh
            // instance from the pool.
            PoolManager.Despawn(shield);
            shield = null;
        }
    }
}
