/*
 * Manages LOD visibility, the far icon, a wave effect and the union icon scale for an alliance
 * boss point. Spawn registers the callback, forces one full refresh and enables the component.
 * Despawn unregisters the callback, disables the component and drops the cached mesh and icon.
 * LodUpdate reacts to crossings of 176, 220 and k_Inbattle, then rescales the union icon on every
 * enabled call.
 */
using UnityEngine;

public class LodAllianceBossPoint : LodControlBase
{
   public const float k_HideLod = 176.0f;
   public const float k_ScaleOneHeight = 47.0f; //这个高度获取到的factor为1
   public const float k_CityBuildingOneHeight = 24.0f; //这个高度获取到的factor为1
   public const float k_HQfactor_NPC = 5.0f;

    GameObject m_flagRoot;
   AllianceBossPoint m_point;
   TreasurePoint m_TreasurePoint;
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
      // Clearing these makes the getters fetch the point's current mesh and icon after a respawn.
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

   public AllianceBossPoint point
   {
      get
      {
         if (null == m_point)
         {
            m_point = gameObject.GetComponent<AllianceBossPoint>();
         }
         return m_point;
      }
   }

   public TreasurePoint treasurePoint
   {
      get
      {
         if (null == m_TreasurePoint)
         {
            m_TreasurePoint = gameObject.GetComponent<TreasurePoint>();
         }
         return m_TreasurePoint;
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
            m_unionIcon = point.icon.gameObject;
         }
         return m_unionIcon;
      }
   }

   private void ScaleUpdate(LodInfo newLod)
   {
      // AllianceIcon
      float height = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
      // The value is clamped to 7 to 8 and divided by 5, so the icon scale is 1.4 to 1.6. Its
      // offset above the mesh is then 2.8 to 3.2 units.
      height = Mathf.Clamp(height, 7.0f, 8.0f);
      height /= k_HQfactor_NPC;
      unionIcon.transform.localScale = new Vector3(height, height, height);
      unionIcon.transform.localPosition = pointMesh.transform.localPosition + new Vector3(0, 2f, 0) * height;
      
      // m_point is already cached by this point, because the unionIcon getter read the point
      // property.
      m_point.SetLevelNumberScale();

   }

   public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
   {
      // The component is disabled after despawn, so late callbacks return at once.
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
         // On a forced refresh only, the NPCPoint mesh is reset to unit scale when both the
         // NPCPoint and its mesh exist.
         NPCPoint referee = gameObject.GetComponent<NPCPoint>();
         if (referee && referee.mesh)
         {
             referee.mesh.transform.localScale = Vector3.one;
         }
      }

      b = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
      if (b && point)
      {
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

      b = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_Inbattle) || isNeedUpdateOnce;
      if (b && point)
      {
         OctopusBase octopus = m_point.mesh.GetComponent<OctopusBase>();
         if (octopus != null && octopus.waveEffect != null)
         {
            // At or above k_Inbattle, the wave effect's parent is hidden only while the main
            // camera is moving. This is checked only on a threshold crossing or a forced refresh.
            if (newLod.flod >= k_Inbattle && MainCameraController.Instance.m_isMoving)
            {
               octopus.waveEffect.transform.parent.gameObject.SetActive(false);
            }
            else
            {
               octopus.waveEffect.transform.parent.gameObject.SetActive(true);
            }
         }
      }
      // scale
      ScaleUpdate(newLod);
      isNeedUpdateOnce = false;
   }
}
