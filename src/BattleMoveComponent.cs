/*
 * Drives one battle ship's movement on the xz plane, with one per-frame step for each mode:
 * turning, straight moves, a timed retreat arc, reinforcement and P1-to-P2 runs between
 * shipCreator slots, and a looping oval. The retreat, reinforcement and P2 Init methods each set a
 * flag, startPos, the span time and the shared clock m_t, so starting one of them overwrites the
 * progress of another. Update runs all seven mode steps each frame, and each returns at once
 * unless its flag is set. Reinforcement and P2 runs hand over to a turn toward end_point's facing
 * when their time is up, and a finished turn stops the wake particle.
 */
using UnityEngine;

public class BattleMoveComponent : MonoBehaviour {

	public Transform m_target;
	/// <summary>
	/// Current MOVE_STATE value, written through SetMoveState; InitRetreat writes the raw value 5.
	/// </summary>
	public int m_state;

	private float rotateSpeed;
	/// <summary>
	/// angleBetween is the signed turn wanted, from GameUtils.CalcRotateAngleBetween; m_angle is
	/// the signed turn done so far.
	/// </summary>
	private float angleBetween;
	private float m_angle;

	private float moveSpeed;
	/// <summary>
	/// disBetween is the straight distance to cover and m_move the distance covered;
	/// StartMoveToTarget resets both.
	/// </summary>
	private float disBetween;
	private float m_move;

	public GameObject move_p_prefab;
	private GameObject moveParticle;
	
	/// <summary>
	/// Seconds until the wake is hidden; -1 means no countdown.
	/// </summary>
	private float stopMoveParticleTime;

	private bool isCW;
	
	private bool m_isRotate;
	private bool m_isMove;
	
	public BattleObjCreator shipCreator;

	private bool start_retreat = false;
	/// <summary>
	/// time is the span of the current timed run and m_t its clock; circleratio is the share of a
	/// retreat spent on the curved first phase, and p1_startSpeed and p1_acc are that phase's z
	/// speed and acceleration.
	/// </summary>
	private float time;
	private float xSpeed;
	private float xDis;
	private float zDis;
	private float m_t;
	private Vector3 startPos;
	private Vector3 endPos;
	private float circleratio;
	private float p1_startSpeed;
	private float p1_acc;
	
	private bool start_reinforce = false;
	private bool start_movetop2 = false;

	/// <summary>
	/// Unit direction and speed (distance over time_count) for straight reinforcement and P2 runs.
	/// </summary>
	private Vector3 move_vector;
	private float move_speed;
	public Transform end_point;
	
	CombatComponent m_combat;

	//////////////////////////////////////////////////////////////////////////
	////each battlemove has its own oval
	private Transform mytransform;
	
	/// <summary>
	/// Seconds left before the oval starts; a negative value means nothing is pending.
	/// </summary>
	private float m_ovalDelayStartTime;
	
	bool m_isOvalMove;
   	private bool m_isOvalCW;
	/// <summary>
	/// m_ovalMoveT counts from 0 to m_ovalMoveTime seconds for one lap and then wraps to 0.
	/// </summary>
	private float m_ovalMoveT;
	private float m_ovalMoveTime;
	
	private Vector3 m_ovalCenterPos;
	private Transform m_posTransform;
	private float m_ovalLongAxis;
	private float m_ovalShortAxis;
	//////////////////////////////////////////////////////////////////////////

	public BattleMoveComponent()
	{

	}

	//////////////////////////////////////////////////////////////////////////
	//// oval moves function
	public void UpdateOvalPos()
	{
		if(!m_isOvalMove)
			return;

		// Parametric ellipse with the short axis along posTrans.right and the long axis along
		// posTrans.forward. The angle starts at -90 degrees, so T 0 is center minus longAxis along
		// forward, and it sweeps 360 degrees per lap, reversed when m_isOvalCW. Example with a 40
		// second lap and m_isOvalCW false: at T 10 the angle is 0, giving center plus shortAxis
		// along right.
		int cw = (m_isOvalCW == false) ? 1 : -1;
		float angle = -90 + m_ovalMoveT/m_ovalMoveTime * 360 * cw;
		float x = m_ovalShortAxis * Mathf.Cos(Mathf.Deg2Rad * angle);
		float y = m_ovalLongAxis * Mathf.Sin(Mathf.Deg2Rad * angle);
		
		Vector3 deltaX = x * m_posTransform.right;
		Vector3 deltaY = y * m_posTransform.forward;

		// LookAt runs before the move, so the ship faces from its old spot to the new one, along
		// its path.
		mytransform.LookAt(m_ovalCenterPos + deltaX + deltaY);
		mytransform.position = m_ovalCenterPos + deltaX + deltaY;
		
		m_ovalMoveT += Time.deltaTime;
		if(m_ovalMoveT > m_ovalMoveTime)
			m_ovalMoveT = 0;
	}
	
