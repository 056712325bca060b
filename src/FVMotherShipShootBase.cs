/*
 * Runs a mother ship's shooting. A caller clears and then fills four parallel target lists
 * (position, damage, target troop group, group index), and subclasses override the empty virtual
 * attack hooks to turn entries into shots. SetAttackShootMissileObj and SetAttackLaserObj spawn a
 * pooled object named by m_shootObjName, place it under a static parent shared by every instance,
 * resolve interception through GetRealTargetAndBeIntercepted, and store it in the fixed-size
 * m_allShootObj buffer. Stored objects update themselves, or are driven by UpdateShootObjBuff in
 * passive update mode, and leave through RemoveShootObjBuff, which despawns them and frees their
 * slot. Muzzle particles are made once per shoot point and skipped entirely while hiding is
 * requested.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FVMotherShipShootBase : MonoBehaviour {
    public FVMotherShipHandle m_handle;
    public Transform[] m_shootPoint;
    public bool m_needHideShootParticle;
    public GameObject m_shootParticlePrefab;
    public GameObject[] m_shootParticle;

    

    /// <summary>
    /// Entry i of m_targets, m_tTroop, m_groupIndex and m_delHp describes the same shot, so the
    /// four lists must be added to and cleared together; the index-based spawn methods read all
    /// four at one index.
    /// </summary>
    public List<Vector3> m_targets = new List<Vector3>();
    public List<FVTroopGroupHandle> m_tTroop = new List<FVTroopGroupHandle>();
    public List<int> m_groupIndex = new List<int>();
    private List<long> delHp = new List<long>();
    /// <summary>
    /// The setter replaces the whole list; FVMotherShipSkillsControl.SetSkillData uses it so a
    /// child skill holds the controller's list object.
    /// </summary>
    public List<long> m_delHp {
        get { return delHp; }
        set { delHp = value; }
    }


    public float m_t;
    public float m_interval;
    public int m_atkNum;
    public int m_attackTimes;
    public bool m_enable;
    public bool m_isPause;
    public bool m_isPassiveUpdate;

    public FVMotherShipShootObjBase[] m_allShootObj;
    public string m_shootObjName;

    /// <summary>
    /// Static, so one container transform is shared by this class and all subclasses. It is created
    /// on first access under ContainerMgr.Instance.FightFX and recreated if Unity reports it
    /// destroyed.
    /// </summary>
    private static Transform allShootObj;
    public Transform FVMotherShipShootObj {
        get {
            if (allShootObj == null) {
                allShootObj = new GameObject("AllMSShootObj").transform;
                allShootObj.transform.parent = ContainerMgr.Instance.FightFX;
            }
            return allShootObj;
        }
    }
   
    public string m_shootSoundName;
   
    public static float debugRoundTime = 5f;
    public int m_showTimes;

    public GameObject debugShootObjPrefab;
    public List<Vector3> debugTargets;
    /// <summary>
    /// Both properties read through m_handle, so it must be assigned before they are used;
    /// isPassiveUpdate reads the handle's flag, not this object's m_isPassiveUpdate field.
    /// </summary>
    public Transform cacheTrans {
        get { return m_handle.cacheTrans; }
    }
    public bool isPassiveUpdate {
        get { return m_handle.m_isPassiveUpdate; }
    }
    /// <summary>
    /// Passed to FVTroopGroupHandle.GetPoint when resolving interception; subclasses override it to
    /// set their own type.
    /// </summary>
    public virtual MissileType missileType {
        get { return MissileType.None; }
    }
    public virtual void PlayAttack() {
       
    }
    public virtual void StartAttack() {
        
    }
    public virtual void RealStartAttack() {

    }

    
    public virtual void StartAttackSimulation() {
        
    }
    bool m_isSimulation;
    public bool isSimulation {
        get { return m_isSimulation; }
        set { m_isSimulation = value; }
    }
    /// <summary>
    /// Only clears the flag; the base StartAttackSimulation does not set it.
    /// </summary>
    public void EndAttackSimulation() {
        isSimulation = false;
    }

    public virtual void OnSpawn(object sender, EventArgs e) {
    }
    public virtual void OnDespawn(object sender, System.EventArgs e) {
    }
    public virtual void SelfUpdate() {
        
    }
    

    /// <summary>
    /// Adds a horizontal jitter with x and z each drawn from [-randRange, randRange] and y
    /// untouched; with 0.1 the point moves at most 0.1 along each axis.
    /// </summary>
    public Vector3 GetPosRandomBias(Vector3 targetPos, float randRange) {
        float x = UnityEngine.Random.Range(-randRange, randRange);
        float z = UnityEngine.Random.Range(-randRange, randRange);
        return targetPos + new Vector3(x, 0, z);
    }
    /// <summary>
    /// The offset is the start point minus the ship position, each passed through
    /// GameUtils.GetVector3NoHeight, times scale, so shots keep their shoot point's spread around
    /// the target.
    /// </summary>
    public Vector3 GetTargetByStartOff(Vector3 startPos, Vector3 targetPos, float scale = 1) {
        Vector3 off = GameUtils.GetVector3NoHeight(startPos) - GameUtils.GetVector3NoHeight(cacheTrans.position);
        return targetPos + off * scale;
    }

    public bool needHideShootParticle {
        // && binds tighter than ||, so particles are hidden when the handle exists and its
        // m_isNeedHide is set, or when the local flag is set even without a handle.
        get { return m_handle != null && m_handle.m_isNeedHide || m_needHideShootParticle; }
    }
    /// <summary>
    /// Must run before the play, stop and pause methods, which index m_shootParticle. Each particle
    /// is placed at its shoot point and then parented, so it keeps that world position, with zero
    /// world rotation and inactive.
    /// </summary>
    public void InitAllShootParticle() {
        if (needHideShootParticle) return;

        if (m_shootParticlePrefab == null) {
            Debug.LogError("No Shoot Particle:" + gameObject.name);
            return;
        }
        m_shootParticle = new GameObject[m_shootPoint.Length];
        for (int i = 0; i < m_shootPoint.Length; i++) {
            m_shootParticle[i] = Instantiate(m_shootParticlePrefab) as GameObject;
            m_shootParticle[i].transform.position = m_shootPoint[i].position;
            m_shootParticle[i].transform.parent = transform;
            m_shootParticle[i].transform.eulerAngles = Vector3.zero;
            m_shootParticle[i].SetActive(false);
        }
    }
    /// <summary>
    /// Allocates five slots per requested size; for example, size 4 gives 20 slots. Objects held in
    /// an earlier array are no longer tracked.
    /// </summary>
    protected void InitShootObjBuffSize(int size) {
        m_allShootObj = new FVMotherShipShootObjBase[size * 5];
    }
    public void PlayAllShootParticle() {
        if (needHideShootParticle) return;
        for (int i = 0; i < m_shootParticle.Length; i++) {
            PlayShootParticle(i);
        }
    }
    public void PlayShootParticle(int index) {
        if (needHideShootParticle) return;
        if (index >= m_shootParticle.Length) {
            Debug.LogError("Play Shoot Particle Mistake: " + name);
            return;
        }
        if (m_shootParticle[index] == null) {
            Debug.LogError("Shoot Particle is Null: " + index +" name: "+ name);
            return;
        }
        // Deactivating first restarts a particle that is still playing when it is switched on
        // again.
        GameUtils.TrySetAcitve(m_shootParticle[index], false);
        m_shootParticle[index].SetActive(true);
    }
    public void StopAllShootParticle() {
        if (needHideShootParticle) return;
        for (int i = 0; i < m_shootParticle.Length; i++) {
            m_shootParticle[i].SetActive(false);
        }
    }

    /// <summary>
    /// Pauses the particles of every buffered shot first, then the muzzle particles.
    /// </summary>
    public virtual void SetAllParticlePause(bool b) {
        if (needHideShootParticle) return;
        for (int i = 0; i < m_allShootObj.Length; i++) {
            if (m_allShootObj[i] != null) {
                m_allShootObj[i].SetAllParticlePause(b);
            }
        }

        for (int i = 0; i < m_shootParticle.Length; i++) {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }
    }

    #region AC
    public virtual void ClearTargets() {
        m_targets.Clear();
        m_tTroop.Clear();
        m_groupIndex.Clear();
        m_delHp.Clear();
    }

    /// <summary>
    /// Takes the first free slot. When all slots are used, the error is logged and the object is
    /// not added to the buffer.
    /// </summary>
    public void AddToShootObjBuff(FVMotherShipShootObjBase shootObj) {
        int pos = FindPosInObjBuff();
        if (pos == -1) {
            Debug.LogError("shoot base buff is full");
            return;
        }
        m_allShootObj[pos] = shootObj;
    }

    /// <summary>
    /// Used in passive update mode, where the shots' own Update returns early.
    /// </summary>
    public void UpdateShootObjBuff() {
        for (int i = 0; i < m_allShootObj.Length; i++) {
            if (m_allShootObj[i] != null) m_allShootObj[i].SelfUpdate();
        }
    }
    /// <summary>
    /// Checks every slot. A match is returned to the pool and its slot set to null so
    /// FindPosInObjBuff can reuse it.
    /// </summary>
    public virtual void RemoveShootObjBuff(FVMotherShipShootObjBase shootObj) {
        for (int i = 0; i < m_allShootObj.Length; i++) {
            if (m_allShootObj[i] == shootObj) {
                PoolManager.Despawn(shootObj.gameObject);
                m_allShootObj[i] = null;
            }
        }
    }

    public void RemoveAllShootObjBuff() {
        for (int i = 0; i < m_allShootObj.Length; i++) {
            if (m_allShootObj[i] != null && m_allShootObj[i].gameObject != null) {
                PoolManager.Despawn(m_allShootObj[i].gameObject);
                m_allShootObj[i] = null;
            }
        }
    }
    public int FindPosInObjBuff() {
        for (int i = 0; i < m_allShootObj.Length; i++) {
            if (m_allShootObj[i] == null) {
                return i;
            }
        }
        return -1;
    }
  

    /// <summary>
    /// Appends one entry to each parallel list; a groupIndex of -1 is stored unchanged.
    /// </summary>
    public void AddShootTarget(Vector3 target, long delHp, FVTroopGroupHandle targetTroop, int groupIndex = -1) {
        m_targets.Add(target);
        m_delHp.Add(delHp);
        m_tTroop.Add(targetTroop);
        m_groupIndex.Add(groupIndex);
    }


    /// <summary>
    /// Turns toward the first target only, at the ship's own height, so it turns without tilting.
    /// Does nothing with no targets.
    /// </summary>
    public void SetFaceToTarget() {
        if (m_targets.Count <= 0) {
            return;
        }
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
    }
    #endregion

    #region 世界BOSS
    /// <summary>
    /// Every world boss helper forwards to the handle's world boss handle and does nothing, or
    /// returns null, when there is none.
    /// </summary>
    public FVWorldBossDefendHandle worldBossHandle {
        get {
            if (m_handle != null && m_handle.m_worldBossHandle!=null) {
                return m_handle.m_worldBossHandle;
            }
            return null;
        }
    }
    /// <summary>
    /// Turns both the boss base and this transform toward the full 3D point.
    /// </summary>
    public void WorldBossBaseLookAt(Vector3 pos) {
        if (worldBossHandle != null) {
            worldBossHandle.WorldBossBaseLookAt(pos);
            transform.LookAt(pos);
        }
    }
    public GameObject GetShootPointParent(int index) {
        if (worldBossHandle != null) {
            return worldBossHandle.GetShootPointParent(index);
        }
        return null;
    }
    public void SetAnimPlayShoot() {
        if (worldBossHandle != null) {
            worldBossHandle.SetAnimPlayShoot(this);
        }
    }
    public void UpdateAnimState(int state) {
        if (worldBossHandle != null) {
            worldBossHandle.UpdateAnimState(state);
        }
    }
    #endregion

    public bool checkIsSimulation() {
        return m_isSimulation;
    }

    /// <summary>
    /// An index past the last shoot point falls back to point 0; with 3 points, index 5 reads point
    /// 0.
    /// </summary>
    public Vector3 GetShootPointPos(int index) {
        if (index > m_shootPoint.Length-1) {
            index = 0;
        }
        return m_shootPoint[index].position;
    }

    /// <summary>
    /// index must be valid in all four target lists. The shot is scaled from the ship's x scale,
    /// aimed at the resolved target with 0.1 jitter, and has its bullet control particle reset
    /// before it is buffered.
    /// </summary>
    public void SetAttackShootMissileObj(int index, Vector3 shootPointPos, string track, int m_showNum = 1,bool showHp = true)
    {
        GameObject go = PoolManager.Spawn(m_shootObjName, false);
        go.transform.parent = FVMotherShipShootObj;
        go.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        Vector3 targetPos = m_targets[index];
		// True means the target group returned an intercept point, which replaces targetPos. The
		// shot then plays its special explosion and SetShowSkillHpAnim skips the damage display.
		bool realy = GetRealTargetAndBeIntercepted(index, shootPointPos, ref targetPos);
        FVMotherShipShootObjBase shootObj = go.GetComponent<FVMotherShipShootObjBase>();
        shootObj.m_mother = this;
        shootObj.m_track = TrackMgr.GetTrack(track);
		shootObj.m_beIntercepted = realy;
        shootObj.SetTargetPos(shootPointPos, GetPosRandomBias(targetPos, 0.1f));
        shootObj.ResetBulletControl();

        // With showHp false no damage data is handed over; OnSpawn left the shot's m_tTroop null,
        // so it shows no damage on arrival.
        if (showHp) {
			shootObj.SetShowSkillHpData(m_delHp[index], m_groupIndex[index], m_tTroop[index], m_showNum);
		}

        AddToShootObjBuff(shootObj);
    }

    /// <summary>
    /// Debug variant: instantiates the prefab instead of using the pool, aims at the given point
    /// without interception, and carries no damage data.
    /// </summary>
    public void SetAttackShootMissileObjDebug(Vector3 target, Vector3 shootPointPos, string track)
    {
        GameObject go = Instantiate(debugShootObjPrefab) as GameObject;
        go.transform.parent = FVMotherShipShootObj;
        go.transform.localPosition = Vector3.zero;
        FVMotherShipShootObjBase shootObj = go.GetComponent<FVMotherShipShootObjBase>();
        shootObj.m_mother = this;
        shootObj.m_track = TrackMgr.GetTrack(track);
        shootObj.SetTargetPos(shootPointPos, GetPosRandomBias(target, 0.1f));
        shootObj.ResetBulletControl();

        AddToShootObjBuff(shootObj);
    }
    public void SetAttackLaserObj(int index, Vector3 shootPointPos, int m_showNum = 1) {
        SetAttackLaserObj(index, shootPointPos, Vector3.zero, m_showNum);
    }
    /// <summary>
    /// Unlike the missile path, the laser's damage is shown here at once, with count 1 and zero
    /// delay, and only when it is not intercepted. The object is positioned at the shoot point
    /// before Init.
    /// </summary>
    public void SetAttackLaserObj(int index, Vector3 shootPointPos, Vector3 targetPointOff, int m_showNum = 1)
    {
        GameObject go = PoolManager.Spawn(m_shootObjName, false);
        go.transform.parent = FVMotherShipShootObj;
        go.transform.position = shootPointPos;
        Vector3 targetPos = m_targets[index] + targetPointOff;
		bool realy =  GetRealTargetAndBeIntercepted(index, shootPointPos, ref targetPos);

        FVMotherShipLaserControl laserControl = go.GetComponent<FVMotherShipLaserControl>();
		laserControl.m_beIntercepted = realy;
        laserControl.Init(targetPos, shootPointPos, this);

        if (!realy) {
            m_tTroop[index].ShowSkillHpInfo(m_groupIndex[index], m_delHp[index], 1, 0);
        }
        // Passing the laser control here means FVMotherShipLaserControl derives from
        // FVMotherShipShootObjBase.
        AddToShootObjBuff(laserControl);
    }

	/// <summary>
	/// Without a target group, target is left unchanged and false is returned. Otherwise GetPoint
	/// decides interception; on false its out point is discarded and the original target kept. The
	/// chosen point is written back through the ref argument.
	/// </summary>
	public bool GetRealTargetAndBeIntercepted(int index, Vector3 start, ref Vector3 target)
	{
		Vector3 realTarget = target;
		FVTroopGroupHandle tTroop = m_tTroop[index];
		bool realy = false;
		if (tTroop != null) {
			realy = tTroop.GetPoint(start, target, out realTarget, missileType);
			if (!realy) {
				realTarget = target;
			}
		}
		target = realTarget;

		return realy;
	}
}
