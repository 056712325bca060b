/*
 * Handles the level of detail for a pooled resource monster marker. Spawn and despawn attach and
 * detach the LodUpdate callback and toggle enabled. Each enabled pass hides the marker below flod
 * 176 and toggles far icon and player info around 220 through the ForDemoFakeBase component. It
 * then places the mesh at a fixed scale and offset and asks ResourceMonsterPoint to apply its own
 * scaling. The forced-update flag set on spawn makes the threshold branches run once after reuse.
 */
using UnityEngine;

using System;




public class LodResourceMonsterPoint : LodControlBase
{
    public const float k_HideLod = 176f;
    public const float k_ScaleOneHeight = 47;
    public const float k_CityBuildingOneHeight = 24f;

    public const float k_HQfactor_NPC = 5f;

    public float k_multiply = 50f;   // 打印机品字型 缩小resourceMonsterPoint ，以前是100缩小倍数。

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
    /// <summary>
    /// Two components on the same object are cached separately: point supplies the mesh and the
    /// icon and info calls, while resourcePoint is used only for ScaleSet.
    /// </summary>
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

    private ResourceMonsterPoint rm_point;
    public ResourceMonsterPoint resourcePoint 
	{
        get 
		{
            if (rm_point == null)
            {
                rm_point = gameObject.GetComponent<ResourceMonsterPoint>();
            }
            return rm_point;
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

        // The scale and offset here do not depend on camera distance: every enabled pass sets the
        // mesh to 0.8 and shifts it in local X and Z.
        float factor = 0.8f;
        pointMesh.transform.localScale = new Vector3(factor, factor, factor);

        pointMesh.transform.localPosition = new Vector3(-0.5f, 0, 0.6f);

        // Called after the mesh is placed, on every enabled pass.
        resourcePoint.ScaleSet();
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

        // On the forced first pass only, an NPCPoint mesh on the same object, if present, is reset
        // to unit scale.
        if (isNeedUpdateOnce)

        {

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

        ScaleUpdate(newLod);



        isNeedUpdateOnce = false;

    }



}
