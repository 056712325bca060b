/*
 * Moves a pooled whale ornament across the map and recycles it when it drifts too far from the
 * terrain data centre. Each frame it shows or hides m_Ornament and translates it. Every two
 * seconds it checks the horizontal distance. On removal it leaves TerrainManager's ornament list,
 * despawns, and asks TerrainManager to show ornaments again.
 */
using UnityEngine;

public class WhaleMove : MonoBehaviour
{
	public float m_speed;
	public GameObject m_Ornament;
	public Transform mytransform;

	public float m_t;

	private const float REMOVE_SQUARE_DISTANCE = 576; // 24^2
    public float m_maxHitDistance = 0.1f;

	private Vector3 m_seaLevelPos;

	void Awake()
	{
		mytransform = this.transform;	
	}

	bool m_isActive = true;

	public void InitPosition(Vector3 pos)
	{
		mytransform.position = pos;

		Vector3 dirPoint = GameUtils.GetVector3AssinHeight(Vector3.zero,mytransform.position.y);

		// Turns the local right axis toward the point GetVector3AssinHeight gives for the origin
		// at this height; a negative speed flips it.
		mytransform.right = (dirPoint - pos).normalized;

		if (m_speed < 0)
			mytransform.right = -mytransform.right;

		// m_t doubles as the distance check timer, so a freshly placed whale waits two seconds
		// before its first check.
		m_t = 0;
	}

	// Update is called once per frame
	void Update()
	{
        if (WorldMapMgr.getInstance().hideObjectForBattle
            || MainCameraController.Instance.curMenuState != EMenuState.Map
            || TutorialMgr.getInstance().IsTutorialOffLine())
		{
			SetActive(false);
		}
		else
		{
			SetActive(true);
		}

		UpdateMove();
		this.checkDistance();
	}

	void SetActive(bool b)
	{
		// Skips the call when the state is unchanged, so m_Ornament.SetActive runs only on
		// transitions.
		if (m_isActive == b)
			return;

		m_Ornament.SetActive(b);

		m_isActive = b;
	}

	private void UpdateMove() 
	{

        // Moves along world +Z by m_speed × 0.01 per frame, not scaled by frame time.
        if (MainCameraController.Instance.curMenuState == EMenuState.Map)
			mytransform.Translate(Vector3.forward * m_speed * 0.01f, Space.World);
		
	}

	private void checkDistance()
	{
		m_t += Time.deltaTime;
		if (m_t < 2)
			return;

		m_t = 0;

        if (MainCameraController.Instance.curMenuState == EMenuState.Map)
        {
			// Uses the whale's own height so only horizontal distance counts; 576 is 24 squared,
			// so a whale more than 24 units away is removed.
			Vector3 center_pos = new Vector3(TerrainManager.getInstance().dataCenter.x, mytransform.position.y, TerrainManager.getInstance().dataCenter.y);

			Vector3 dis_VEC = (mytransform.position - center_pos);

			if ( dis_VEC.sqrMagnitude > REMOVE_SQUARE_DISTANCE)
			{
				TerrainManager.getInstance().m_randomOrnaments.Remove(this.gameObject);

				PoolManager.Despawn(this.gameObject);

				TerrainManager.getInstance().ShowRandomOrnaments();
			}

        }

	}
}
