/*
 * Drives one carrier plane launched by a mother ship object. A numbered state machine flies it
 * toward m_targetPosition, fires a shell when the outbound turn completes, then flies back past
 * m_parent or circles a point beside it, and finally tears itself down. While the mother reports
 * passive updating, Update does nothing and SelfUpdate becomes the entry point; that path also
 * ticks every pooled shot held in m_allShootObj. Each frame the yaw is sorted into one of eight
 * 45-degree sectors to choose a sprite frame on m_plane.
 */
using System.Collections.Generic;

public class FVAircraftPlane : FVNormalShipShootObjBase
{
    /// <summary>
    /// Read from m_mother on every access, so the update mode always follows the mother ship.
    /// </summary>
    public bool isPassiveUpdate
    {
        get
        {
            return m_mother.isPassiveUpdate;
        }
    }

    /// <summary>
    /// Owned by this plane: RemoveShootObjBuff destroys this GameObject, and its transform becomes
    /// the shot target and, after the idle wait, the aim target.
    /// </summary>
    public UnityEngine.GameObject m_target;

    public UnityEngine.GameObject m_parent;

    public int m_dirCount;

    /// <summary>
    /// 1 turns toward the target, 2 flies straight at it, 3 turns back toward m_parent, 4 flies
    /// straight at it, and 5 circles beside it; any other value moves nothing. Set it through
    /// SetState so that states 1, 3 and 5 get their timers initialized.
    /// </summary>
    public int m_state;

    private UnityEngine.Transform myTransform;

    public float m_rotateSpeed;

    public float m_speed;

    /// <summary>
    /// Seconds spent in the current turning state; the turn is complete once this reaches m_tCount.
    /// </summary>
    public float m_t;

    public float m_tCount;

    public MapBattleBoatUVAnim m_plane;

    /// <summary>
    /// Shared by all instances and filled by the first Awake. Index i covers the 45-degree sector
    /// centred on i*45 degrees of yaw: upper bounds go in s_8dirRotTop, lower bounds wrapped into
    /// 0..360 go in s_8dirRotDown, and the counter-rotation -i*45 goes in s_8dirRotAngle.
    /// </summary>
    public static float[] s_8dirRotTop;

    public static float[] s_8dirRotDown;

    public static float[] s_8dirRotAngle;

    public float m_radius;

    /// <summary>
    /// Circling speed for state 5, in degrees per second.
    /// </summary>
    public float m_roatateSpeed;

    /// <summary>
    /// Degrees circled so far in state 5; the plane is removed once the next step would pass
    /// m_angleCount, which is 360 or 720.
    /// </summary>
    public float m_angle;

    public float m_angleCount;

    /// <summary>
    /// True puts the circling pivot on the parent's right and turns by positive steps; false puts
    /// it on the left and turns by negative steps.
    /// </summary>
    public bool m_isCW;

    /// <summary>
    /// Selects which shared plane list, FVDefendShootPlane or FVShootPlane, the plane leaves on
    /// teardown, and which component on m_parent gets hasShootPlane cleared.
    /// </summary>
    public bool isDefend;

    public bool m_isTower;

    /// <summary>
    /// PlaneShootTargetByAnim does nothing until this is true.
    /// </summary>
    public bool m_enable;

    /// <summary>
    /// When true, firing spawns the pooled FVPlaneShell; when false, it spawns FVSubmarineTorpedo.
    /// </summary>
    public bool m_isPlaneShell;

    public UnityEngine.Transform shootPoint;

    public UnityEngine.GameObject Shootparticleprefab;

    private UnityEngine.ParticleSystem shootparticles;

    private static UnityEngine.Transform allBullets;

    public UnityEngine.Transform m_shootTarget;

    /// <summary>
    /// A zero vector counts as no position: PlaneShootTargetByAnim then skips LookAt and fires only
    /// if m_target is set.
    /// </summary>
    public UnityEngine.Vector3 m_targetPosition;

    public float m_targetHeight;

    public UnityEngine.GameObject debugShootObjPrefab;

    public MapBattleBoatUVAnim m_anim;

    /// <summary>
    /// A positive value starts a countdown in UpdateShootTorpedosWaitIdle; on expiry it is set to
    /// -1, so the aim step runs once.
    /// </summary>
    public float m_idleWaitTime;

    protected UVAimComponent m_aim;

    /// <summary>
    /// Fixed set of 15 slots holding shots this plane spawned; null marks a free slot.
    /// </summary>
    public FVNormalShipShootObjBase[] m_allShootObj;

