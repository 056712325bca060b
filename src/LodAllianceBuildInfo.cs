/*
 * Scales an alliance building info label with camera distance. The label counts as in LOD view
 * only when flod is between 150 and 300 inclusive. Pool spawn and despawn add and remove the LOD
 * callback. The label is rescaled whenever flod changes or a forced refresh is pending, provided
 * an AllianceBuildInfo component exists.
 */
using UnityEngine;

public class LodAllianceBuildInfo : LodControlBase
{
   public const float k_CityNameScaleOneHeight = 30.0f;
   /// <summary>
   /// This is computed at field initialization, so CameraUtils.Instance must be available when the
   /// component is created.
   /// </summary>
   private       float standardDisFov          = 30f * CameraUtils.Instance.GetFovByCameraDis(30);
   private const float  k_NameHideLod          = 150;
   public const  float  k_CityNameHideLod      = 300;
   public const  float  k_flag_appear_flod     = 193.0f;

   private AllianceBuildInfo _buildInfo;

   public AllianceBuildInfo buildInfo
   {
      get
      {
         if (null == _buildInfo)
         {
            _buildInfo = GetComponent<AllianceBuildInfo>();
         }
         return _buildInfo;
      }
   }

   const float maxScale = 3;
   const float minScale = 2;

   /// <summary>
   /// Sets the lower bound of the final scale and defaults to 3.
   /// </summary>
   public float m_minScale = maxScale;

   void Awake()
   {
      PoolObject po = GetComponent<PoolObject>();
      if (po)
      {
         po.Spawned += OnSpawn;
         po.Despawned += OnDespawn;
      }
   }


   public void OnSpawn(object sender, System.EventArgs e)
   {
      AddLodUpdateCallback();
   }

   public void OnDespawn(object sender, System.EventArgs e)
   {
      RemoveLodUpdateCallback();
   }
   
   public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
   {
      if (isNeedUpdateOnce || oldLod.flod != newLod.flod)
      {
         AllianceBuildInfo build = buildInfo;
         if (build)
         {
            setPlayeInfoScale();
         }
      }

      bool b = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_NameHideLod);
      bool c = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_CityNameHideLod);
      if(b || c)
      {
         // Any flod outside 150 to 300 takes the label out of LOD view.
         if (newLod.flod > k_CityNameHideLod || newLod.flod < k_NameHideLod)
         {
            m_isInLodView = false;
         }
         else
         {
            m_isInLodView = true;
         }
      }
      isNeedUpdateOnce = false;
   }
   void setPlayeInfoScale()
   {

      float height = CameraUtils.Instance.GetScaleFromDic(k_CityNameScaleOneHeight);
      // With the constants, k = standardDisFov * 3 * 3 / 2 / 10, which is 0.45 * standardDisFov.
      float k = standardDisFov * maxScale * maxScale / minScale / 10.0f;
      // Near the camera the lookup is capped at 3. Farther away, or with no camera controller, it
      // is scaled by 2/3; for example, a lookup of 6 becomes 4.
      if(CameraUtils.Instance.CameraCtr && CameraUtils.Instance.CameraCtr.curCameraDis < k)
      {
         if (height > maxScale)
         {
            height = maxScale;
         }
      }
      else
      {
         height = height * minScale / maxScale;
      }

      // Clamping with the value itself as the maximum only raises it to m_minScale. With the
      // default of 3, the near-camera result is exactly 3. The z scale is kept.
      height = Mathf.Clamp(height, m_minScale, height);

      transform.localScale = new Vector3(height, height, transform.localScale.z);
   }
}
