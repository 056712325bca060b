/*
 * Handles the level of detail for a pooled swirl monster marker. Spawn and despawn attach and
 * detach the LodUpdate callback and toggle enabled. Each enabled pass hides the marker below flod
 * 150 and toggles far icon and player info around 220 through the ForDemoFakeBase component. It
 * then scales the mesh from the camera scale table within bounds set by k_multiply. The
 * forced-update flag set on spawn makes the threshold branches run once after reuse.
 */
using UnityEngine;

using System;



public class LodSwirlMonsterPoint : LodControlBase
{
    public const float k_HideLod = 150f;
    public const float k_ScaleOneHeight = 47;
    public const float k_CityBuildingOneHeight = 24f;

    public const float k_HQfactor_NPC = 5f;

    public float k_multiply = 2f;   // 打印机品字恢复到没有改时候的缩小的倍数

    GameObject m_flagRoot;
    public GameObject FlagRoot
    {
        get
        {
            if (m_flagRoot == null)
            {
                m_flagRoot = transform.FindChild("MapFlagRoot").gameObject;
            }
            return m_flagRoot;
        }
    }
    private ForDemoFakeBase m_point;

    public ForDemoFakeBase point
    {
        get
        {
            if (m_point == null)
            {
                m_point = gameObject.GetComponent<ForDemoFakeBase>();
            }
            return m_point;
        }
    }
    /// <summary>
    /// Filled from point.mesh on the first access where both are non-null; it is cleared on
    /// despawn.
    /// </summary>
    private GameObject m_pointMesh;
    private GameObject pointMesh
    {
        get
        {
            if (m_pointMesh == null && point != null && point.mesh != null)
            {
                m_pointMesh = point.mesh;
            }
            return m_pointMesh;
        }
    }
    private GameObject m_unionIcon;
    private GameObject unionIcon
    {
        get
        {
            if (m_unionIcon == null && point != null && point.mesh != null)
            {
            }
            return m_unionIcon;
        }
    }

    void Awake()
    {
        init();
        PoolObject thisPool = GetComponent<PoolObject>();

        thisPool.Spawned += OnSpawn;
        thisPool.Despawned += OnDespawn;
        // Registered once per instance because Awake runs once, while spawn and despawn may repeat
        // many times.
        CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
    }

    public void OnSpawn(System.Object sender, System.EventArgs e)
    {
        AddLodUpdateCallback();

        // Forces the next pass to take every threshold branch so that a reused pooled marker does
        // not keep stale visibility.
        isNeedUpdateOnce = true;

        enabled = true;

    }

    public void OnDespawn(System.Object sender, System.EventArgs e)
    {
        RemoveLodUpdateCallback();
        enabled = false;
        // Dropping the cached references makes the next spawn resolve them again.
        m_pointMesh = null;
        m_unionIcon = null;
    }

    private void ScaleUpdate(LodInfo newLod)

    {

        float factor = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);

        // With k_multiply at 2 the clamp range is [0.5, 4], so after dividing by 5 the mesh scale
        // lies between 0.1 and 0.8; a lookup of 3 gives 0.6.
        factor = Mathf.Clamp(factor, 0.25f * k_multiply, 2 * k_multiply);

        factor /= 5f;



        pointMesh.transform.localScale = new Vector3(factor, factor, factor);

    }



    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)

    {

        if (!enabled)

        {

            return;

        }

        bool lodChange;



        //在Map界面隐藏

        lodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;

        if (lodChange)

        {

            if (newLod.flod < k_HideLod)

            {

                SetInLodView(false);

            }

            else

            {

                SetInLodView(true);

            }

        }

        if (isNeedUpdateOnce)

        {

            // On the forced first pass only, an NPCPoint mesh on the same object, if present, is
            // reset to unit scale.
            NPCPoint tempPoint = gameObject.GetComponent<NPCPoint>();



            if (tempPoint && tempPoint.mesh)

            {

                tempPoint.mesh.transform.localScale = Vector3.one;

            }

        }




        //近视距隐藏燃料盘和城市信息

        lodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;

        if (lodChange && point)

        {

            // At a flod of exactly 220 this branch is taken, so the far icon is turned off and
            // player info is shown.
            if (newLod.flod >= 220f)

            {

                point.TryToSetFarIcon(false, isNeedUpdateOnce);

                point.SetPlayerInfoVisible(true);

            }

            else

            {

                point.TryToSetFarIcon(true, isNeedUpdateOnce);

                point.SetPlayerInfoVisible(false);

            }

        }



        lodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_Inbattle) || isNeedUpdateOnce;

        if (lodChange && point)
        {
        }

        // Runs on every enabled pass, not only when a threshold is crossed.
        ScaleUpdate(newLod);



        // Cleared last so that every branch above sees the forced flag on the same pass.
        isNeedUpdateOnce = false;

    }



}