    private void Awake()
    {
        myTransform = base.transform;
        m_plane = GetComponentInChildren<MapBattleBoatUVAnim>();
        // Only the first plane to wake builds the tables. For i = 0 this gives top 22.5 and down
        // GetAngle(-22.5) = 337.5, so that sector wraps through 0.
        if (s_8dirRotTop == null)
        {
            s_8dirRotTop = new float[8];
            s_8dirRotDown = new float[8];
            s_8dirRotAngle = new float[8];
            float dirAngle = default(float);
            for (int i = 0; i < 8; i++)
            {
                dirAngle = i * 45;
                s_8dirRotTop[i] = dirAngle + 22.5f;
                s_8dirRotDown[i] = GetAngle(dirAngle - 22.5f);
                s_8dirRotAngle[i] = -dirAngle;
            }
        }
        m_allShootObj = new FVNormalShipShootObjBase[15];
    }

    /// <summary>
    /// Adds 360 once to a negative angle; Awake's smallest input is -22.5, so one step is enough.
    /// </summary>
    private float GetAngle(float angle)
    {
        if (angle < 0f)
        {
            return 360f + angle;
        }
        return angle;
    }

    /// <summary>
    /// Subtracts 8 once, which covers UpdateAnim's inputs 5 to 12; for example, 9 becomes 1.
    /// </summary>
    private int GetUVIndex(int index)
    {
        if (index >= 8)
        {
            return index - 8;
        }
        return index;
    }

    /// <summary>
    /// A dead plane only advances its delayed death and skips movement and shooting.
    /// </summary>
    private void Update()
    {
        if (!isPassiveUpdate)
        {
            if (m_isDead)
            {
                UpdateDelayDead();
                return;
            }
            UpdateByState();
            UpdateAnim();
            UpdateShootTorpedos();
        }

    }

    /// <summary>
    /// Same as Update, except that ShootTorpedosSelfUpdate also ticks the shots in m_allShootObj.
    /// </summary>
    public override  void SelfUpdate()
    {
        if (m_isDead)
        {
            UpdateDelayDead();
            return;
        }
        UpdateByState();
        UpdateAnim();
        ShootTorpedosSelfUpdate();
    }

    /// <summary>
    /// Speed is 0.40 to 0.50. With a parent, the turn lasts 70 to 80 percent of the time needed to
    /// cover the parent-to-target distance: distance 2 at speed 0.5 takes 4 seconds, so m_tCount
    /// falls between 2.8 and 3.2.
    /// </summary>
    private void InitFaceTargetMove()
    {
        m_speed = UnityEngine.Random.Range(0.40f, 0.50f);
        if (m_parent == null)
        {
            m_tCount = UnityEngine.Random.Range(1.5f, 2.5f);
        }
        else
        {
            UnityEngine.Vector3 toTarget = m_targetPosition - m_parent.transform.position;
            float distance = toTarget.magnitude;
            m_tCount = UnityEngine.Random.Range(0.7f * distance / m_speed, 0.8f * distance / m_speed);
        }
        m_t = 0f;
    }

    /// <summary>
    /// Works like InitFaceTargetMove with speed 0.50 to 0.60 and 50 to 60 percent of the travel
    /// time. The distance is still measured from m_parent to m_targetPosition, not from the plane.
    /// </summary>
    private void InitFaceParentMove()
    {
        m_speed = UnityEngine.Random.Range(0.50f, 0.60f);
        if (m_parent == null)
        {
            m_tCount = UnityEngine.Random.Range(0.40f, 0.50f);
        }
        else
        {
            UnityEngine.Vector3 toTarget = m_targetPosition - m_parent.transform.position;
            float distance = toTarget.magnitude;
            m_tCount = UnityEngine.Random.Range(0.5f * distance / m_speed, 0.6f * distance / m_speed);
        }
        m_t = 0f;
    }

    private void UpdateByState()
    {
        // Circling needs a live, active parent; when the parent is missing or inactive, the plane
        // tears itself down that frame instead of circling.
        if (m_state == 5)
        {
            if (m_parent == null || m_parent.activeSelf == false)
            {
                if (isDefend)
                {
                    FVDefendShootPlane.allPlanes.GetComponent<LodAllShootObj>().m_allShootObj.Remove(base.transform);
                }
                else
                {
                    FVShootPlane.allPlanes.GetComponent<LodAllShootObj>().m_allShootObj.Remove(base.transform);
                }
                RemoveShootObjBuff();
                m_mother.RemoveShootObjBuff(this);
                return;
            }
            UpdateFlyAround();
        }
        else
        {
            switch (m_state)
            {
                case 1:
                    UpdateFaceTargetMove();
                    break;
                case 2:
                    UpdateMoveToTarget();
                    break;
                case 3:
                    UpdateFaceParentMove();
                    break;
                case 4:
                    UpdateMoveToParent();
                    break;
            }
        }
    }

