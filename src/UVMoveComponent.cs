/*
 * Drives a map battle boat through a numeric state machine. GoTarget turns it toward a point
 * (state 2), then UpdateRotateState starts the straight move (state 3). On arrival the boat is
 * either destroyed or turns to match m_target's forward: state 4, or straight to state 1 for
 * gunboats and boats without an anim, before holding in attack state 1. Update runs the turn,
 * move, state and retreat steps in that order each frame. InitRetreat starts a separate timed path
 * (state 5) that writes the position directly and shares startPos and endPos with the move.
 */
using UnityEngine;

public class UVMoveComponent : MonoBehaviour {
	public Transform m_target;
	public Vector3 m_targetPos;
	public Vector3 m_targetDir;
	/// <summary>
	/// m_state values used here: 0 after StopAll, 1 hold and attack, 2 turning before a move, 3
	/// moving, 4 turning after arrival, 5 retreating.
	/// </summary>
	public int m_state;
    public bool localMove = false;
	public float rotateSpeed;
	private float angleBetween;
	private float m_angle;

	public float moveSpeedMax, moveSpeedMin;
	private float moveSpeed;
	public float moveAcc;

	private float disBetween;
	private float m_move;
	private bool isCW;
    private bool m_isRotate;
	private bool m_isMove;

    public BattleObjCreator shipCreator;

	#region retreat use
	float time ;
	// AIRCRAFT CARRIERS only xpositive and z positive
	float xSpeed;
	float xDis;
	float zDis;
	float m_t;
	Vector3 startPos;
	Vector3 endPos;
	#endregion

    Vector3 move_vector = Vector3.zero;
	//自动销毁
	private bool m_reachDestroy;

    //瞄准用到的点
    public Transform end_point;
    public bool hasShoot = false;
    //挂在物件上可以播怠速动画时（因为到达有行程；可播怠速时，就真正到终点了）
    public bool m_isNeedPause;

	//材质切换
	P_MapMonsterChangeMat m_mat;

	public bool playAtt = true;
    public bool enableRotate = true;

	//uv帧动画
	MapBattleBoatUVAnim m_anim;

	void Awake(){
        // These overwrite any inspector values: 65 degrees per second, a 0.35 speed cap, a 0.15
        // floor and 0.04 added per frame.
        rotateSpeed = 65f;
        moveSpeedMax = 0.70f / 2.0f;
        moveSpeedMin = 0.30f / 2.0f;
        moveAcc = 0.04f;
        m_reachDestroy = false;
        hasShoot = false;

		m_mat = GetComponent<P_MapMonsterChangeMat>();
		m_anim = GetComponentInChildren<MapBattleBoatUVAnim>();

		transDelegate = TransformCtrl.Register(cachedTrans);  //必须最后一个运行的Awake ，不然会报错

		myTransform = transform;
		rotate = new Vector3(0, 1, 0);
	}
    Transform _cachedTrans;
    public Transform cachedTrans
    {
        get
        {
            if (_cachedTrans == null)
            {
                _cachedTrans = this.transform;
            }
            return _cachedTrans;
        }
    }

    public bool IsMoving
    {
        get
        {
            return m_isMove || m_isRotate;
        }
    }

	TransformDelegate transDelegate;
	Transform myTransform;
	Vector3 rotate;

	void OnDestroy(){
		transDelegate.DecreaseRef();
	}

	/// <summary>
	/// The move itself starts only when UpdateRotateState sees state 2 with the turn finished;
	/// reachDestroy takes effect on arrival only while playAtt is true.
	/// </summary>
	public void GoTarget(Transform target,Vector3 targetpos, bool reachDestroy = false){
		
			m_target = target;
			m_targetPos = targetpos;
			m_reachDestroy = reachDestroy;
			m_state = 2;

			if (m_anim != null){
				m_anim.PlayMove();
			}

			StartRotateToTarget(m_targetPos);
			return;
	}

    public void SetPos(Vector3 pos)
    {
        if (localMove)
        {
            cachedTrans.localPosition = pos;
        }
        else
        {
            cachedTrans.position = pos;
        }
    }

    /// <summary>
    /// State 1 makes UpdateRotateState run its attack branch, while StopAll's state 0 only
    /// refreshes the material.
    /// </summary>
    public void StopMove(){
        m_isRotate = false;
        m_isMove = false;
        SetMoveState(1);
    }
    public void StopAll(){
        m_isRotate = false;
        m_isMove = false;
        SetMoveState(0);
    }

	void Update () {
		if (DebugUI.boatRotate) {
			myTransform.Rotate (rotate);
		} else {
			UpdateRotate ();
			UpdateMove ();
			UpdateRotateState ();
			
			UpdateRetreat ();
		}
	}

