/*
 * Controls a pooled map object's visibility and far icon from camera LOD, and pins its mesh to a
 * fixed scale and offset. The PoolObject's spawn and despawn events add and remove the LOD
 * callback and reset the cached mesh. isNeedUpdateOnce forces one full pass after each spawn. The
 * object is shown from a flod of 176 upward and switches to its far icon below 220. On every
 * update its mesh is set to 0.3 scale at a fixed local position.
 */
using System;
using UnityEngine;

public class LodThanksGivingMonster : LodControlBase {
    public const float k_HideLod = 176.0f;
    public const float k_ScaleOneHeight = 47.0f;
    public const float k_CityBuildingOneHeight = 24.0f;
    public const float k_HQfactor_NPC = 5.0f;

    public float k_multiply = 50.0f;


    private GameObject m_flagRoot = null;
    private ForDemoFakeBase m_point = null;
    private GameObject m_pointMesh = null;
    private GameObject m_unionIcon = null;

    /// <summary>
    /// Needs a PoolObject on the same GameObject, because its events are subscribed without a null
    /// check.
    /// </summary>
    void Awake() {
        init();
        PoolObject poolObj = base.GetComponent<PoolObject>();
        poolObj.Spawned += OnSpawn;
        poolObj.Despawned += OnDespawn;
        CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
    }
    /// <summary>
    /// Each reuse from the pool registers the callback again and forces the next LodUpdate to apply
    /// every threshold.
    /// </summary>
    public void OnSpawn(object sender, EventArgs e) {
        AddLodUpdateCallback();
        isNeedUpdateOnce = true;
        enabled = true;
    }
    /// <summary>
    /// Dropping the cached mesh makes pointMesh read point.mesh again after a respawn.
    /// </summary>
    public void OnDespawn(object sender, EventArgs e) {
        RemoveLodUpdateCallback();
        enabled = false;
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
    /// <summary>
    /// Caches point.mesh only once it exists. Until then it returns null and looks again on the
    /// next access.
    /// </summary>
    private GameObject pointMesh {
        get {
            if (m_pointMesh == null && point != null && point.mesh != null) {
                m_pointMesh = point.mesh;
            }
            return m_pointMesh;
        }
    }
    private GameObject unionIcon {
        get {
            if (m_unionIcon == null && point != null && point.mesh != null) {
            }
            return m_unionIcon;
        }
    }
    /// <summary>
    /// Ignores newLod, because scale and position are constants: 0.3 on every axis and offset
    /// (-0.5, 0, 0.6), reapplied on each call. pointMesh must be non-null here, as it is
    /// dereferenced without a check.
    /// </summary>
    private void ScaleUpdate(LodInfo newLod) {

        float s = 0.3f;
        pointMesh.transform.localScale = new Vector3(s, s, s);
        pointMesh.transform.localPosition = new Vector3(-0.5f, 0.0f, 0.6f);
    }
    /// <summary>
    /// Example: a flod of 200 shows the object, since 200 is not below 176, and uses the far icon,
    /// since 200 is below 220.
    /// </summary>
    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
        if (!enabled) return;
        bool isLodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (isLodChange) {
            if (newLod.flod < k_HideLod) {
                SetInLodView(false);
            }
            else {
                SetInLodView(true);
            }
        }
        // Only on the forced pass after a spawn, an NPCPoint mesh on the same object is reset to
        // unit scale.
        if (isNeedUpdateOnce) {
            NPCPoint npc = gameObject.GetComponent<NPCPoint>();
            if (npc && npc.mesh) {
                npc.mesh.transform.localScale = Vector3.one;
            }
        }

        isLodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220.0f) || isNeedUpdateOnce;
        if (isLodChange && point) {
            if (newLod.flod >= 220.0f) {
                point.TryToSetFarIcon(false, isNeedUpdateOnce);
                point.SetPlayerInfoVisible(true);

            }
            else {
                point.TryToSetFarIcon(true, isNeedUpdateOnce);
                point.SetPlayerInfoVisible(false);

            }
        }

        isLodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_Inbattle) || isNeedUpdateOnce;
        if (isLodChange && point) {

        }

        // Called on every update, not only when a threshold changes.
        ScaleUpdate(newLod);

        isNeedUpdateOnce = false;
    }

}
