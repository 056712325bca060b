/*
 * Base behaviour for pooled chapter map points: effect objects are created once in Awake, the
 * finished flag is cleared on spawn, and effects are hidden on despawn. InitPointInfo runs
 * SetPointState, the InitPoint hook and SetPointEffectShow in that order, so subclasses see
 * m_isFinish already applied to the mesh. Clicks are forwarded to Lua with the point position, and
 * PlayEventEffect spawns short-lived effects on the main ship.
 */
using UnityEngine;

public class ChapterPointBase : MonoBehaviour {

	public int m_pointPos;
	public ChapterEvent m_pointType;
	public Transform m_mesh;
	public MeshRenderer m_meshRender;
	public TextMesh m_text;

	public PoolObject m_pool;
	public FVBatllePosAutoCalc battlePoint;

	public bool m_isFinish = false;
	public bool m_isLock = false;

	public GameObject alwaysEffectPrefab;
	public GameObject alwaysEffectObj;
	public GameObject triggerEffectPrefab;
	public GameObject triggerEffectObj;
	public GameObject triggerPositiveEffectPrefab;
	public GameObject triggerNegativeEffectPrefab;
	public GameObject unlockEffectPrefab;

	public void Awake()
	{
		// Subclass setup in Init runs first, before the pool events are subscribed and the effects
		// are created.
		Init ();

		m_pool.Spawned += OnSpawn;
		m_pool.Despawned += OnDespawn;

		if (alwaysEffectPrefab != null)
		{
			alwaysEffectObj = Instantiate (alwaysEffectPrefab) as GameObject;
			alwaysEffectObj.transform.parent = this.transform;
			alwaysEffectObj.transform.localPosition = Vector3.zero;
			alwaysEffectObj.SetActive(false);
		}
		if (triggerEffectPrefab != null)
		{
			triggerEffectObj = Instantiate (triggerEffectPrefab) as GameObject;
			triggerEffectObj.transform.parent = this.transform;
			triggerEffectObj.transform.localPosition = Vector3.zero;
			triggerEffectObj.SetActive(false);			
		}
	}

	public Vector3 GetMovePos(Vector3 startPos)
	{
		// The start position's y becomes the query's z, with height zero, which places the 2D map
		// position on the ground plane. The return value is the battle slot chosen for that
		// approach.
		battlePoint.SelectBattlePos (new Vector3 (startPos.x, 0, startPos.y));
		int index = battlePoint.m_selectPosIndex;
		return battlePoint.GetBattlePosByIndex (index);
	}
	
	public virtual void Init()
	{
	}

	public void SetPointEffectShow()
	{
		if (alwaysEffectObj != null)
			alwaysEffectObj.SetActive (!m_isFinish);
		if (triggerEffectObj != null)
		{
			triggerEffectObj.SetActive(false);
		}
	}

	public virtual void OnSpawn (object sender, System.EventArgs e)
	{
		m_isFinish = false;
	}
	
	public virtual void OnDespawn (object sender, System.EventArgs e)
	{
		if (alwaysEffectObj != null)
			alwaysEffectObj.SetActive (false);
		if (triggerEffectObj != null)
		{
			triggerEffectObj.SetActive(false);
		}
	}

	public void InitPointInfo()
	{
		SetPointState ();
		InitPoint ();
		SetPointEffectShow ();
	}
	
	public void UpdatePointInfo()
	{
		SetPointState ();
	}

	public void SetPointState()
	{
		if (m_meshRender != null && m_meshRender.material != null)
		{
			Material mat = m_meshRender.material;
			if (mat.HasProperty(PropertyToId.Property_ID_ALPHA))
				mat.SetFloat(PropertyToId.Property_ID_ALPHA, m_isFinish == false ? 1.0f : 0.5f);
		}
		if (alwaysEffectObj != null)
		{
			alwaysEffectObj.SetActive(!m_isFinish);
		}
		if (unlockEffectPrefab != null)
		{
			// The unlock effect prefab itself is toggled, and it is shown only while the point is
			// unlocked.
			GameUtils.TrySetAcitve(unlockEffectPrefab, m_isLock == false);
		}
	}

	public virtual void InitPoint()
	{
	}

	public void BeClick()
	{
		// Clicks are ignored while the scene manager reports movement.
		if (Singleton<BattleChapterSceneMgr>.Instance.isMoving == true) return;
		LuaClickChapterPoint luaClickChapterPoint = LuaMessageWrapper.Instance.GetLuaFunction<LuaClickChapterPoint>(LuaMessageID.ClickChapterPoint); 
		if (luaClickChapterPoint != null)
			luaClickChapterPoint.Invoke(m_pointPos);
	}
	
	public void PlayEventEffect(int buffState)
	{
		if (buffState == 1)
		{
			if (triggerPositiveEffectPrefab != null)
			{
				GameObject obj = Instantiate(triggerPositiveEffectPrefab) as GameObject;
				obj.transform.parent = Singleton<BattleChapterSceneMgr>.Instance.GetChapterMainShip();
				obj.transform.localPosition = Vector3.zero;
				// Each effect instance destroys itself after one second. A buffState other than 1
				// or 2 spawns nothing.
				Destroy(obj, 1f);
			}
		} else if (buffState == 2)
		{
			if (triggerNegativeEffectPrefab != null)
			{
				GameObject obj = Instantiate(triggerNegativeEffectPrefab) as GameObject;
				obj.transform.parent = Singleton<BattleChapterSceneMgr>.Instance.GetChapterMainShip();
				obj.transform.localPosition = Vector3.zero;
				Destroy(obj, 1f);
			}
		}
	}

	public void SetPointState(bool isFinish)
	{
		m_isFinish = isFinish;
	}
}
