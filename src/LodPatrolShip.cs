/*
 * Moves, parks or hides a patrol ship by the lod value, acting only while the ship has a
 * PatrolShip component and is in camera view.
 */
using UnityEngine;


public class LodPatrolShip : LodControlBase
{
    [HideInInspector]
    public Vector3 configPos;
    public GameObject baseObj;
    [HideInInspector]
    public Transform anchorPoint;
    public int slotDir;

    public float k_hide_patrolShip_flod = 193.0f;
    public float k_begin_move_flod = 245;
    void ScaleUpdate(LodInfo newLod)
    {

    }
    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        PatrolShip pc = this.gameObject.GetComponent<PatrolShip>();
        if (pc == null)
            return;
        if (!m_isInCameraView)
            return;
       // state
        if(newLod.flod>k_begin_move_flod)
        {
            GameUtils.TrySetAcitve(this.gameObject, true);
            pc.SetMovePos();
        }
        else if (newLod.flod > k_hide_patrolShip_flod)
        {
            pc.StopMove();
            this.gameObject.transform.position = pc.centerPos;
            this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
            pc.m_base.transform.localPosition = Vector3.zero;
            m_isInLodView = true;
        }
        else
        {
            m_isInLodView = false;
        }

        isNeedUpdateOnce = false;
    }
}