    /// <summary>
    /// Only states 1, 3 and 5 need initialization; states 2 and 4 keep the speed set by the turning
    /// state before them.
    /// </summary>
    public void SetState(int state)
    {
        switch (state)
        {
            case 1:
                InitFaceTargetMove();
                break;
            case 3:
                InitFaceParentMove();
                break;
            case 5:
                InitFlyAround();
                break;
        }
        m_state = state;
    }

    private void InitFlyAround()
    {
        m_radius = UnityEngine.Random.Range(0.4f, 0.8f);
        m_roatateSpeed = UnityEngine.Random.Range(35f, 50f);
        m_angle = 0f;
        // Integer Random.Range excludes its upper bound, so the direction is a coin flip and the
        // lap count is 1 or 2.
        m_isCW = (UnityEngine.Random.Range(0, 2) == 0);
        m_angleCount = 360 * UnityEngine.Random.Range(1, 3);
    }

    /// <summary>
    /// At 40 degrees per second, one 360-degree lap takes 9 seconds. The pivot is recomputed from
    /// the parent's current position and right vector every frame, so the circle follows a parent
    /// that moves or turns.
    /// </summary>
    private void UpdateFlyAround()
    {
        float step = m_roatateSpeed * UnityEngine.Time.deltaTime;
        UnityEngine.Transform parentTransform = m_parent.transform;
        // The final partial step is not taken; teardown runs in its place.
        if (m_angle + step > m_angleCount)
        {
            if (isDefend)
            {
                FVDefendShootPlane.allPlanes.GetComponent<LodAllShootObj>().m_allShootObj.Remove(base.transform);
            }
            else
            {
                FVShootPlane.allPlanes.GetComponent<LodAllShootObj>().m_allShootObj.Remove(base.transform);
            }
            RemoveShootObjBuff();
            m_mother.RemoveShootObjBuff(this);
        }
        else
        {
            m_angle += step;
            UnityEngine.Vector3 position = UnityEngine.Vector3.zero;
            if (m_isCW)
            {
                position = parentTransform.position + parentTransform.right * m_radius;
                base.transform.RotateAround(position, UnityEngine.Vector3.up, step);
                // Keeps the plane's right axis pointing at the pivot.
                base.transform.right = position - base.transform.position;
            }
            else
            {
                position = parentTransform.position - parentTransform.right * m_radius;
                base.transform.RotateAround(position, UnityEngine.Vector3.up, 0f - step);
                // In the mirrored case the right axis points away from the pivot.
                base.transform.right = base.transform.position - position;
            }
        }
    }

    /// <summary>
    /// Each frame turns by the fraction m_t / m_tCount of the angle still left to the target.
    /// Because the remaining angle is measured again every frame, the turn starts gently and closes
    /// fully: with m_tCount 3 and m_t 1.5, half of what remains is turned this frame.
    /// </summary>
    private void UpdateFaceTargetMove()
    {
        m_t += UnityEngine.Time.deltaTime;
        UnityEngine.Vector3 toTarget = m_targetPosition - myTransform.position;
        float angle = 0f;
        // At the target point the direction is zero, so the angle stays 0 and the heading is kept.
        if (toTarget != UnityEngine.Vector3.zero)
        {
            angle = GameUtils.CalcRotateAngleBetween(myTransform.forward, m_targetPosition - myTransform.position);
        }
        // Arming and selecting the shell must happen before PlaneShootTargetByAnim, which ignores
        // calls while m_enable is false; state 3 then turns the plane back.
        if (m_t >= m_tCount)
        {
            myTransform.Rotate(new UnityEngine.Vector3(0f, angle, 0f));
            myTransform.position += myTransform.forward * m_speed * UnityEngine.Time.deltaTime;
            m_enable = true;
            m_isPlaneShell = true;
            PlaneShootTargetByAnim(m_target);
            SetState(3);
        }
        else
        {
            myTransform.Rotate(new UnityEngine.Vector3(0f, m_t / m_tCount * angle, 0f));
            myTransform.position += myTransform.forward * m_speed * UnityEngine.Time.deltaTime;
        }
    }

    private void UpdateMoveToTarget()
    {
        myTransform.position += myTransform.forward * m_speed * UnityEngine.Time.deltaTime;
        UnityEngine.Vector3 toTarget = m_targetPosition - myTransform.position;
        float angle = 0f;
        if (toTarget != UnityEngine.Vector3.zero)
        {
            angle = GameUtils.CalcRotateAngleBetween(myTransform.forward, m_targetPosition - myTransform.position);
        }
        // A target more than 90 degrees off the nose has been passed, so the plane turns back.
        if (UnityEngine.Mathf.Abs(angle) > 90f)
        {
            SetState(3);
        }
    }