    // 以自身坐标系为坐标，目标方向为顺时针还是逆时针,Z轴正方向为0度的方向
	void StartRotateToTarget(Vector3 targetpos){
        m_angle = 0;

        if (localMove)  // 处于飞机上，以父物体旋转
        {
            // The forward vector is brought into the parent's space so it can be compared with the
            // local-space target offset.
            Vector3 now_forward = cachedTrans.parent.worldToLocalMatrix.MultiplyVector(cachedTrans.forward);
            angleBetween = GameUtils.CalcRotateAngleBetween(now_forward, targetpos - cachedTrans.localPosition);
        }
        else
        {
            angleBetween = GameUtils.CalcRotateAngleBetween(cachedTrans.forward, targetpos - cachedTrans.position);
        }

        m_targetDir = (targetpos - cachedTrans.position).normalized;
        isCW = (angleBetween > 0) ? true : false;
		m_isRotate = true;

        // With rotation disabled the boat snaps through the whole angle and enters state 3 at
        // once, so state 2 is never seen.
        if (!enableRotate)
        {
            m_isRotate = false;
            if (localMove)
            {
                cachedTrans.Rotate(new Vector3(0f, angleBetween, 0f), Space.Self);
            }
            else
            {
                cachedTrans.Rotate(new Vector3(0f, angleBetween, 0f), Space.World);
            }

            SetMoveState(3);
            StartMoveToTarget(m_targetPos);
        }
    }

	//test
	void UpdateTestRotate(){
		cachedTrans.Rotate(new Vector3(0,1,0));
		GetComponent<P_MapMonsterChangeMat>().SetMatAndLocalRotByAngle(cachedTrans.rotation.eulerAngles.y,false);
	}

	/// <summary>
	/// Turns to match dir's forward rather than to face its position; dir must be non-null.
	/// </summary>
	void StartRotateToDir(Transform dir){
		m_angle = 0;
        angleBetween = GameUtils.CalcRotateAngleBetween(cachedTrans.forward, dir.forward);
        
        isCW = (angleBetween > 0) ? true : false;
		m_isRotate = true;
	}

	void StartMoveToTarget(Vector3 targetpos){
		m_move = 0;
		moveSpeed = 0;
		
		if (localMove)
		{
			disBetween = (targetpos - cachedTrans.localPosition).magnitude;
			move_vector = (targetpos - cachedTrans.localPosition).normalized;
			startPos = cachedTrans.localPosition;
			endPos = targetpos;
		}
		else
		{
			disBetween = (targetpos - cachedTrans.position).magnitude;
			move_vector = (targetpos - cachedTrans.position).normalized;
			startPos = cachedTrans.position;
			endPos = targetpos;
		}

		m_isMove = true;
	}

	void UpdateRotate(){
		if (!m_isRotate)
			return;

		// Example: rotateSpeed 65 and a 0.5 s frame give a 32.5 degree step; with angleBetween 30
		// the check below cuts it to 30 minus the angle already turned, so the turn ends exactly
		// on target.
		float frameRotate = rotateSpeed * Time.deltaTime;

		if (!isCW)
		{
			frameRotate = -frameRotate;
		}

		m_angle += frameRotate;
		
		if (Mathf.Abs(m_angle) > Mathf.Abs(angleBetween))
		{	
			m_angle -= frameRotate;
			frameRotate = angleBetween - m_angle;
			m_angle = angleBetween;
			
			m_isRotate = false;
		}

        if (localMove)
        {
            cachedTrans.Rotate(new Vector3(0f, frameRotate, 0f), Space.Self);
        }
        else
        {
            cachedTrans.Rotate(new Vector3(0f, frameRotate, 0f), Space.World);
        }
	}

	void UpdateMove(){
		if (!m_isMove)
			return;

		// Speed changes per frame, not per second: from rest it hits the 0.35 cap after 9 frames,
		// and past 80% of the distance it falls by 0.04 per frame to the 0.15 floor.
		if(m_move < 0.8f*disBetween){

			moveSpeed = moveSpeed + moveAcc;
			if (moveSpeed > moveSpeedMax){
			    moveSpeed = moveSpeedMax;
			}
		}else{
			moveSpeed = moveSpeed - moveAcc;
			if(moveSpeed < moveSpeedMin){
				moveSpeed = moveSpeedMin;
			}
		}

		float frameMove = moveSpeed * Time.deltaTime;

		m_move += frameMove;
  
		// The last step is trimmed to the remaining distance; a zero-length move ends on its first
		// update.
		if (m_move > disBetween){
			m_move -= frameMove;
            
			frameMove = disBetween - m_move;
			m_move = disBetween;
			
			m_isMove = false;
		}

        if (localMove)
        {
            cachedTrans.localPosition = GameUtils.Lerp(startPos, endPos, m_move / disBetween);
        }
        else
        {
            cachedTrans.Translate(m_targetDir * frameMove, Space.World);
        }
	}

	/// <summary>
	/// Re-applies material and local rotation from the Y euler angle only when the registered
	/// transform changed since the last call or the material component has not initialised yet.
	/// </summary>
	public void UpdateShipMat()
	{
		if (m_mat != null){
			if (transDelegate.hasChanged  ||
				!m_mat.m_isInit)   // first time must invoke.
            {
				m_mat.SetMatAndLocalRotByAngle(cachedTrans.rotation.eulerAngles.y,true);
				transDelegate.hasChanged = false;
            }
			
		}
	}

