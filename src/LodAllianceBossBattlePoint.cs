/*
 * Drives the visibility and scale of an alliance boss battle point as the camera LOD value (flod)
 * crosses fixed thresholds. Pool spawn registers the LOD callback and sets isNeedUpdateOnce, so
 * the next in-view LodUpdate applies every branch whether or not a threshold was crossed. Despawn
 * unregisters the callback and disables the component. While in camera view, each LodUpdate
 * toggles the city building, the monster group, the in-view state, the battle labels, the far icon
 * and the player info. It then rescales tiles and monsters and updates a menu mask. Related
 * components are looked up lazily and cached.
 */
using UnityEngine;

public class LodAllianceBossBattlePoint : LodControlBase
{
   public const float k_HideLod = 176.0f;
   public const float k_AllHideInCity = 310;
   public const float k_MapMonsterFarLod = 300;
   public const float k_MapMonsterMidLod = 200;
   public const float k_ScaleOneHeight = 100; //这个高度获取到的factor为1
   public const float k_CityBuildingOneHeight = 24.0f; //这个高度获取到的factor为1
   public const float k_HQfactor_Monster = 4.0f;
   public const float k_CityInLodView = 200;
   public const float k_NameHideLod = 150.0f;

   AnimLodPlayer m_lodPlayer;
   AllianceBossBattlePoint m_bTower;
   public GameObject m_buildingParent;
   public MapCityBuilding m_mapCityBuilding;
   MonsterCreateBoats m_monsterCreator;
   TileObjectControl m_tileObjectControl;

   float m_scale = -1;
   private bool m_firstLodUpdate = true;

   void Awake()
   {
      init();
      PoolObject po = GetComponent<PoolObject>();
      po.Spawned += OnSpawn;
      po.Despawned += OnDespawn;

      CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
   }

   public TileObjectControl tileObjectControl
   {
      get
      {
         if (null == m_tileObjectControl && m_buildingParent != null)
         {
            m_tileObjectControl = m_buildingParent.GetComponent<TileObjectControl>();
         }
         return m_tileObjectControl;
      }
   }

   public AllianceBossBattlePoint bTower
   {
      get
      {
         if (null == m_bTower)
         {
            m_bTower = gameObject.GetComponent<AllianceBossBattlePoint>();
         }
         return m_bTower;
      }
   }

   public MapCityBuilding mapCityBuilding
   {
      get
      {
         if (null == m_mapCityBuilding)
         {
            m_mapCityBuilding = BaseObject.GetComponent<MapCityBuilding>();
         }
         return m_mapCityBuilding;
      }
   }

   MonsterCreateBoats monsterCreator
   {
      get
      {
         // The creator resolves only once bTower and its mesh exist. Until then it returns null,
         // which is why every caller null-checks it.
         if (null == m_monsterCreator && null != bTower && null != bTower.mesh)
         {
            m_monsterCreator = bTower.mesh.GetComponent<MonsterCreateBoats>();
         }
         return m_monsterCreator;
      }
   }

   public override bool skipLODIntersect
   {
      get
      {
         // This reads the cached field rather than the bTower property, so it reports false until
         // bTower has been resolved. A nonzero battleID makes LOD intersection be skipped.
         if (m_bTower && m_bTower.battleID != 0)
            return true;

         return false;
      }
   }

   public void OnSpawn(object sender, System.EventArgs e)
   {
      AddLodUpdateCallback();
      isNeedUpdateOnce = true;
      // Clearing the cache makes the next access look up the creator again from the current tower
      // mesh.
      m_monsterCreator = null;
   }

   public void OnDespawn(object sender, System.EventArgs e)
   {
      RemoveLodUpdateCallback();
      enabled = false;
   }

   public AnimLodPlayer LodPlayer
   {
      get
      {
         if (null == m_lodPlayer)
         {
            // Takes the first direct child of MeshObject that has an AnimLodPlayer. Deeper
            // descendants are not searched.
            foreach (Transform child in MeshObject.transform)
            {
               m_lodPlayer = child.GetComponent<AnimLodPlayer>();
               if (null != m_lodPlayer)
                  break;
            }
         }
         return m_lodPlayer;
      }
   }

