/*
 * World-map point of type 28 for the pumpkin monster. Every frame it asks the PumpkinMonster on
 * its mesh to attack while battleID is positive. SetPointData only stores the data and marks the
 * point initialised.
 */
using UnityEngine;

/// <summary>
/// 南瓜怪
/// </summary>
public class PumpkinMonsterPoint : ForDemoFakeBase
{
	public GameObject txt;

	int m_state = -1;
	CPointPumpkinMonster m_data;
	bool m_isInit = false;

	void Awake()
	{
		init();
		m_type = 28;
	}

	void Update()
	{
		UpdateState();
	}

	void UpdateState()
	{
		bool isBattle = battleID > 0;
		// mesh is read every frame without a null check, so it must be set before this object
		// updates.
		PumpkinMonster pumpkinMonsterSc = mesh.GetComponent<PumpkinMonster>();
		if (pumpkinMonsterSc != null) {
			if (m_BattleField != null && m_BattleField.battlePoint != null) {
			}

			if (isBattle) {
				pumpkinMonsterSc.TryAttack();
			}
		}
	}

	public void SetPointData(CPointPumpkinMonster data)
	{
		m_data = data;
		m_isInit = true;
	}

    /// <summary>
    /// 在世界地图中出现的时候被调用。用于动态创建对象的时候初始化数据
    /// </summary>
    public override void OnSpawn()
    {
        if (mesh != null)
        {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    /// <summary>
    /// 在世界地图SERIVCE 减去的时候被调用，用于对象回池之前的数据data清空
    /// </summary>
    public override void OnDespawn()
    {
        if (mesh != null)
        {

        }

        base.OnDespawn();
    }
}