    /// <summary>
    /// Same gradual turn as state 1, aimed at the parent's current position, and it hands over to
    /// state 4 without firing.
    /// </summary>
    private void UpdateFaceParentMove()
    {
        m_t += UnityEngine.Time.deltaTime;
        UnityEngine.Vector3 toParent = m_parent.transform.position - myTransform.position;
        float angle = 0f;
        if (toParent != UnityEngine.Vector3.zero)
        {
            angle = GameUtils.CalcRotateAngleBetween(myTransform.forward, m_parent.transform.position - myTransform.position);
        }
        if (m_t >= m_tCount)
        {
            myTransform.Rotate(new UnityEngine.Vector3(0f, angle, 0f));
            myTransform.position += myTransform.forward * m_speed * UnityEngine.Time.deltaTime;
            SetState(4);
        }
        else
        {
            myTransform.Rotate(new UnityEngine.Vector3(0f, m_t / m_tCount * angle, 0f));
            myTransform.position += myTransform.forward * m_speed * UnityEngine.Time.deltaTime;
        }
    }

    private void UpdateMoveToParent()
    {
        myTransform.position += myTransform.forward * m_speed * UnityEngine.Time.deltaTime;
        UnityEngine.Vector3 toParent = m_parent.transform.position - myTransform.position;
        float angle = 0f;
        if (toParent != UnityEngine.Vector3.zero)
        {
            angle = GameUtils.CalcRotateAngleBetween(myTransform.forward, m_parent.transform.position - myTransform.position);
        }
        // A parent more than 90 degrees off the nose has been flown past, which ends the sortie.
        if (UnityEngine.Mathf.Abs(angle) > 90f)
        {
            if (isDefend)
            {
                m_parent.GetComponent<FVDefendShootPlane>().hasShootPlane = false;
                FVDefendShootPlane.allPlanes.GetComponent<LodAllShootObj>().m_allShootObj.Remove(base.transform);
            }
            else
            {
                m_parent.GetComponent<FVShootPlane>().hasShootPlane = false;
                FVShootPlane.allPlanes.GetComponent<LodAllShootObj>().m_allShootObj.Remove(base.transform);
            }
            RemoveShootObjBuff();
            m_mother.RemoveShootObjBuff(this);
        }
    }