	void SetMoveState(int state){
		m_state = state;
	}

	void UpdateRotateState(){
		if (m_state == 1) { // keep attacking
            UpdateShipMat();

			//目前需要播发射动画，才调用该方法；不再自动播了
			if (playAtt && !hasShoot) {
                // hasShoot keeps the attack or pause animation from being restarted every frame
                // while in state 1.
                hasShoot = true;

				if (m_anim != null){
					if (m_isNeedPause){
						m_anim.PlayStop(true);
					}else{
						m_anim.PlayAttack();
					}
				}
            }
		}else{
			if (m_state == 2 ) { // rotate to target to move
				if(!m_isRotate){
					if (m_anim != null){
						if(m_anim.m_isPlayEnd){
							m_anim.PlayMove();
						}
					}

	                SetMoveState(3);
					StartMoveToTarget(m_targetPos);
				}
			}else if (m_state == 3 ) { //rotate to allower
				if(!m_isMove && playAtt ){
					if(m_reachDestroy){
						Destroy(gameObject);
						return;
					}
					if (m_anim != null && m_anim.m_boatType != UVAnimBoatType.gunboat){ //炮艇不rotate回去
						SetMoveState(4);
					}else{
	                    SetMoveState(1);
					}

					if (m_anim != null){
						if(m_anim.m_isPlayEnd){
							//2013.10.21 force stop this loop anim
							m_anim.PlayStop(false);
						}
					}

					// Even the gunboat path to state 1 starts this turn, so IsMoving stays true
					// until it ends.
					StartRotateToDir(m_target);
					
				}
			}else if (m_state == 4 ) {
				if(!m_isRotate){
	                SetMoveState(1);
				}
			}

			UpdateShipMat();
		}
	}

	#region 撤退

    //初始化撤退信息
	public void InitRetreat(float time_now,float time_count,Vector3 retreatPos){
		circleratio = 0.5f;

		time = time_count;
		m_t = time_now;

		startPos = cachedTrans.position;
		endPos = retreatPos;

		xDis = endPos.x - startPos.x;
		zDis = endPos.z - startPos.z;

		xSpeed = xDis/time;

		start_retreat = true;

		CalcZSpeedAndAcc();

        SetMoveState(5);
	}

	/// <summary>
	/// Over the first circleratio share of the time z follows v0·t + a·t²/2 with a = -2·v0/p1_time,
	/// which brings z back to zero with velocity -v0; the rest moves z linearly to zDis. Example:
	/// time 4, ratio 0.5, xDis 8, zDis 4 give xSpeed 2, v0 -2, a 2; at t = 2 z is 0 with speed 2,
	/// equal to the straight part's 4/2, so the two parts join smoothly.
	/// </summary>
	void CalcZSpeedAndAcc(){

		//two part,line - circle-line.
		//目前是 1/2时间为圆，1/2直线
		
		//p1
		p1_startSpeed = -(xSpeed * zDis)/(xDis*(1-circleratio));

		//p2
		p1_acc = -2*(p1_startSpeed)/(time*circleratio);
	}

	float circleratio;

	bool start_retreat = false;
	float p1_startSpeed;
	float p1_acc;

	void UpdateRetreat(){
		if (!start_retreat)
			return;

		// The flag clears once m_t passes time, but this frame still positions the boat, a little
		// past the end by the last step.
		if (m_t > time)
        {
			start_retreat = false;
        }
			
		float p1_time = time*circleratio;
		float p2_time = time - p1_time;

		Vector3 now_p1_distance = new Vector3(xSpeed * m_t,0,0);
		
		Vector3 now_p2_distance = Vector3.zero;
		if (m_t > p1_time){

			//uni direction
			float t = m_t - p1_time;

            now_p2_distance = new Vector3(0, 0, zDis * t / p2_time);

		}else{	
			float now_p1_z_distance = p1_startSpeed * m_t + p1_acc * m_t * m_t/2;
			float now_p1_z_speed = p1_startSpeed + m_t * p1_acc;
            now_p2_distance = new Vector3(0, 0, now_p1_z_distance);
            UpdateBoatFace(xSpeed, now_p1_z_speed);
		}

        cachedTrans.position = startPos + now_p1_distance + now_p2_distance;

		m_t += Time.deltaTime;
	}

    void UpdateBoatFace(float xspeed, float zspeed)
    {
        // A z speed of 0 gives a heading of 270 and equal x and z speeds give 225.
        float angle = Mathf.Atan(zspeed / xspeed) * Mathf.Rad2Deg;
        angle = 270 - angle;

        Vector3 angleVector = new Vector3(0, angle, 0);
        Quaternion q = Quaternion.Euler(angleVector);

        cachedTrans.rotation = q;
    }

	#endregion
}
