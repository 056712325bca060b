/*
 * Drives an NPC depot point's map presentation: visibility at flod 176, far icon and player info
 * at 220, and mesh scale. Spawn enables the component, registers the callback and forces a
 * refresh. Despawn disables it, unregisters the callback and drops the cached mesh. LodUpdate
 * returns early while disabled, and on a forced refresh it resets any NPCPoint mesh to unit scale
 * before ScaleUpdate runs.
 */
using UnityEngine;

public class LodNPCDepotBPoint : LodControlBase {
    public const float k_HideLod = 176f;

    //缩放参数
    public const float k_ScaleOneHeight = 47f;
    public const float k_CityBuildingOneHeight = 24f;
    public const float k_HQfactor_NPC = 5f;
    private GameObject m_flagRoot;

    private ForDemoFakeBase m_point;
    private GameObject m_pointMesh;
    private GameObject m_unionIcon;

    /// <summary>
    /// Because the field is public, Unity can set it per instance in the Inspector; it multiplies
    /// both bounds of the first clamp in ScaleUpdate.
    /// </summary>
    public float k_multiply = 2f;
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
        // With k_multiply at 2 the clamp range is 0.5 to 4, so after dividing by 5 the value lies
        // between 0.1 and 0.8.
        scale = Mathf.Clamp(scale, 0.25f * k_multiply, 2f * k_multiply);
        scale /= 5f;
        // Equal bounds fix the result at 0.8 whatever the camera distance, so the earlier clamp
        // and k_multiply do not change the applied scale.
        scale = Mathf.Clamp(scale, 0.8f , 0.8f );
        pointMesh.transform.localScale = new Vector3(scale, scale, scale);
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
        if (!this.enabled) {
            return;
        }

        bool needUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (needUpdate) {
            // The point is shown at flod 176 or above and hidden below it, via SetInLodView.
            if (newLod.flod < k_HideLod) {
                SetInLodView(false);
            } else {
                SetInLodView(true);
            }
        }

        // On a forced refresh the NPCPoint mesh is reset to unit scale; ScaleUpdate at the end of
        // the same call then sets pointMesh to 0.8.
        if (isNeedUpdateOnce) {
            NPCPoint p = this.gameObject.GetComponent<NPCPoint>();
            if (p != null && p.mesh != null) {
                p.mesh.transform.localScale = Vector3.one;
            }
        }

        //远近          
        needUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
        // This is skipped when no ForDemoFakeBase is present. Otherwise, at 220 or above the far
        // icon is off and player info is shown, and below 220 the reverse, with isNeedUpdateOnce
        // passed through.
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

        // The flag is cleared only after every step above has read it, so a forced refresh covers
        // visibility, the mesh reset and the far icon in one call.
        isNeedUpdateOnce = false;
    }
}
