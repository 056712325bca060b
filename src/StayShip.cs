/*
 * Pooled ship model that raises itself over one second from below its base height and wakes its
 * island part-way through. It reports tutorial step completion when that rise ends or when an
 * Animation-driven move ends. Pool spawn and despawn both clear its ship ID and max-star flag, so
 * a reused instance starts blank.
 */
using UnityEngine;


public class StayShip : MonoBehaviour
{
	/// <summary>
	/// 1070 轻母的预制体  用于重置 lod状态
	/// </summary>
	public LodStayShip lodStayShip;
	/// <summary>
	/// 底座
	/// </summary>
	public GameObject m_base;

	public int mainShipID;
	public bool isMaxStar;
	public AnimationCurve m_posYAnim = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
	public bool isUpdate;

	private float m_t;
	private float initHeight;
	public Island_1P island;

	public void OnSpawn(object sender, System.EventArgs e)
	{
		mainShipID = 0;
        isMaxStar = false;
	}

	public void OnDespawn(object sender, System.EventArgs e)
	{
		mainShipID = 0;
        isMaxStar = false;
	}

	void Awake()
	{
		initHeight = -0.18f;
		// Requires a PoolObject on the same GameObject, since both subscriptions call into it.
		GetComponent<PoolObject>().Spawned += OnSpawn;
		GetComponent<PoolObject>().Despawned += OnDespawn;
	}

	public void Update()
	{
		// Runs only while isUpdate is set; callers set it and zero m_t through initAni to start
		// the rise.
		if (isUpdate) {
			if (m_t < 0) return;

			m_t += Time.deltaTime;

			Vector3 pos = gameObject.transform.localPosition;
			// Height is initHeight plus the curve value times 0.18: with the default curve, m_t =
			// 0.5 gives -0.18 + 0.5 * 0.18 = -0.09, and m_t = 1 reaches 0.
			Vector3 p = new Vector3(pos.x, initHeight + m_posYAnim.Evaluate(m_t) * 0.18f, pos.z);
			gameObject.transform.localPosition = p;
			// Once past 0.4 seconds this sets the island flag on every later frame of the rise,
			// not just once.
			if(m_t > 0.4f && island != null)
			{
				island.isUpdate = true;
			}
			// Ends the rise and clears the timer, so a new rise needs isUpdate set again.
			if (m_t > 1) {
				m_t = 0;
				isUpdate = false;
				if(TutorialMgr.getInstance().IsTutorialOffLine()){
					LuaMessageMgr.SendMessage("CSFTESetStepOK", string.Empty);
				}
			}
		}
	}

	public void initAni()
	{
		m_t = 0;
	}


	public void StartFTEMove()
	{
		GameUtils.TrySetAcitve(gameObject, true);
		Animation anim = GetComponent<Animation>();
		anim.Play ();
	}
	
	public void OnFTEMoveEnd()
	{
        LuaMessageMgr.SendMessage("CSFTESetStepOK", string.Empty);
	}
}
