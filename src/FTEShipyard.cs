/*
 * Builds the tutorial shipyard scene. ShowMainShip loads ship models under Stage, StageMove makes
 * Update slide Stage toward fteTarget, and SetShadow shows one shadow.
 */
using UnityEngine;

public class FTEShipyard : MonoBehaviour {

    public MapBattleBoatUVAnim m_anim = null;       //机械手UV动画组件
    
    public GameObject m_ship = null;              //飞机

	public GameObject[] ships = new GameObject[3];

	public Transform Stage;


	public Transform fteTarget;

	public GameObject[] shadows;

	public bool isMoving = false;
	private Vector3 fteSpeed;
    //-----------------------------------------------------------------------------------------------------------------
    void Start()
    {
        m_anim.SetPlayUVAnim(UVAnimConfig.FTE_RobotArm, false, false, false);
    }

	void Update(){
		if (!isMoving)
			return;
		Stage.Translate (fteSpeed, Space.World);
	}

	public void ShowMainShip(int model, int index)
	{
		GameObject nshipObj = GameObject.Instantiate(BundleManager.Instance.GetObject(MainShipMgr.GetModelGroupName(model), MainShipMgr.GetModelName(model), true)) as GameObject;
		nshipObj.name = "FTEShip";
		nshipObj.transform.SetParent(Stage, false);
		ships[index] = nshipObj;
		m_ship = nshipObj;
	}

	public void StageMove(){
		isMoving = true;

		// Each frame's step is one 140th of the gap at call time, so Stage reaches that spot after
		// 140 Update frames; a 14-unit gap moves 0.1 per frame.
		fteSpeed = fteTarget.position - Stage.position;
		fteSpeed /= 140;
	}

	public void SetShadow(int shipIndex){
		// shipIndex is 1-based: 2 shows only shadows[1], and 0 hides them all.
		for(int i=0; i<shadows.Length; i++){
			GameUtils.TrySetAcitve(shadows[i], (shipIndex - 1) == i);
		}
	}
}
