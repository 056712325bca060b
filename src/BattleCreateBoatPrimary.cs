/// <summary>
/// Drives one big battle boat and four smaller group boats that spread out from it. CreateBoats
/// spawns the big boat under this object and four hidden group boats under the big boat.
/// SetGroupActive then starts a timer m_t, which Update advances by m_dt each frame. While the
/// timer runs, UpdateGroupGather slerps each group boat from the big boat toward the center boat of
/// the creator's matching attack or defend slot. When m_t reaches 1 the group boats hide and the
/// creator shows its own boats; when it falls to 0 they hide and the big boat can reappear.
/// ExpandLodRange widens an external LOD root's viewport ranges and OnDestroy restores them.
/// </summary>
public class BattleCreateBoatPrimary : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Viewport range saved from the LOD root by ExpandLodRange and written back in OnDestroy.
    /// </summary>
    private UnityEngine.Vector2 m_rangeX = UnityEngine.Vector2.zero;

    private UnityEngine.Vector2 m_rangeY = UnityEngine.Vector2.zero;

    public UnityEngine.Transform m_HaloParent;

    public UnityEngine.Transform m_PlayerInfoParent;

    public UnityEngine.GameObject m_MonsterBig;

    /// <summary>
    /// Four group boat slots filled by CreateBoats; slot i is also used as index i into the
    /// creator's attack or defend position objects.
    /// </summary>
    public UnityEngine.GameObject[] m_Boats;

    public BattleObjCreatorMap m_Creator;

    public bool m_isAttack;

    /// <summary>
    /// Cached visibility of the big boat, so TryToSetMonsterBigVisible only touches the object when
    /// the state changes; Awake starts it as true, which matches CreateBoats showing the big boat.
    /// </summary>
    private bool m_isMonsterBigVisible;

    /// <summary>
    /// Gather progress: -1 means idle, and a value between 0 and 1 is the interpolation fraction
    /// from the big boat toward the target positions.
    /// </summary>
    public float m_t;

    /// <summary>
    /// Amount added to m_t each frame: positive spreads the group out, negative pulls it back, and
    /// zero holds m_t where it was set.
    /// </summary>
    public float m_dt;

    /// <summary>
    /// Factor from UVAnimConfig that is applied to the big boat's scale only, never to the group
    /// boats.
    /// </summary>
    public float m_scaleRelate;

    /// <summary>
    /// Read by CreateBoats to pick m_scaleRelate, so it must be set before that call.
    /// </summary>
    public bool m_isElite;

    private MapBattleBoatUVAnim m_bigBoatUVAnim;

    private LodControlBase m_lodRoot;

    /// <summary>
    /// Level passed to UVAnimConfig when boats are spawned; it only takes effect if it is set
    /// before CreateBoats.
    /// </summary>
    public int m_boatLevel;

    /// <summary>
    /// When false, UpdateGroupGather moves the group boats and shows the big boat again at the end
    /// of a pull-back; when true, the group boats stay hidden while m_t runs.
    /// </summary>
    public bool m_isTruePrimary;

    private void Awake()
    {
        m_isMonsterBigVisible = true;
        // Four slots, matching the fixed loops in CreateBoats and SetScale; every entry stays null
        // until CreateBoats runs.
        m_Boats = new UnityEngine.GameObject[4];
        m_t = -1f;
        m_dt = 0.1f;
        m_scaleRelate = 1f;
        m_boatLevel = 1;
        m_isTruePrimary = true;
    }

    /// <summary>
    /// Saves the LOD root's current X and Y viewport ranges, then sets both to (-2, 2); OnDestroy
    /// puts the saved ranges back. A null root only clears the stored reference.
    /// </summary>
    public void ExpandLodRange(LodControlBase lodRoot)
    {
        m_lodRoot = lodRoot;
        if (m_lodRoot != null)
        {
            m_rangeX = m_lodRoot.m_updateInViewPortRangeX;
            m_rangeY = m_lodRoot.m_updateInViewPortRangeY;
            UnityEngine.Vector2 v = new UnityEngine.Vector2(-2f, 2f);
            m_lodRoot.m_updateInViewPortRangeX = v;
            m_lodRoot.m_updateInViewPortRangeY = v;
        }
    }

    private void OnDestroy()
    {
        if (m_lodRoot != null)
        {
            m_lodRoot.m_updateInViewPortRangeX = m_rangeX;
            m_lodRoot.m_updateInViewPortRangeY = m_rangeY;
        }
    }

    /// <summary>
    /// The halo and info markers move first, so they track the big boat before the group animation
    /// runs.
    /// </summary>
    private void Update()
    {
        UpdateHaloAndPlayerInfoPos();
        UpdateGroupGather();
    }

    /// <summary>
    /// Advances m_t by m_dt and resolves the result. After SetGroupActive(true), m_t goes 0.2, 0.4,
    /// 0.6, 0.8 and then about 1, where the group boats hide and the creator shows its boats. Run
    /// backward with m_dt -0.2 from 1, m_t falls to about 0, the group boats hide, and a
    /// non-primary shows its big boat again. Either end sets m_t back to -1.
    /// </summary>
    public void UpdateGroupGather()
    {
        if (m_t < 0f)
        {
            return;
        }
        
        m_t += m_dt;
        // Reached at once when SetGroupActive(true, true) sets m_t to 1 with m_dt 0.
        if (m_t >= 1f)
        {
            for (int i = 0; i < m_Boats.Length; i++)
            {
                Common.SetObjectVisible(m_Boats[i].transform, false);
            }
            if (m_Creator)
            {
                m_Creator.SetAllBoatsVisible(true);
            }
            m_t = -1f;
            return;
        }
        // Also reached at once when SetGroupActive(false, true) sets m_t to 0 with m_dt 0.
        if (m_t <= 0f)
        {
            for (int j = 0; j < m_Boats.Length; j++)
            {
                Common.SetObjectVisible(m_Boats[j].transform, false);
            }
            if (!m_isTruePrimary)
            {
                TryToSetMonsterBigVisible(true);
            }
            m_t = -1f;
            return;
        }
        if (!m_isTruePrimary)
        {
            for (int k = 0; k < m_Boats.Length; k++)
            {
                UnityEngine.Vector3 pos = UnityEngine.Vector3.zero;
                UnityEngine.Quaternion rot = UnityEngine.Quaternion.Euler(UnityEngine.Vector3.zero);
                int anim = 0;
                // A slot with no usable target on the creator is hidden instead of moved.
                if (GetBattleBoatOffSet(k, ref pos, ref rot, ref anim))
                {
                    MapBattleBoatUVAnim componentInChildren = m_Boats[k].GetComponentInChildren<MapBattleBoatUVAnim>();
                    if (componentInChildren != null)
                    {
                        componentInChildren.m_uvAnim = anim;
                    }

                    Common.SetObjectVisible(m_Boats[k].transform, true);
                    // The start point is the big boat's current transform, so a moving big boat
                    // drags the start point along.
                    m_Boats[k].transform.position = UnityEngine.Vector3.Slerp(m_MonsterBig.transform.position, pos, m_t);
                    m_Boats[k].transform.rotation = UnityEngine.Quaternion.Slerp(m_MonsterBig.transform.rotation, rot, m_t);
                    if (m_Boats[k].GetComponent<UVMoveComponent>() != null)
                    {
                        m_Boats[k].GetComponent<UVMoveComponent>().UpdateShipMat();
                    }
                }
                else
                {
                    Common.SetObjectVisible(m_Boats[k].transform, false);
                }
            }
        }
    }

    /// <summary>
    /// Reads the target for slot index from the creator's AttackPosObj or DefendPosObj, chosen by
    /// m_isAttack. It returns false without writing the outputs if any of these is missing: the
    /// creator, the slot object, its ShipGroupZoom, a ship count above zero, the big boat, or the
    /// center boat transform. Otherwise it fills in the center boat's world position, rotation and
    /// anim. The index must lie within the creator's arrays.
    /// </summary>
    public bool GetBattleBoatOffSet(int index, ref UnityEngine.Vector3 off, ref UnityEngine.Quaternion rot, ref int anim)
    {
        if (m_Creator == null)
        {
            return false;
        }

        if (m_isAttack)
        {
            if (
                m_Creator.AttackPosObj[index] == null ||
                m_Creator.AttackPosObj[index].GetComponent<ShipGroupZoom>() == null ||
                m_Creator.AttackPosObj[index].GetComponent<ShipGroupZoom>().m_shipNum==0 || 
                m_MonsterBig==null ||
                m_Creator.AttackPosObj[index].GetComponent<ShipGroupZoom>().GetCenterBoatTransform() == null)
            {
                return false;
            }
            off = m_Creator.AttackPosObj[index].GetComponent<ShipGroupZoom>().GetCenterBoatTransform().position;
            rot = m_Creator.AttackPosObj[index].GetComponent<ShipGroupZoom>().GetCenterBoatTransform().rotation;
            anim = m_Creator.AttackPosObj[index].GetComponent<ShipGroupZoom>().GetCenterBoatAnim();
            return true;
        }

        if (m_Creator.DefendPosObj[index] == null ||
             m_Creator.DefendPosObj[index].GetComponent<ShipGroupZoom>() == null || 
             m_Creator.DefendPosObj[index].GetComponent<ShipGroupZoom>().m_shipNum == 0 ||
             m_MonsterBig == null ||
             m_Creator.DefendPosObj[index].GetComponent<ShipGroupZoom>().GetCenterBoatTransform() == null)
        {
            return false;
        }

        off = m_Creator.DefendPosObj[index].GetComponent<ShipGroupZoom>().GetCenterBoatTransform().position;
        rot = m_Creator.DefendPosObj[index].GetComponent<ShipGroupZoom>().GetCenterBoatTransform().rotation;
        anim = m_Creator.DefendPosObj[index].GetComponent<ShipGroupZoom>().GetCenterBoatAnim();
        return true;
    }

    /// <summary>
    /// Does nothing until CreateBoats has set the big boat.
    /// </summary>
    public void UpdateHaloAndPlayerInfoPos()
    {
        if (m_MonsterBig != null)
        {
            m_HaloParent.position = m_MonsterBig.transform.position;
            m_PlayerInfoParent.position = m_MonsterBig.transform.position;
        }
    }

    /// <summary>
    /// Spawns the big boat under this transform with the same rotation, then fills all four slots
    /// with hidden children of the big boat at its position. Slot i spawns boat type
    /// (UVAnimBoatType)i, except that an octopus big boat makes slot 0 an octopus too. The creator
    /// and attack side are stored last; GetBattleBoatOffSet and UpdateGroupGather read them.
    /// </summary>
    public void CreateBoats(UVAnimBoatType boatType, bool ismonster, bool isattack, BattleObjCreatorMap bocm)
    {
        m_MonsterBig = UVAnimConfig.getBattleBoatObjByBoatType(boatType, ismonster, m_boatLevel);
        m_MonsterBig.transform.rotation = base.transform.rotation;
        m_MonsterBig.transform.parent = base.transform;
        m_bigBoatUVAnim = m_MonsterBig.GetComponentInChildren<MapBattleBoatUVAnim>();
        Common.SetObjectVisible(m_MonsterBig.transform, true);
        m_scaleRelate = UVAnimConfig.GetRelateScaleByBoatType(boatType, m_isElite);

        for (int i = 0; i < 4; i++)
        {
            if (boatType == UVAnimBoatType.octopus && i == 0)
            {
                m_Boats[i] = UVAnimConfig.getBattleBoatObjByBoatType(boatType, ismonster, m_boatLevel);
            }
            else
            {
                m_Boats[i] = UVAnimConfig.getBattleBoatObjByBoatType((UVAnimBoatType)i, ismonster, m_boatLevel);
            }

            m_Boats[i].transform.rotation = m_MonsterBig.transform.rotation;
            m_Boats[i].transform.parent = m_MonsterBig.transform;
            m_Boats[i].transform.position = m_MonsterBig.transform.position;
            Common.SetObjectVisible(m_Boats[i].transform, false);
        }

        m_Creator = bocm;
        m_isAttack = isattack;
    }

    public void InitPrimaryDir(float angle)
    {
        if (m_MonsterBig != null)
        {
            P_MapMonsterChangeMat comNew = m_MonsterBig.GetComponent<P_MapMonsterChangeMat>();
            if (comNew != null)
            {
                comNew.SetMatAndLocalRotByAngle(angle, true);
            }
        }
    }

    /// <summary>
    /// Showing the big boat also hides every group boat; hiding it leaves the group boats as they
    /// are. m_MonsterBig must be set whenever the request differs from the cached state.
    /// </summary>
    public void TryToSetMonsterBigVisible(bool visible)
    {
        if (m_isMonsterBigVisible != visible)
        {
            Common.SetObjectVisible(m_MonsterBig.transform, visible);
            m_isMonsterBigVisible = visible;
            if (visible)
            {
                for (int i = 0; i < m_Boats.Length; i++)
                {
                    Common.SetObjectVisible(m_Boats[i].transform, false);
                }
            }
        }
    }

    /// <summary>
    /// Sets the gather direction. The same state change repeats for each non-null slot, and nothing
    /// happens if no slot has been filled. A non-immediate call starts from 0 or 1 only when idle;
    /// during a running move it keeps the current m_t and only changes m_dt, so the group reverses
    /// from where it is.
    /// </summary>
    public void SetGroupActive(bool active, bool immediate = false)
    {
        for (int i = 0; i < m_Boats.Length; i++)
        {
            if (m_Boats[i] != null)
            {
                if (active)
                {
                    TryToSetMonsterBigVisible(false);
                    if (immediate)
                    {
                        m_t = 1f;
                        m_dt = 0f;
                        UpdateGroupGather();
                    }
                    else
                    {
                        m_Boats[i].transform.localScale = UnityEngine.Vector3.one;
                        if (m_t == -1f)
                        {
                            m_t = 0f;
                        }
                        m_dt = 0.2f;
                    }
                }
                else if(immediate)
                {
                    m_t = 0f;
                    m_dt = 0f;
                    UpdateGroupGather();
                }
                else
                {
                    if (m_t == -1f)
                    {
                        m_t = 1f;
                    }
                    m_dt = -0.2f;
                }
            }
        }
    }

    /// <summary>
    /// Has no null check, so CreateBoats must have run first.
    /// </summary>
    public void SetMonsterBigScale(float scale)
    {
        m_MonsterBig.transform.localScale = UnityEngine.Vector3.one * scale * m_scaleRelate;
    }

    public void SetAttack()
    {
        if (m_MonsterBig != null && m_bigBoatUVAnim)
        {
            m_bigBoatUVAnim.PlayAttack();
        }
    }

    public void SetGoTarget(UnityEngine.Transform targetTrans, UnityEngine.Vector3 targetPos)
    {
        if (m_MonsterBig != null && m_MonsterBig.GetComponent<UVMoveComponent>())
        {
            m_MonsterBig.GetComponent<UVMoveComponent>().GoTarget(targetTrans, targetPos, false);
        }
    }

    public void SetRetreat(UnityEngine.Vector3 retreatPos)
    {
        if (m_MonsterBig != null && m_MonsterBig.GetComponent<UVMoveComponent>())
        {
            m_MonsterBig.GetComponent<UVMoveComponent>().InitRetreat(0f, 17f, retreatPos);
            if (m_MonsterBig.GetComponent<UVShootBase>())
            {
                m_MonsterBig.GetComponent<UVShootBase>().SetAttackStopAndRetreat();
            }
        }
    }

    /// <summary>
    /// Example: scale 2 with m_scaleRelate 1.5 sets the big boat to 3 and each group boat to 2.
    /// </summary>
    public void SetScale(float scale)
    {
        if (m_MonsterBig != null)
        {
            m_MonsterBig.transform.localScale = UnityEngine.Vector3.one * scale * m_scaleRelate;
        }
        for (int i = 0; i < 4; i++)
        {
            if (m_Boats[i] != null)
            {
                m_Boats[i].transform.localScale = UnityEngine.Vector3.one * scale; 
            }
        }
    }
}
