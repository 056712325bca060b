/*
 * Applies one uniform scale to a list of transforms, taken from the CameraUtils distance-to-scale
 * lookup. It does this in Awake and again whenever the LOD changes, and it stores the last value
 * in the static scaleNow. The Awake value is also divided by 1.5, so it is smaller than the
 * LodUpdate value for the same lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class LodAllShootObj : LodControlBase
{
   public const float k_HideLod = 150;
   public const float k_ScaleOneHeight = 47.0f; //这个高度获取到的factor为1
   public const float k_CityBuildingOneHeight = 24.0f; //这个高度获取到的factor为1
   public List<Transform> m_allShootObj { get; private set; }
   public const float k_HQfactor_NPC = 1.0f;
   public static float scaleNow = 1.0f;
   Transform mytransform;

   void Awake()
   {
      CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
      mytransform = transform;
      m_allShootObj = new List<Transform>();
      float scale = CameraUtils.Instance.GetScaleFromDic(LodAllShootObj.k_CityBuildingOneHeight);
      scale = Mathf.Clamp(scale, 1.0f, 8.0f);
      // Example: a lookup of 12 clamps to 8, and 8 / 1.0 / 1.5 gives about 5.33.
      scale = scale / LodAllShootObj.k_HQfactor_NPC / 1.5f;

      scaleNow = scale;
      for (int i = 0; i < m_allShootObj.Count; i++)
      {
         m_allShootObj[i].localScale = new Vector3(scale, scale, scale);
      }
   }

   private void ScaleUpdate(LodInfo newLod)
   {
      float height = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
      // No 1.5 divisor is applied here, so the same lookup of 12 yields 8.
      height = Mathf.Clamp(height, 1.0f, 8.0f);
      height /= k_HQfactor_NPC;
      scaleNow = height;
      for (int i = 0; i < m_allShootObj.Count; i++)
      {
         m_allShootObj[i].localScale = new Vector3(height, height, height);
      }
   }
   public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
   {
      if (oldLod != newLod)
      {
         ScaleUpdate(newLod);
      }
   }
}
