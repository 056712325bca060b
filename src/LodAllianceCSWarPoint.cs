/*
 * Controls the LOD view state, the far icon and the player info for a war point built on
 * ForDemoFakeBase. Spawn registers the callback, forces a full refresh and enables the component.
 * Despawn unregisters the callback and disables the component. LodUpdate leaves view below 176,
 * resets a referee mesh scale on a forced refresh, and switches the far icon and player info at
 * 220.
 */
using UnityEngine;

public class LodAllianceCSWarPoint : LodControlBase
{
   public const float k_HideLod = 176.0f;
   public const float k_ScaleOneHeight = 47.0f; //这个高度获取到的factor为1
   public const float k_CityBuildingOneHeight = 24.0f; //这个高度获取到的factor为1
   public const float k_HQfactor_NPC = 5.0f;

   ForDemoFakeBase m_point;
   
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


   private void ScaleUpdate(LodInfo newLod)
   {
      // AllianceIcon
      float height = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
      height = Mathf.Clamp(height, 7.0f, 8.0f);
      height /= k_HQfactor_NPC;
   }

   public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
   {
      // The component is disabled after despawn, so late callbacks do nothing.
      if (!enabled)
         return;

      bool b = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
      if (b)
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
         // At or above 220 the far icon is dropped and player info is shown. Below 220 the far
         // icon returns and player info hides.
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
      // The flag is cleared after all branches so that the forced refresh reaches each of them.
      isNeedUpdateOnce = false;
   }
}
