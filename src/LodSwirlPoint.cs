/*
 * Drives a pooled map point's visibility, far icon and player info from camera LOD changes, and
 * restarts two swirl particle systems found under the point's mesh. Awake hooks the PoolObject's
 * Spawned and Despawned events. Spawning calls AddLodUpdateCallback, sets isNeedUpdateOnce and
 * restarts the particles, while despawning removes the callback and clears the cached mesh. On
 * each LodUpdate the view is hidden below a flod of 150 and shown at or above it, and the far icon
 * is used below 220. isNeedUpdateOnce forces every threshold branch to run once after a spawn and
 * is cleared at the end.
 */
using System;
using UnityEngine;

public class LodSwirlPoint : LodControlBase {
    public const float k_HideLod = 150.0f;
    public const float k_ScaleOneHeight = 47.0f;
    public const float k_CityBuildingOneHeight = 24.0f;
    public const float k_HQfactor_NPC = 5.0f;

    public float k_multiply = 120.0f;


    private GameObject m_flagRoot = null;
    private ForDemoFakeBase m_point = null;
    private GameObject m_pointMesh = null;
    private GameObject m_unionIcon = null;

    private ParticleSystem m_swirlParticle1 = null;
    private ParticleSystem m_swirlParticle2 = null;

    /// <summary>
    /// Requires a PoolObject on the same GameObject, since its events are subscribed without a null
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
    /// Runs each time the pool hands this object out. The flag makes the next LodUpdate apply every
    /// threshold whether or not the LOD crossed it.
    /// </summary>
    public void OnSpawn(object sender, EventArgs e) {
        AddLodUpdateCallback();
        isNeedUpdateOnce = true;
        enabled = true;


        InitParticalEffect();

    }
    /// <summary>
    /// Clears the cached mesh so the pointMesh getter reads point.mesh again after the next spawn.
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
    /// <summary>
    /// Lazily takes the ParticleSystem from the mesh's first child. It stays null while there is no
    /// mesh, and once found it is kept across despawns.
    /// </summary>
    public ParticleSystem swirlParticle1
    {
        get
        {
            if (m_swirlParticle1 == null && pointMesh)
            {
                m_swirlParticle1 = pointMesh.transform.GetChild(0).GetComponent<ParticleSystem>();

            }
            return m_swirlParticle1;
        }
    }

    /// <summary>
    /// Same lookup as swirlParticle1 but on the mesh's second child, so the mesh needs at least two
    /// children.
    /// </summary>
    public ParticleSystem swirlParticle2
    {
        get
        {
            if (m_swirlParticle2 == null && pointMesh)
            {
                m_swirlParticle2 = pointMesh.transform.GetChild(1).GetComponent<ParticleSystem>();

            }
            return m_swirlParticle2;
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
    /// Caches point.mesh only once it is non-null, so calls made before the mesh exists return null
    /// and try again on the next access.
    /// </summary>
    private GameObject pointMesh {
        get {
            if ( m_pointMesh == null && point != null && point.mesh != null) {
                m_pointMesh = point.mesh;
            }
            return m_pointMesh;
        }
    }
    private GameObject unionIcon {
        get {
            if ( m_unionIcon == null && point != null && point.mesh != null)
            {
            }
            return m_unionIcon;
        }
    }
    private void ScaleUpdate( LodInfo newLod ) {
    }
    /// <summary>
    /// Example: a newLod.flod of 160 passes the 150 check, so it restarts the particles before
    /// showing the point, and it also selects the far icon because 160 is below 220.
    /// </summary>
    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
        if (!enabled) return;
        bool isLodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (isLodChange) {
            if (newLod.flod < k_HideLod) {
                SetInLodView( false );
            }
            else {


                InitParticalEffect();

                SetInLodView( true );
            }
        }
        if (isNeedUpdateOnce) {
            // Only on the forced pass after a spawn, an NPCPoint mesh on the same object is reset
            // to unit scale.
            NPCPoint npc = gameObject.GetComponent<NPCPoint>();
            if (npc && npc.mesh) {
                npc.mesh.transform.localScale = Vector3.one;
            }
        }

        isLodChange = CameraUtils.Instance.IsLodChanged( oldLod, newLod, 220.0f ) || isNeedUpdateOnce;
        if (isLodChange && point) {
            if (newLod.flod >= 220.0f) {
                // isNeedUpdateOnce is passed through to TryToSetFarIcon, so the point can tell the
                // forced first pass apart from a real threshold crossing.
                point.TryToSetFarIcon ( false, isNeedUpdateOnce );
                point.SetPlayerInfoVisible(true);

            }
            else {
                point.TryToSetFarIcon ( true, isNeedUpdateOnce );
                point.SetPlayerInfoVisible(false);
            
            }
        }

        isLodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_Inbattle) || isNeedUpdateOnce;
        if (isLodChange && point) {
            
        }

        ScaleUpdate(newLod);

        // Cleared last so every branch above sees the forced pass.
        isNeedUpdateOnce = false;
    }

    /// <summary>
    /// Simulate(1.0f) advances each system by one second before Play, so the swirl starts mid-cycle
    /// instead of empty. Each system is skipped when its child cannot be found.
    /// </summary>
    public void InitParticalEffect()
    {
        if (swirlParticle1 != null)
        {
            swirlParticle1.Simulate(1.0f);
            swirlParticle1.Play();
        }
        if (swirlParticle2 != null)
        {
            swirlParticle2.Simulate(1.0f);
            swirlParticle2.Play();
        }
    }

}