    /// <summary>
    /// Sector i is chosen when the yaw lies in (down, top]; sector 0 uses OR because its range
    /// wraps through 0. For yaw 100 the match is sector 2, (67.5, 112.5], so frame GetUVIndex(7) =
    /// 7 is shown and the parent of m_plane gets a local yaw of -90.
    /// </summary>
    private void UpdateAnim()
    {
        float y = myTransform.eulerAngles.y;
        float rotY = 0f;
        for (int i = 0; i < 8; i++)
        {
            if (i == 0)
            {
                if (y > s_8dirRotDown[i] || y <= s_8dirRotTop[i])
                {
                    m_plane.SetAnimByIndex(GetUVIndex(i + 5), false, false);
                    rotY = s_8dirRotAngle[i];
                    break;
                }
            }
            else if (y > s_8dirRotDown[i] && y <= s_8dirRotTop[i])
            {
                m_plane.SetAnimByIndex(GetUVIndex(i + 5), false, false);
                rotY = s_8dirRotAngle[i];
                break;
            }
        }
        m_plane.transform.parent.localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0f, rotY, 0f));
    }

    /// <summary>
    /// Clears the turn timer and tower flag so a pooled plane does not carry them into its next
    /// use.
    /// </summary>
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        m_t = 0f;
        m_isTower = false;
    }

    public override void OnDespawn(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Unity's null comparison also matches a destroyed object, so the shared container is rebuilt
    /// if it was destroyed.
    /// </summary>
    private UnityEngine.Transform planeBulletParent
    {
        get
        {
            if (allBullets == null)
            {
                allBullets = new UnityEngine.GameObject("AllPlaneBullets").transform;
                allBullets.transform.parent = ContainerMgr.Instance.FightFX;
            }
            return allBullets;
        }
    }

    /// <summary>
    /// The target argument only sets m_shootTarget; the decision to fire reads the m_target field
    /// and m_targetPosition. Each shot is stored in m_allShootObj, gets the mother and the tower
    /// flag as m_hideHit, is parented to the shared container and is scaled like the plane.
    /// </summary>
    public void PlaneShootTargetByAnim(UnityEngine.GameObject target)
    {
        if (m_enable)
        {
            if (target != null)
            {
                m_shootTarget = target.transform;
            }
            if (m_targetPosition != UnityEngine.Vector3.zero)
            {
                base.transform.LookAt(m_targetPosition);
                base.transform.position = base.transform.position;
            }
            if (!(m_target == null) || !(m_targetPosition == UnityEngine.Vector3.zero))
            {
                UnityEngine.GameObject shot = null;
                if (m_isPlaneShell)
                {
                    shot = PoolManager.Spawn("FVPlaneShell", false);
                    AddToShootObjBuff_Temp(shot.GetComponent<FVGunboatShell>());
                    shot.GetComponent<FVGunboatShell>().m_mother = m_mother;
                    shot.GetComponent<FVGunboatShell>().m_hideHit = m_isTower;
                }
                else
                {
                    shot = PoolManager.Spawn("FVSubmarineTorpedo", false);
                    AddToShootObjBuff_Temp(shot.GetComponent<FVSubmarineTorpedo>());
                    shot.GetComponent<FVSubmarineTorpedo>().m_mother = m_mother;
                    shot.GetComponent<FVSubmarineTorpedo>().m_hideHit = m_isTower;
                }
                shot.transform.parent = planeBulletParent;
                shot.transform.localScale = base.transform.localScale;
                if (m_isPlaneShell)
                {
                    // Start and end points are both raised by m_targetHeight.
                    shot.GetComponent<FVGunboatShell>().Init(base.transform.position + new UnityEngine.Vector3(0f, m_targetHeight, 0f), m_shootTarget, m_targetPosition + new UnityEngine.Vector3(0f, m_targetHeight, 0f), 1f, null);
                    SoundManager.PlayRandom2DSound("sfx_bat_carrier_plane_fire", false, 4, base.transform.position);
                }
            }
        }
    }

    /// <summary>
    /// Returns the first null slot, or -1 when all 15 are taken.
    /// </summary>
    public int FindPosInObjBuff_Temp()
    {
        for (int i = 0; i < m_allShootObj.Length; i++)
        {
            if (m_allShootObj[i] == null)
            {
                return i;
            }
        }
        return -1;
    }

    public void AddToShootObjBuff_Temp(FVNormalShipShootObjBase shootObj)
    {
        int pos = FindPosInObjBuff_Temp();
        if (pos == -1)
        {
            // A shot that finds no slot is not stored, so RemoveShootObjBuff will not despawn it.
            UnityEngine.Debug.LogError("shoot base buff is full");
        }
        else
        {
            m_allShootObj[pos] = shootObj;
        }
    }

    public void UpdateShootObjBuff_Temp()
    {
        for (int i = 0; i < m_allShootObj.Length; i++)
        {
            if (m_allShootObj[i] != null)
            {
                m_allShootObj[i].SelfUpdate();
            }
        }
    }

    /// <summary>
    /// Returns every held shot to the pool and destroys m_target. Teardown callers pair this with
    /// leaving the shared plane list and calling m_mother.RemoveShootObjBuff(this).
    /// </summary>
    public void RemoveShootObjBuff()
    {
        for (int i = 0; i < m_allShootObj.Length; i++)
        {
            if (m_allShootObj[i] != null)
            {
                PoolManager.Despawn(m_allShootObj[i].gameObject);
                m_allShootObj[i] = null;
            }
        }
        if (m_target != null)
        {
            UnityEngine.Object.Destroy(m_target);
            m_target = null;
        }
    }

    public void ShootTorpedosSelfUpdate()
    {
        UpdateShootTorpedosWaitIdle();
        UpdateShootObjBuff_Temp();
    }

    private void UpdateShootTorpedos()
    {
        UpdateShootTorpedosWaitIdle();
    }

    /// <summary>
    /// On the frame the countdown crosses zero, the plane turns to its target: toward the target's
    /// position when there is no aim component, or toward m_targetPosition while m_aim starts
    /// tracking the target.
    /// </summary>
    private void UpdateShootTorpedosWaitIdle()
    {
        if (m_idleWaitTime > 0f)
        {
            m_idleWaitTime -= UnityEngine.Time.deltaTime;
            if (m_idleWaitTime <= 0f)
            {
                m_idleWaitTime = -1f;
                if (m_target != null)
                {
                    if (m_aim == null)
                    {
                        base.transform.LookAt(m_target.transform.position);
                    }
                    else
                    {
                        base.transform.LookAt(m_targetPosition);
                        m_aim.StartAimTarget(m_target.transform);
                    }
                }
            }
        }
    }
}
