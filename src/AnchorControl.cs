/*
 * Keeps a target transform on the line from an anchor toward the main camera, at a fixed vertical
 * offset, and registers itself in a shared buffer on CameraUtils while active. Init caches the
 * camera and can capture the target's current y as that offset. AdjustTarget does nothing until
 * Init has succeeded. Pool spawn, despawn and destruction drive Push and Pop, which keep the
 * instance in the buffer at most once.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnchorControl : MonoBehaviour
{
   public Transform target;
   public Transform anchor;
   private Transform cameraTrans;
   [SerializeField]
   [HideInInspector]
   public float height;
   /// <summary>
   /// Tracks buffer membership, so Push does not add the instance twice and Pop does not try to
   /// remove an absent one.
   /// </summary>
   private bool pushed;
   [SerializeField]
   [HideInInspector]
   public bool lockHeight = true;

   void Awake()
   {
      PoolObject po = GetComponent<PoolObject>();
      if (po)
      {
         po.Spawned += OnSpawn;
         po.Despawned += OnDespawn;
      }
   }

   public void Init()
   {
      // Init proceeds only when a main camera exists and none is cached yet, so height is captured
      // at most once.
      if (null == Camera.main || null != cameraTrans)
         return;

      if (lockHeight && null != target)
      {
         height = target.position.y;
      }
      cameraTrans = Camera.main.transform;
   }

   public void AdjustTarget()
   {
      if (null == target || null == anchor || null == cameraTrans)
         return;

      Vector3 pos = CalculateTargetPos();
      target.position = pos;
   }

   public void Push()
   {
      if (!pushed)
      {
         CameraUtils.Instance.anchorControlBuffer.AddFirst(this);
         pushed = true;
      }
   }

   public void Pop()
   {
      if (pushed)
      {
         CameraUtils.Instance.anchorControlBuffer.Remove(this);
         pushed = false;
      }
   }

   void OnSpawn(object sender, System.EventArgs e)
   {
      Push();
   }

   void OnDespawn(object sender, System.EventArgs e)
   {
      Pop();
   }

   void OnDestroy()
   {
      Pop();
   }

   Vector3 CalculateTargetPos()
   {
      Vector3 anchorPos = anchor.position;
      // Scales the anchor-to-camera vector so its y equals height. Example: anchor (0,0,0), camera
      // (0,10,-20) and height 2 give factor 0.2 and a result of (0,2,-4). Heights within 0.01 of
      // zero return the anchor position.
      if (height > -0.01f && height < 0.01f)
         return anchorPos;

      Vector3 toCamera = cameraTrans.position - anchorPos;
      toCamera *= height / toCamera.y;
      Vector3 result = anchorPos + toCamera;
      return result;
   }
}