	public void SetOvalParam()
	{
		// Lap length in seconds. Awake calls this, so each ship starts with a 40 second lap.
		m_ovalMoveTime = 40;
	}
	
	public void StartOvalMove()
	{
		m_isOvalMove = true;
		// Restarts the lap at its -90 degree point. SetOvalCenterAndDir must have been called
		// first, because UpdateOvalPos reads the center, axes and transform it sets.
		m_ovalMoveT = 0;
	}

	//椭圆中心点和圆心的意思,横轴和竖轴的长度一起给了
	public void SetOvalCenterAndDir(Vector3 center, Transform posTrans, float longAxis, float shortAxis, bool isOvalCW)
	{
		m_ovalCenterPos = center;
		m_posTransform = posTrans;
		m_ovalLongAxis = longAxis;
		m_ovalShortAxis = shortAxis;
		m_isOvalCW = isOvalCW;
	}

	public void StartDelayOvalMove(float t)
	{
		// A delay of zero or more starts the oval once it has counted below zero; a negative value
		// leaves nothing pending.
		m_ovalDelayStartTime = t;
	}
	
	public void UpdateDelayStartOvalMove()
	{
		if(m_ovalDelayStartTime < 0)
			return;
		
		m_ovalDelayStartTime -= Time.deltaTime;
		if(m_ovalDelayStartTime < 0)
		{
			// Reset to -1 so the countdown does not fire again. UpdateOvalPos already ran in this
			// Update, so the first oval step happens on the next frame.
			m_ovalDelayStartTime = -1;
			StartOvalMove();
		}
	}
	////////////////////////add end/////////////////////////////////////


	#region retreat functions

	public void InitRetreat(float time_now, float time_count, bool isAttacker)
	{
		// Half the span is the curved phase. The path runs from the current position to the side's
		// first retreat point, and m_t starts at time_now, so the path is entered time_now seconds
		// in.
		circleratio = 0.5f;
		time = time_count;
		m_t = time_now;
		startPos = this.gameObject.transform.position;
		
		if(isAttacker)
		{
			endPos = shipCreator.AtkRetreatPos[0].position;
		}
		else
		{
			endPos = shipCreator.DefRetreatPos[0].position;
		}
		xDis = endPos.x - startPos.x;
		zDis = endPos.z - startPos.z;

		// The x speed is constant over the whole span.
		xSpeed = xDis/time;
		start_retreat = true;

		CalcZSpeedAndAcc();

		SetMoveState(5);
		moveParticle.particleSystem.Play();
	}

	private void CalcZSpeedAndAcc()
	{
		// p1_startSpeed works out to -zDis/time2, and p1_acc brings z back to its start at time1
		// with speed +zDis/time2, which is the second phase's speed, so z and its speed stay
		// continuous. Example: time 4, xDis 8, zDis 2 gives xSpeed 2, p1_startSpeed -1 and p1_acc
		// 1; z dips to -0.5 at 1 s, is back at 0 at 2 s, then rises linearly to 2 at 4 s.
		this.p1_startSpeed = -this.xSpeed * this.zDis / (this.xDis * (1-this.circleratio));
		this.p1_acc = -2 * this.p1_startSpeed / (this.time * this.circleratio);
	}

