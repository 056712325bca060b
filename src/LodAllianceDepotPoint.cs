/*
 * Controls LOD view, the far icon and the mesh scale of an alliance depot point built on
 * ForDemoFakeBase. Spawn registers the LOD callback, forces a full refresh and enables the
 * component. Despawn unregisters the callback, disables the component and drops the cached mesh
 * and icon. LodUpdate leaves view below 150, resets a referee mesh scale on a forced refresh,
 * switches the far icon at 220 and rescales the point mesh on every enabled call.
 */
using UnityEngine;

public class LodAllianceDepotPoint : LodControlBase
{
   public const float k_HideLod = 150.0f;
   public const float k_ScaleOneHeight = 47.0f; //这个高度获取到的factor为1
   public const float k_CityBuildingOneHeight = 24.0f; //这个高度获取到的factor为1
   public const float k_HQfactor_NPC = 5.0f;

   GameObject m_flagRoot;
   ForDemoFakeBase m_point;
   GameObject m_pointMesh;
   GameObject m_unionIcon;

   void Awake()
   {
      init();
      PoolObject po = GetComponent<PoolObject>();
      po.Spawned += OnSpawn;
      po.Despawned += OnDespawn;

      CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
   }

   public void OnSpawn(object sender, System.EventArgs e)
   {
      AddLodUpdateCallback();
      isNeedUpdateOnce = true;
      enabled = true;
   }

   public void OnDespawn(object sender, System.EventArgs e)
   {
      RemoveLodUpdateCallback();
      enabled = false;
      // Clearing these makes the getters resolve from the point's current mesh after a respawn.
      m_pointMesh = null;
      m_unionIcon = null;
   }

   public GameObject FlagRoot
   {
      get
      {
         if (null == m_flagRoot)
         {
            m_flagRoot = transform.FindChild("MapFlagRoot").gameObject;
         }
         return m_flagRoot;
      }
   }

   public ForDemoFakeBase point
   {
      get
      {
         if (null == m_point)
         {
            m_point = gameObject.GetComponent<ForDemoFakeBase>();
         }
         return m_point;
      }
   }

   GameObject pointMesh
   {
      get
      {
         if (m_pointMesh == null && null != point && null != point.mesh)
         {
            m_pointMesh = point.mesh;
         }
         return m_pointMesh;
      }
   }

   GameObject unionIcon
   {
      get
      {
         if (m_unionIcon == null && null != point && null != point.mesh)
         {
            m_unionIcon = null;
         }
         return m_unionIcon;
      }
   }

   private void ScaleUpdate(LodInfo newLod)
   {
      // AllianceIcon
      float height = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
      // Because both clamp bounds are 8, the value is 8 whatever the lookup returns, so the mesh
      // scale is always 8 / 5 = 1.6.
      height = Mathf.Clamp(height, 8.0f, 8.0f);
      height /= k_HQfactor_NPC;
      pointMesh.transform.localScale = new Vector3(height, height, height);

   }

   public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
   {
      if (!enabled)
         return;

      bool b = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
      if (b)
      {
         // The depot hides below 150. The boss and war points use 176.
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
         // On a forced refresh only, the NPCPoint mesh is reset to unit scale when both exist.
         NPCPoint referee = gameObject.GetComponent<NPCPoint>();
         if (referee && referee.mesh)
         {
            referee.mesh.transform.localScale = Vector3.one;
         }
      }

      b = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
      if (b && point)
      {
         // At or above 220 the far icon is dropped and player info is shown. Below it the reverse
         // happens.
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

      // scale
      ScaleUpdate(newLod);
      // The flag is cleared last so that every branch above sees the forced refresh.
      isNeedUpdateOnce = false;
   }
}
