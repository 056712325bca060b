/*
 * Drives a pet trade marker on the world map. It uses the same marker type as the tower marker and
 * the same billboard handling: billboard updates are turned on and initialised on spawn and
 * stopped on despawn. It also has the tower marker's union icon helpers, with no timers or shield.
 */
using UnityEngine;

public class ForDemoFakePetTrade : ForDemoFakeBase {
    public GameObject txt;
    public UnionIcon icon;
    public CameraFacingBillboard txtFace;
    public CameraFacingBillboard iconFace;
    void Awake() {
        init();
        m_type = 4;
    }

    public override void OnSpawn() {
        base.OnSpawn();
        txtFace.m_needUpdate = true;
        iconFace.m_needUpdate = true;
        txtFace.Init();
        iconFace.Init();
    }

    public override void OnDespawn() {
        base.OnDespawn();
        txtFace.m_needUpdate = false;
        iconFace.m_needUpdate = false;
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

    /// <summary>
    /// A logo index of zero or below falls back to icon (-1, 16) tinted red, and the icon's active
    /// state is left as it was.
    /// </summary>
    public void SetIcon(int logoIndex) {
        if(logoIndex > 0) {
            icon.gameObject.SetActive(true);
            WorldMapMgr.SetUnionIcon(icon, logoIndex);
        } else {
            icon.SetIcon(-1, 16);
            icon.SetColor(Color.red, Color.red);
        }
    }
}