	private void UpdateRetreat()
	{
		if (!start_retreat)
			return;

		// Past the span, the ship leaves both shipCreator lists and is destroyed one second later;
		// the position below is still set this frame.
		if (m_t > time)
		{
			start_retreat = false;
			shipCreator.AttackList.Remove(this.gameObject);
			shipCreator.DefendList.Remove(this.gameObject);
			GameObject.Destroy(this.gameObject, 1f);
		}

		float time1 = time * circleratio;
		float time2 = time - time1;

		Vector3 xoffset = new Vector3(this.xSpeed * this.m_t, 0, 0);
		Vector3 zoffset = Vector3.zero;

		// The second phase moves z linearly from 0 to zDis over time2, with no bow turn. The first
		// phase uses currentZSpeed as the offset v0*t + a*t*t/2 and points the bow along the
		// current velocity.
		if (this.m_t > time1)
		{
			float time4 = m_t - time1;
			zoffset = new Vector3(0, 0, this.zDis * time4 / time2);
		}
		else
		{
			float currentZSpeed = p1_startSpeed * m_t + p1_acc * m_t * m_t/2;
			float zSpeed = this.p1_startSpeed + m_t * this.p1_acc;
			zoffset = new Vector3(0, 0, currentZSpeed);
			UpdateBoatFace(xSpeed, zSpeed);
		}

		this.transform.position = (startPos + xoffset + zoffset);
		m_t += Time.deltaTime;
	}
	
	private void UpdateBoatFace(float xspeed, float zspeed)
	{
		// Atan2 of z and x speed gives the heading in the xz plane, either way along x; the 90
		// degree shift and negation convert it to a Unity y rotation.
		float angle = Mathf.Atan2(zspeed, xspeed) * Mathf.Rad2Deg;
		angle -= 90;
		Vector3 v3 = new Vector3(0, -angle, 0);
		Quaternion qt = Quaternion.Euler(v3);
		this.transform.rotation = qt;
	}
	#endregion

	#region boat from p1 to p2 functions

	public void InitMoveToP2(bool isAttacker, int startindex, int endindex, float time_now, float time_count)
	{
		// Has no effect while a retreat runs.
		if(this.start_retreat)
			return;
		
		if(isAttacker)
		{
			if(startindex >= 0)
			{
				if(m_combat.m_boatType == BattleConfig.BoatType.k_Attack)
				{
					// Attack boats use their own slot from m_combat, folded into 0 to 11, and run
					// to the slot 12 higher, ignoring startindex and endindex. Example: m_posIndex
					// 14 gives slot 2 to slot 14.
					int startSlot = m_combat.m_posIndex;
					if(startSlot >= 12) startSlot -= 12;

					int endSlot = startSlot + 12;
					startPos = shipCreator.AttackPos[startSlot].position;
					endPos = shipCreator.AttackPos[endSlot].position;
					end_point = shipCreator.AttackPos[endSlot];
				}
				else
				{
					startPos = shipCreator.AttackPos[startindex].position;
					endPos = shipCreator.AttackPos[endindex].position;
					end_point = shipCreator.AttackPos[endindex];
				}
			}
			else
			{
				// A negative startindex means entering from off the line: attack boats start at
				// the spawn point and others at the backup point for the target index.
				if(m_combat.m_boatType == BattleConfig.BoatType.k_Attack)
				{
					startPos = shipCreator.AtkBornPos.position;
					endPos = shipCreator.AttackPos[m_combat.GetRealPos(endindex)].position;
					end_point = shipCreator.AttackPos[m_combat.GetRealPos(endindex)];
				}
				else
				{
					startPos = shipCreator.AtkBackUpPos[BattleConfig.getBackPosByTargetIndex(endindex)].position;
					endPos = shipCreator.AttackPos[m_combat.GetRealPos(endindex)].position;
					end_point = shipCreator.AttackPos[m_combat.GetRealPos(endindex)];
				}
			}
		}
		else
		{
			if(startindex >= 0)
			{
				// Defenders can only enter from outside; a non-negative startindex is logged and
				// nothing changes.
				Debug.LogError("impossible condition defend to p2");
				return;
			}
			
			if(m_combat.m_boatType == BattleConfig.BoatType.k_Defend)
			{
				startPos = shipCreator.DefBornPos.position;
				endPos = shipCreator.DefendPos[m_combat.GetRealPos(endindex)].position;
				end_point = shipCreator.DefendPos[m_combat.GetRealPos(endindex)];
			}
			else
			{
				startPos = shipCreator.DefBackUpPos[BattleConfig.getBackPosByTargetIndex(endindex)].position;
				endPos = shipCreator.DefendPos[m_combat.GetRealPos(endindex)].position;
				end_point = shipCreator.DefendPos[m_combat.GetRealPos(endindex)];
			}
		}

		move_vector = endPos - startPos;
		// The speed covers the full distance in time_count, so the boat reaches endPos when m_t
		// reaches time.
		move_speed = Vector3.Magnitude(move_vector) / time_count;
		move_vector.Normalize();
		start_movetop2 = true;
		
		this.transform.position = startPos + move_speed * m_t * move_vector;
		this.transform.forward = move_vector;

		time = time_count;
		m_t = time_now;

		SetMoveState(MOVE_STATE.MOVE);
		
		moveParticle.particleSystem.Play();
	}

