/*
 * Keeps an escort ship in formation with its parent Troop through a three-state machine held in
 * the string field state. In follow, it copies the parent's position plus a fixed offset and turns
 * toward the parent's heading. While the parent is not following, its move info queues up, and
 * adjust moves the ship along a computed path around each turn. catchUp then slides the ship back
 * to its original offset behind and beside the parent before returning to follow. All of this runs
 * only while the ship is parented to storeTroop, and the offset, queue and state are rebuilt each
 * time it is reattached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class singleShipMoveBeta : MonoBehaviour {
	//父物体
	public GameObject parentObj;
	public Troop parentScript;

	//状态机字段
	public string state;

	//固定量
	public Vector3 addition; 
	/// <summary>
	/// Copied from the parent Troop in Start and used to scale each frame's rotation step.
	/// </summary>
	public float rotateNeedFrameCount;				

	//较正阶段固定量
	public float theDistanceShouldBeVertical;		//本身与父物体在垂直方向上的原本距离
	public float theDistanceShouldBeHorizontal;		//本身与父物体在水平方向上的原本距离
	public float theDistanceShouldBe;				//本身与父物体原本距离

	//collection变量缓存
	private Transform my_transform;	//transform方法
	public GameObject storeTroop;

	//parentMoveInfo队列，一定初值的
	public Queue<MyMoveInfo> parentMoveInfoQueue;
	public MyMoveInfo parentMoveInfo;

	//各种状态变量
	public bool ifresetVariables;
	public bool stateAdjustIfSetArgs;
	/// <summary>
	/// Speed factor chosen when an adjust step starts; k = 1 means the ship moves at the parent's
	/// pace.
	/// </summary>
	public float k;
	/// <summary>
	/// Angle tolerance in degrees for treating the ship as in line with the parent's path.
	/// </summary>
	public float accuracy;
	public float adjustDis;
	public Vector3 startAdjustPos;
	public Vector3 startAdjustDir;
	public Vector3 adjustPos;
	public float adjustDisCount;
	public bool stateCatchUpIfSetArgs;
	public float catchUpNeedTime;
	public float catchUpCount;
	public Vector3 nowParentHorizontalDirection;
	public Vector3 catchUpPos;
	public Vector3 catchUpVector;

	//各种状态机相关状态变量
	private float detectRate;
	private float detectCount;



	void Start () {		
		//编辑器上赋值的
		parentScript = parentObj.GetComponent<Troop>();

		//本身变量赋值
		accuracy = 5.0f;

		catchUpNeedTime = 1.5f;

		//检测队列变化的频率
		detectRate = 1F;

		rotateNeedFrameCount = parentScript.rotateNeedFrameCount;

		//计算出与父物体应该的距离
		this.theDistanceShouldBe = (parentObj.transform.position - transform.position).magnitude;
		// The vertical distance is the offset projected on the parent's forward, positive when the
		// ship is behind. The horizontal distance is the remaining side distance by Pythagoras,
		// e.g. a total of 5 and a vertical of 3 give 4.
		this.theDistanceShouldBeVertical = Vector3.Dot((parentObj.transform.position - transform.position), parentObj.transform.forward.normalized);
		if(theDistanceShouldBe > theDistanceShouldBeVertical){
			this.theDistanceShouldBeHorizontal = Mathf.Sqrt(Mathf.Pow(this.theDistanceShouldBe,2) - Mathf.Pow(this.theDistanceShouldBeVertical,2));
		}else{
			this.theDistanceShouldBeHorizontal = 0;
		}

		//缓存这两个 collection 变量，免得每帧中都调用
		this.my_transform = transform;	//与 transform 是一样的，只不过提前把值给取出来了，调用快

		//变量初始化
		this.resetVariables();
	}

    /// <summary>
    /// While detached from storeTroop the ship does nothing and clears ifresetVariables, so
    /// reattaching runs resetVariables once with the new offset.
    /// </summary>
    void Update() {
		//获取父母的队列中的信息，注意，这些数据全是 root运动 的值
		if(this.my_transform.parent != this.storeTroop.transform){
			//标化一下，为下次生效设立标志
			if(this.ifresetVariables){
				this.ifresetVariables = false;
			}
			return;
		}else{
			if(!this.ifresetVariables){
				this.resetVariables();
			}
		}


		//负责更新队列
		updateQueue();


		//状态机实现
		this.updateStateMachine();
		

	}

	//更新队列
	public void updateQueue(){
		// Enqueues the parent's current move info on every frame the parent is not following, so
		// adjust may consume many entries in a row.
		if(!this.parentScript.ifFollow){
			this.parentMoveInfoQueue.Enqueue(this.parentScript.myMoveInfo);	
		}
		
	}

	//重置缓存变量，包括三种状态机中认为是缓存变量的其它变量
	public void resetVariables(){
		//状态状态机的value
		this.state = "follow";

		//状态机相关状态变量
		this.stateAdjustIfSetArgs = false;
		this.stateCatchUpIfSetArgs = false;
		
		//各种状态标志设置
		this.detectCount = 0F;
		// The offset below is taken from current positions, so a reset keeps the ship where it is
		// instead of snapping it to a formation spot.
		this.catchUpCount = 0F;

		//固定偏差值
		addition = this.my_transform.position - this.parentObj.transform.position;
		
		//点队列初始化
		this.parentMoveInfoQueue = new Queue<MyMoveInfo>();
		
		//parentMoveInfo一般值
		this.parentMoveInfo = new MyMoveInfo();

		//为下次生效设立标志
		this.ifresetVariables = true;
		
	}

	
	//状态机实现函数
	public void updateStateMachine(){
		switch(this.state){
			case "follow":
				//相应的前提条件
				if (this.parentMoveInfoQueue.Count != 0){
					// Pending parent move info takes priority; the adjust work begins next frame.
					this.state = "adjust";
					break;
				}

				//转向
				if(transform.forward != parentObj.transform.forward){
					float rotateAngle;
					rotateAngle = GameUtils.CalcRotateAngleBetween(transform.forward, parentObj.transform.forward);
					transform.Rotate(new Vector3(0,rotateAngle*rotateNeedFrameCount,0));
				}
				
				//位置跟随
				transform.position = parentObj.transform.position + addition;
				

				//状态切换检查
				this.detectCount += Time.deltaTime;
				// After detectRate seconds of following, a catchUp pass restores the formation
				// offset.
				if(this.detectCount >= this.detectRate){
					this.detectCount = 0;
					this.state = "catchUp";
					break;
				}
				
				break;
			
			case "adjust":
				//状态参数的确定工作,确定当前状态机中会变化的参数初始值,确定adjust变量
				if(!this.stateAdjustIfSetArgs){
					//设置参数，仅仅设置一次
					this.stateAdjustIfSetArgs = true;

					//当前调整状态的所需信息出列
					this.parentMoveInfo = this.parentMoveInfoQueue.Dequeue();
					
					//调整参数初始值
					this.startAdjustPos = new Vector3(transform.position.x,0F, transform.position.z);
					this.startAdjustDir = parentMoveInfo.nowDir;
					//计算本身的调整路径,特殊情况（一是与前进方向相同或相反，二是前进任务结束）
					if(Vector3.Angle(parentMoveInfo.nowDir*-1,transform.position - parentMoveInfo.nowPos) < accuracy || Vector3.Angle(parentMoveInfo.nowDir*-1, transform.position - parentMoveInfo.nowPos) > 180 - accuracy){
						this.k = 1F;
						this.adjustDis = (this.parentMoveInfo.nowPos - transform.position).magnitude;
						this.adjustPos = transform.position + parentMoveInfo.nowDir.normalized * this.adjustDis;
					}else{
						//计算各种角度
						float angle_a, angle_a_rad, tan_a;
						float angle_b, angle_b_rad, tan_b;
						//原本两方向角度的补角,出发时要留意
						angle_a = (180 - Vector3.Angle(parentMoveInfo.nowDir, parentMoveInfo.tarDir))/2;
						angle_a_rad = angle_a * Mathf.Deg2Rad;
						tan_a = Mathf.Tan(angle_a_rad);
						//当前点与O点的角度,菱形中心,以OM为基准,注意y坐标会引起幻觉
						angle_b = Vector3.Angle(parentMoveInfo.nowDir.normalized * -1F, (new Vector3(transform.position.x,0F,transform.position.z) - parentMoveInfo.nowPos).normalized);
						angle_b_rad = angle_b * Mathf.Deg2Rad;
						tan_b = Mathf.Tan(angle_b_rad);

						//计算两点间距
						float distance_phm;
						// Perpendicular distance from the ship to the parent's path line.
						distance_phm = Mathf.Sin(angle_b_rad) * (new Vector3(transform.position.x,0F,transform.position.z) - parentMoveInfo.nowPos).magnitude;
						// The first branch is the inside of the turn and gives a shorter, slower
						// path. With tan_a = 1, angle_b of 30 degrees and distance_phm of 1, the
						// inside gives k ≈ 0.27 and adjustDis ≈ 0.73, and the outside gives k ≈
						// 3.73 and adjustDis ≈ 2.73.
						if(Vector3.Angle(transform.position - parentMoveInfo.nowPos, parentMoveInfo.tarDir) < Vector3.Angle(-1F * parentMoveInfo.nowDir, parentMoveInfo.tarDir)){
							//局部变量k
							this.k  = (tan_a-tan_b)/(tan_a+tan_b);
							this.adjustDis = distance_phm * (1/tan_b - 1/tan_a);
							this.adjustPos = transform.position + parentMoveInfo.nowDir.normalized * this.adjustDis;
						}else{
							//局部变量k
							this.k  = (tan_a+tan_b)/(tan_a-tan_b);
							this.adjustDis = distance_phm * (1/tan_b + 1/tan_a);
							this.adjustPos = transform.position + parentMoveInfo.nowDir.normalized * this.adjustDis;
						}

						//一种特殊情况的处理，即在转向角大于90度时进行转向或是当前点相对于前进方向的夹角过大时，此时应该不进入adjust状态
						if(angle_a >= 90F || angle_b >= 90F || angle_b > angle_a){
							//强制转为follow状态
							transform.position = parentObj.transform.position + addition;
							// No turn (angle_a 90), a ship beside or ahead of the path, or an
							// offset angle above angle_a does not use this geometry, so the ship
							// snaps to its offset and goes to catchUp.
							this.state = "catchUp";
							this.stateAdjustIfSetArgs = false;
							break;
						}
					}
					//设置计数器
					this.adjustDisCount = 0F;
				}
				
				//实现状态动作
				//转向,如果变向角过大，但还是要进入状态机
				if(transform.forward.normalized != parentMoveInfo.nowDir.normalized){
					float rotateAngle;
					rotateAngle = GameUtils.CalcRotateAngleBetween(transform.forward, parentMoveInfo.nowDir);
					transform.Rotate(new Vector3(0,rotateAngle*rotateNeedFrameCount,0));
				}
				
				//移动
				this.adjustDisCount += this.parentScript.moveDisPerFrame*((k-1)/2 + 1);
				if(this.adjustDisCount <= this.adjustDis){
					// Interpolates by the travelled share, e.g. 0.3 travelled of an adjustDis of
					// 0.6 places the ship halfway.
					transform.position = Vector3.Lerp(this.startAdjustPos, this.adjustPos, this.adjustDisCount/this.adjustDis);
				}else{
					// The final step lands exactly on adjustPos, and the offset is re-taken from
					// there for later states.
					transform.position = Vector3.Lerp(this.startAdjustPos, this.adjustPos, 1.0F);

					//重设 addition 变量
					this.addition = transform.position - this.parentObj.transform.position;

					//标志值更改
					this.stateAdjustIfSetArgs = false;
					
					//状态切换检查(因为目标队列没有空，所以切换时不需要具体实现下一个状态机)
					if(this.parentMoveInfoQueue.Count == 0){
						// Only an empty queue ends adjust; otherwise the next entry is dequeued on
						// the next frame.
						this.state = "catchUp";
					}

				}
				
				break;
			case "catchUp":
				//相应的前提条件
				if (this.parentMoveInfoQueue.Count != 0){
					this.state = "adjust";
					break;
				}
				
				//状态参数的确定工作,确定当前状态机中会变化的参数初始值
				if(!this.stateCatchUpIfSetArgs){
					this.stateCatchUpIfSetArgs = true;
					this.calculateCatchUpPos();
					// The catch-up vector is fixed once per pass, and the ship moves along it on
					// top of the parent's own motion.
					catchUpVector = catchUpPos - transform.position;
				}
				
				//转向
				if(transform.forward != parentObj.transform.forward){
					float rotateAngle;
					rotateAngle = GameUtils.CalcRotateAngleBetween(transform.forward, parentObj.transform.forward);
					transform.Rotate(new Vector3(0,rotateAngle*rotateNeedFrameCount,0));
				}
				
				//调整位置
				//当还没达到catchUpNeedTime
				if(this.catchUpCount < this.catchUpNeedTime){
					// Each frame adds the deltaTime / catchUpNeedTime share of the vector, so the
					// shift spreads over about 1.5 seconds.
					transform.position = parentObj.transform.position + addition + this.catchUpVector*Time.deltaTime/this.catchUpNeedTime;
					
					//改变addition的值
					addition = transform.position - parentObj.transform.position;
					
					
					this.catchUpCount += Time.deltaTime;
				}else{
					// The final frame adds a last share based on catchUpCount and this frame's
					// deltaTime, then resets the counter and flag.
					transform.position = parentObj.transform.position + addition + this.catchUpVector*(this.catchUpNeedTime - (this.catchUpCount - Time.deltaTime))/this.catchUpNeedTime;
					
					//改变addition的值
					addition = transform.position - parentObj.transform.position;
					
					//状态复位
					this.catchUpCount = 0F;
					this.stateCatchUpIfSetArgs = false;
					
					//作为最后一步，切换状态,这个动作一定要放在最后
					//一切校正动作成功以后，就切换到follow状态
					this.state = "follow";

				}
				
				break;
		}

	}

	//计算用于catchUp的位置信息
	private void calculateParentHorizontalDir(){
		//父物体水平前进方向的计算
		if(parentObj.transform.forward.normalized.x == 0F){
			this.nowParentHorizontalDirection = new Vector3(1F,0F,0F);
		}
		if(parentObj.transform.forward.normalized.z == 0F){
			this.nowParentHorizontalDirection = new Vector3(0F,0F,1F);
		}else{
			// (1, 0, -fx/fz) has zero dot product with any forward (fx, fy, fz), giving a
			// horizontal side direction; a forward with z = 0 uses world Z instead. The check
			// below flips the direction so it points from the parent toward the ship's side.
			this.nowParentHorizontalDirection = new Vector3(1F, 0F, -1F*parentObj.transform.forward.x/parentObj.transform.forward.z);
		}
		//如果当前方向和子物体到父物体的方向不吻合，就必须转一下父物体水平前进方向（方向调转180度）
		if(Vector3.Dot((parentObj.transform.position - transform.position),nowParentHorizontalDirection)>0){
			this.nowParentHorizontalDirection = -1F*nowParentHorizontalDirection;
		}
		this.nowParentHorizontalDirection = this.nowParentHorizontalDirection.normalized;

	}
	public void calculateCatchUpPos(){
		calculateParentHorizontalDir();
		// Rebuilds the original formation spot: theDistanceShouldBeVertical behind the parent and
		// theDistanceShouldBeHorizontal out to the ship's current side.
		this.catchUpPos = parentObj.transform.position + parentObj.transform.forward.normalized*-1F*this.theDistanceShouldBeVertical + this.nowParentHorizontalDirection.normalized * this.theDistanceShouldBeHorizontal;
	}
}