   private void ScaleUpdate(LodInfo newLod)
   {
      if (tileObjectControl != null)
      {
         float height = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
         height = Mathf.Clamp(height, 1.0f, 8.0f);
         // Example: a lookup of 4 survives the first clamp, and 4 * 1.5 - 0.5 = 5.5. The 1 to 8
         // range maps to 1 to 11.5, inside the 12 ceiling.
         height = Mathf.Clamp(height * 1.5f - 0.5f, 1.0f, 12.0f);
         tileObjectControl.SetScale(height, false);
      }

      // big tower
      float towerHeight = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
      towerHeight = Mathf.Clamp(towerHeight, 1.0f, 8.0f);
      // Dividing by 4 gives a monster scale between 0.25 and 2.
      towerHeight /= k_HQfactor_Monster;
      if (null != monsterCreator)
      {
         monsterCreator.SetMonsterBigScale(towerHeight);
      }
   }

   private void OnFirstLodUpdate()
   {
      if (m_firstLodUpdate)
      {
         m_mapCityBuilding = BaseObject.GetComponent<MapCityBuilding>();
         m_firstLodUpdate = false;
      }
   }
   public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
   {
      // This returns before isNeedUpdateOnce is cleared, so a forced refresh stays pending until
      // the object enters camera view.
      if (!m_isInCameraView) return;
      OnFirstLodUpdate();
      // city tower
      if (null != m_mapCityBuilding)
      {
         // At flod 200 or above the city building is in LOD view. EnterView fires on entering that
         // range or on a forced refresh.
         bool hideInCity = newLod.flod >= k_CityInLodView;
         if (hideInCity)
         {
            if (!m_mapCityBuilding.isInLodView || isNeedUpdateOnce)
            {
               m_mapCityBuilding.EnterView();
            }
         }
         m_mapCityBuilding.isInLodView = hideInCity;
      }

      
      // bosspoint ready
      bool b = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_CityInLodView + 20) || isNeedUpdateOnce;
      if (b)
      {
         if (newLod.flod < k_CityInLodView+20)
         {
            if (null != monsterCreator)
               monsterCreator.SetGroupActive(false, isNeedUpdateOnce);
         }
         else
         {
            if (null != monsterCreator)
            {
               monsterCreator.SetGroupActive(true, isNeedUpdateOnce);
               monsterCreator.TryToSetMonsterBigVisible(false);
            }
         }
      }


      // inview
      b =  CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
      if (b)
      {
         // Below k_HideLod (176) the point leaves LOD view.
         if (newLod.flod < k_HideLod)
         {
            SetInLodView(false);
         }
         else
         {
            SetInLodView(true);
         }
      }


      //名字
      b = (isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_NameHideLod));
      // NPCBattle is searched in the children on each qualifying update. Attacker and defender
      // labels hide below 150 and show at 150 or above.
      if(b && transform.GetComponentInChildren<NPCBattle>() != null)
      {
         NPCBattle battleName = transform.GetComponentInChildren<NPCBattle>();
         if (newLod.flod < k_NameHideLod)
         {
            
            if(battleName.m_attackerInfo != null)
                  battleName.m_attackerInfo.gameObject.SetActive(false);

            if (battleName.m_defenderInfo != null)
               battleName.m_defenderInfo.gameObject.SetActive(false);
         }
         else
         {
            if (battleName.m_attackerInfo != null)
               battleName.m_attackerInfo.gameObject.SetActive(true);

            if (battleName.m_defenderInfo != null)
               battleName.m_defenderInfo.gameObject.SetActive(true);
         }
      }


      // final elements
      b = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_CityInLodView + 20) || isNeedUpdateOnce;
      if (b)
      {
         // This uses the same 220 threshold as the monster group. At or above it the far icon is
         // dropped and player info is shown; below it the reverse happens.
         if (newLod.flod >= k_CityInLodView + 20)
         {
            bTower.TryToSetFarIcon(false, isNeedUpdateOnce);
            bTower.SetPlayerInfoVisible(true);
         }
         else
         {
            bTower.TryToSetFarIcon(true, isNeedUpdateOnce);
            bTower.SetPlayerInfoVisible(false);
         }
      }

      // scale
      ScaleUpdate(newLod);


      // The menu mask is removed below 176 and added at or above it on every in-view update.
      if(newLod.flod < k_HideLod)
      {
         CameraUtils.Instance.RemoveMenuMask(CameraUtils.HideMenuUiType.LodModel_Lod_Box);
      }
      else
      {
         CameraUtils.Instance.AddMenuMask(CameraUtils.HideMenuUiType.LodModel_Lod_Box);
      }


      // The flag is cleared last so that every branch above sees the forced refresh.
      isNeedUpdateOnce = false;
   }
}