	private void UpdateMoveToP2()
	{
		if (!start_movetop2)
			return;
		
		// Once past the span, the run ends and a turn to end_point's forward begins. Position is
		// still set this frame, so the boat can land slightly past endPos.
		if (m_t > time)
		{
			start_movetop2 = false;
			StartRotateToDir(end_point);
		}

		this.transform.position = startPos + move_speed * m_t * move_vector;
		m_t += Time.deltaTime;
	}
	#endregion boat from p1 to p2 END

	#region boat reinforcement functions
	//pos是战斗中的位置，对应p2的话，直接为战位,两个参数的,用于p1支援
	public void InitReinforcement(bool isAttacker, int pos, float time_now, float time_count)
	{
		// Unlike the P2 run, pos indexes AttackPos or DefendPos directly, without GetRealPos, and
		// nothing here checks for a running retreat.
		if(isAttacker)
		{
			startPos = shipCreator.AtkBackUpPos[BattleConfig.getBackPosByTargetIndex(pos)].position;
			endPos = shipCreator.AttackPos[pos].position;
			end_point = shipCreator.AttackPos[pos];
		}
		else
		{
			startPos = shipCreator.DefBackUpPos[BattleConfig.getBackPosByTargetIndex(pos)].position;
			endPos = shipCreator.DefendPos[pos].position;
			end_point = shipCreator.DefendPos[pos];
		}
		
		move_vector = endPos - startPos;
		move_speed = Vector3.Magnitude(move_vector) / time_count;
		move_vector.Normalize();
		start_reinforce = true;
		
		this.transform.position = startPos + move_speed * m_t * move_vector;
		this.transform.LookAt(endPos);
		
		time = time_count;
		m_t = time_now;

		moveParticle.particleSystem.Play();

		SetMoveState(MOVE_STATE.MOVE);
	}

	private void UpdateReinforcement()
	{
		if (!start_reinforce)
			return;
		
		// Same hand-over to a final turn as in UpdateMoveToP2.
		if (m_t > time)
		{
			start_reinforce = false;
			StartRotateToDir(end_point);
			
		}
		
		this.transform.position = startPos + move_speed * m_t * move_vector;
		m_t += Time.deltaTime;
	}
	#endregion
	/// <summary>
	/// Defaults before any movement starts; -1 marks no pending oval start and no particle stop
	/// timer. The wake particle is made from move_p_prefab, stopped, just above the water on the
	/// ship.
	/// </summary>
	private void Awake()
	{
		moveParticle = Instantiate(move_p_prefab, GameUtils.GetVector3AssinHeight(this.transform.position, 0.05f), this.transform.rotation) as GameObject;
		moveParticle.particleSystem.Stop();
		moveParticle.transform.parent = this.transform;
		stopMoveParticleTime = -1;
		// Degrees per second for UpdateRotate.
		rotateSpeed = 40;
		// World units per second for UpdateMove.
		moveSpeed = 0.2f;
		start_retreat = false;
		start_reinforce = false;
		start_movetop2 = false;
		
		m_isOvalMove = false;
		// CombatComponent on the same object, read by GoTarget and InitMoveToP2.
		m_combat = transform.GetComponent<CombatComponent>();
		
		mytransform = transform;
		m_ovalDelayStartTime = -1;
		SetOvalParam();
	}
	
	public void GoTarget(Transform target)
	{
		// Dead ships ignore the order. Only the first turn, toward the target's position, is
		// started here.
		if(!m_combat.isAlive())
			return;
		
		m_target = target;
		if (m_target == null)
		{
			Debug.Log("error");
		}

		m_state = MOVE_STATE.ROTATE;
		StartRotateToTarget(m_target.position);
		moveParticle.particleSystem.Play();
	}

