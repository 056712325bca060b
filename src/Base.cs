using UnityEngine;
using System.Collections.Generic;

public class Base : MonoBehaviour {

	/// <summary>
	/// What a city's base shows: normal, fighting, burning or smoking. The first two are the
	/// BaseConfig states of the same meaning.
	/// </summary>
	public enum Type
	{
		NORMAL = BaseConfig.BaseState.k_normal,
		FIGHT = BaseConfig.BaseState.k_inBattle,
		BURN = 4,
		SMOKING = 5,
	}

	/// <summary>
	/// States under the names the tutorial battle sets: a base beaten in battle.
	/// </summary>
	public static class State
	{
		public const int BEENOCCUPIED = BaseConfig.BaseState.k_battleFail;
	}
	
	public Vector2 m_cPos;

	void Awake()
	{
		m_cPos = WorldMapConfig.PosToCoordinate (gameObject.transform.position.x , gameObject.transform.position.z);

		m_state = (int)BaseConfig.BaseState.k_normal;
		isFighting = false;
	}
	
	int m_state;
	public bool isFighting;
	public float m_t = 0;
	public Troop m_troop;

	// stAte change.
	public void setState(int newstate)
	{
		m_state = newstate;
		switch ( newstate )
		{
		case (int)BaseConfig.BaseState.k_inBattle:
		{break;}
		case (int)BaseConfig.BaseState.k_battleFail:
		{break;}
		case (int)BaseConfig.BaseState.k_battleWin:
		{break;}
		}
	}

	// get state.
	public int getState()
	{
		return m_state;
	}

	// start fighting.
	public void StartFighting(Troop troop)
	{
		m_troop = troop;
		setState ((int)BaseConfig.BaseState.k_inBattle);
		isFighting = true;
		// Fight timer starts at 30; nothing shown counts it down.
		m_t = 30f;
	}

	// for battle scene, fight each other.
	public void StartFighting()
	{
		setState ((int)BaseConfig.BaseState.k_inBattle);
	}

	// stop fighting.
	public void StopFighting()
	{
		isFighting = false;
	}

	void UpdateFighting()
	{
	}

	#region Spawn handling
	/// <summary>
	/// Raises the spawn event.
	/// </summary>
	public void OnSpawn()
	{
		WorldMapMgr.getInstance ().m_allBase.Add (this);

		m_state = (int)BaseConfig.BaseState.k_normal;
		isFighting = false;
	}
	
	/// <summary>
	/// Raises the despawn event.
	/// </summary>
	public void OnDespawn()
	{
		WorldMapMgr.getInstance ().m_allBase.Remove (this);

		m_state = (int)BaseConfig.BaseState.k_normal;
		isFighting = false;
	}
	#endregion

	/// <summary>
	/// Also unregisters here, covering bases destroyed without a despawn.
	/// </summary>
	void OnDestroy()
	{
		WorldMapMgr.getInstance ().m_allBase.Remove (this);
	}
}
