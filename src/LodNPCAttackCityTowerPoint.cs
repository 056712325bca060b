/*
 * Drives an NPC attack tower point's map presentation: visibility at flod 150, far icon and player
 * info at 220, and mesh scale from camera distance. Spawn enables the component, registers the
 * callback and forces a refresh. Despawn disables it, unregisters the callback and drops the
 * cached mesh. LodUpdate returns early while disabled, and on a forced refresh it first resets any
 * NPCPoint mesh to unit scale before ScaleUpdate sets the point mesh scale.
 */
using UnityEngine;

public class LodNPCAttackCityTowerPoint : LodControlBase {
    public const float k_HideLod = 150f;

    //缩放参数
    public const float k_ScaleOneHeight = 47f;
    public const float k_CityBuildingOneHeight = 24f;
    public const float k_HQfactor_NPC = 5f;
    private GameObject m_flagRoot;

    private ForDemoFakeBase m_point;
    private GameObject m_pointMesh;
    private GameObject m_unionIcon;

    private void Awake() {
        init();
        PoolObject poolObject = GetComponent<PoolObject>();
        poolObject.Spawned += new System.EventHandler(OnSpawn);
        poolObject.Despawned += new System.EventHandler(OnDespawn);
        // Registers height 47 with the distance-to-scale table once per instance when the
        // component wakes.
        CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
    }

    public void OnSpawn(object sender, System.EventArgs e) {
        AddLodUpdateCallback();
        isNeedUpdateOnce = true;
        this.enabled = true;
    }

    public void OnDespawn(object sender, System.EventArgs e) {
        RemoveLodUpdateCallback();
        this.enabled = false;
        // Clearing the cached mesh makes pointMesh fetch the current one from ForDemoFakeBase
        // after respawn.
        m_pointMesh = null;
        m_unionIcon = null;
    }

    public GameObject FlagRoot {
        get {
            if (m_flagRoot == null) {
                m_flagRoot = transform.FindChild("MapFlagRoot").gameObject;
            }
            return m_flagRoot;
        }
    }

    public ForDemoFakeBase point {
        get {
            if (m_point == null) {
                m_point = gameObject.GetComponent<ForDemoFakeBase>();
            }
            return m_point;
        }
    }

    private GameObject pointMesh {
        get {
            // This is re-read from point.mesh on each access while null, so it stays null until
            // the point has a mesh.
            if (m_pointMesh == null && point != null && point.mesh != null) {
                m_pointMesh = point.mesh;
            }
            return m_pointMesh;
        }
    }

    private GameObject unionIcon {
        get {
            return m_unionIcon;
        }
    }

    private void ScaleUpdate(LodInfo newLod) {
        float scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        // Example: a table scale of 4 clamps to 2 and becomes 0.4; the mesh scale always lies
        // between 0.05 and 0.4. pointMesh is dereferenced on every enabled update.
        scale = Mathf.Clamp(scale, 0.25f, 2f);
        scale /= 5f;
        pointMesh.transform.localScale = new Vector3(scale, scale, scale);
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
        if (!this.enabled) {
            return;
        }

        bool needUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        
        if (needUpdate) {
            if (newLod.flod < k_HideLod) {
                SetInLodView(false);
            } else {
                SetInLodView(true);
            }
        }

        // On a forced refresh the NPCPoint mesh is reset to unit scale; ScaleUpdate at the end of
        // the same call then sets pointMesh's scale.
        if (isNeedUpdateOnce) {
            NPCPoint p = this.gameObject.GetComponent<NPCPoint>();
            if (p!=null && p.mesh!=null) {
                p.mesh.transform.localScale = Vector3.one;
            }
        }

        //远近
        needUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
        // This is skipped when no ForDemoFakeBase is present. Otherwise, at 220 or above the far
        // icon is off and player info is shown, and below 220 the reverse.
        if (needUpdate && point != null) {
            if (newLod.flod >= 220f) {
                point.TryToSetFarIcon(false, isNeedUpdateOnce);
                point.SetPlayerInfoVisible(true);
            } else {
                point.TryToSetFarIcon(true, isNeedUpdateOnce);
                point.SetPlayerInfoVisible(false);
            }
        }

        //缩放
        ScaleUpdate(newLod);

        // The flag is cleared only here, after the unit-scale reset and the far-icon pass have
        // both seen it.
        isNeedUpdateOnce = false;
    }
}