	public void StopMove()
	{
		// Halts only the turn and the straight move; retreat, reinforcement, P2 and oval movement
		// keep going.
		m_isRotate = false;
		m_isMove = false;
		SetMoveState(MOVE_STATE.STAND);
	}

	private void Update()
	{
		UpdateRotate();
		UpdateMove();
		UpdateRetreat();
		UpdateReinforcement();
		UpdateMoveToP2();
		
		UpdateOvalPos();
		UpdateDelayStartOvalMove();
	}
	
	private void UpdateDelayStopParticle()
	{
		if(stopMoveParticleTime > 0)
		{
			stopMoveParticleTime -= Time.deltaTime;
			if(stopMoveParticleTime <= 0)
			{
				stopMoveParticleTime = -1;
				moveParticle.SetActive(false);
			}
		}
	}
	#region rotate functions
	
	private void StartRotateToTarget(Vector3 targetpos)
	{
		m_angle = 0;

		// A positive angle sets isCW.
		angleBetween = GameUtils.CalcRotateAngleBetween(this.transform.forward, targetpos - this.transform.position);
		isCW = angleBetween > 0 ? true : false;
		
		m_isRotate = true;
	}

	private void StartRotateToDir(Transform dir)
	{
		m_angle = 0;
		
		angleBetween = GameUtils.CalcRotateAngleBetween(this.transform.forward, dir.forward);
		isCW = angleBetween > 0 ? true : false;
		
		m_isRotate = true;
	}
	
	private void StartMoveToTarget(Vector3 targetpos)
	{
		m_move = 0;
		
		disBetween = (targetpos - this.transform.position).magnitude;
		m_isMove = true;
	}
	
	private void UpdateRotate()
	{
		if (!m_isRotate)
		{
			return;
		}
		
		// Turns rotateSpeed*deltaTime degrees per frame and clamps the last step so the total
		// equals angleBetween. Example: angleBetween 10 with 0.1 s frames gives steps of 4, 4 and
		// then 2 degrees, after which the turn ends, the state becomes STAND and the wake stops.
		float angle = rotateSpeed * Time.deltaTime;
		if (!isCW)
		{
			angle = -angle;
		}
		
		m_angle += angle;
		if (Mathf.Abs(m_angle) > Mathf.Abs(angleBetween))
		{
			if (isCW)
			{
				m_angle -= angle;
				angle = angleBetween - m_angle;
				m_angle = angleBetween;
			}
			else
			{
				m_angle -= angle;
				angle = angleBetween - m_angle;
				m_angle = angleBetween;
			}
			m_isRotate = false;
			SetMoveState(MOVE_STATE.STAND);
			moveParticle.particleSystem.Stop();
		}

		this.transform.Rotate(new Vector3(0, angle, 0), Space.World);
	}

	private void UpdateMove()
	{
		if (!m_isMove)
		{
			return;
		}
		
		// Uses the same clamping as UpdateRotate, along the current forward: the last step is cut
		// to the distance left.
		float moveDis = moveSpeed * Time.deltaTime;
		m_move += moveDis;
		if (m_move > disBetween)
		{
			m_move -= moveDis;
			moveDis = disBetween - m_move;
			m_move = disBetween;
			m_isMove = false;
		}
		
		this.transform.Translate(this.transform.forward.normalized*moveDis, Space.World);
	}
	#endregion
	
	#region state functions
	
	private void SetMoveState(int state)
	{
		m_state = state;
	}
	
	private void UpdateRotateState()
	{
		// Chains a full go-to: after the first turn it moves to m_target, after the move it turns
		// to m_target's facing, and after that it stands and stops the wake.
		if (m_state == MOVE_STATE.ROTATE)
		{
			if (!m_isRotate)
			{
				SetMoveState(MOVE_STATE.MOVE);
				StartMoveToTarget(m_target.position);
			}
		}
		else if (m_state == MOVE_STATE.MOVE)
		{
			if (!m_isMove)
			{
				SetMoveState(MOVE_STATE.ROTATE2);
				StartRotateToDir(m_target);
			}
		}
		else if (m_state == MOVE_STATE.ROTATE2)
		{
			if (!m_isRotate)
			{
				SetMoveState(MOVE_STATE.STAND);
				moveParticle.particleSystem.Stop();
			}
		}
	}
	#endregion
}
