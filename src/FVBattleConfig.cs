/*
 * Static battle settings and helpers for naval battles and marches. The helpers turn boat types,
 * levels and Lua-supplied main ship IDs into prefab names, take instances from PoolManager and set
 * flags on them before returning them. They also work out point radii from a Lua-keyed table and
 * sort skill IDs into categories. Several names and constants come from Lua, so Lua must be ready
 * before these members are used.
 */
using System.Collections.Generic;
using UnityEngine;

public static class FVBattleConfig
{
	/// <summary>
	/// Upper bound for boat levels; getBattleBoatObjByBoatType wraps or resets levels outside
	/// 1..shipLevelMax before choosing a prefab tier.
	/// </summary>
	public const int shipLevelMax = 10;

	public const int groupBuffMax = 32;

	public const int equSelfBuffMax = 2;

	public const int equTargetBuffMax = 8;

	public const int MS1NormalBuffSize = 6;

	public const int MS1SkillBuffSize = 6;

	public const int MS2SkillBuffSize = 40;

	public const int MS4SkillAirFly = 0;

	public const int MS4SkillAirAttack = 1;

	public const int MS4SkillAirFlyBack = 2;

	public const int MS4NormalBuffSize = 15;

	/// <summary>
	/// Three distinct handle values, 0 to 2, one for each kind of battle object these constants
	/// name.
	/// </summary>
	public const int FVMotherShipHandle = 0;

	public const int FVNormalShipHandle = 1;

	public const int FVShipGroupHandle = 2;

	public const float FVLaserBaseDis = 2f;

	public const float FVLaserBaseLength = -7f;

	/// <summary>
	/// Maps a Lua position-state constant to two numbers: index 0 is the battle radius and index 1
	/// is the extra distance added for the march stop radius. Keys are read from Lua when the
	/// class's static fields are first set up, so Lua constants must be loaded by then. The
	/// collection initializer uses Add, so two constants with the same value would throw.
	/// </summary>
	private static Dictionary<int, float[]> pointRadius = new Dictionary<int, float[]>
	{
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.STowerM"),
			new float[]
			{
				1.5f,
				7f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.WorldBoss"),
			new float[]
			{
				1.5f,
				7f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.Monster"),
			new float[]
			{
				1.5f,
				2.5f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.Resource"),
			new float[]
			{
				0.1f,
				1f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceBoss"),
			new float[]
			{
				1.5f,
				2f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.GveBoss"),
			new float[]
			{
				1.5f,
				2f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceFlag"),
			new float[]
			{
				1.5f,
				2.5f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceFortress"),
			new float[]
			{
				1.5f,
				2.5f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceRes"),
			new float[]
			{
				1.5f,
				2.5f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.City"),
			new float[]
			{
				1.5f,
				2.5f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.RelicCenter"),
			new float[]
			{
				1.5f,
				3.5f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.RelicNPC"),
			new float[]
			{
				1.5f,
				2.5f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotM"),
			new float[]
			{
				1.5f,
				3.5f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotB"),
			new float[]
			{
				1.5f,
				2.5f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceCSWar"),
			new float[]
			{
				1.5f,
				2.5f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.AirDrop"),
			new float[]
			{
				0.1f,
				2.5f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.Invader"),
			new float[]
			{
				0.1f,
				2f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceEliteBoss"),
			new float[]
			{
				2.5f,
				2.5f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.PumpkinMonster"),
			new float[]
			{
				0.1f,
				2f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.PumpkinClown"),
			new float[]
			{
				0.1f,
				2f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.BossDare"),
			new float[]
			{
				1.5f,
				7f
			}
		},
		{
			InvokeLua.Instance.GetLuaConst("SA_PositionState.ThanksGivingMonster"),
			new float[]
			{
				1.5f,
				2.5f
			}
		}
	};

	/// <summary>
	/// b true pauses and b false resumes. Either way it acts only on an active object whose system
	/// is currently playing (when pausing) or paused (when resuming), so a stopped system is left
	/// alone. A null object or a missing particle system only logs an error.
	/// </summary>
	public static void setParticlePause(UnityEngine.GameObject obj, bool b)
	{
		if (obj == null || obj.particleSystem == null)
		{
			UnityEngine.Debug.LogError("set particle pause obj is null");
		}
		else if (b)
		{
			if (obj.activeSelf && obj.particleSystem.isPlaying)
			{
				obj.particleSystem.Pause();
			}
		}
		else if (obj.activeSelf && obj.particleSystem.isPaused)
		{
			obj.particleSystem.Play();
		}
	}

	/// <summary>
	/// Gives each of the four main boat types its own slot, 0 to 3; any other type returns -1.
	/// </summary>
	public static int getBattlePosByType(UVAnimBoatType boatType)
	{
		switch (boatType)
		{
		case UVAnimBoatType.destroyer:
			return 0;
		case UVAnimBoatType.gunboat:
			return 1;
		case UVAnimBoatType.submarine:
			return 2;
		case UVAnimBoatType.aircraft:
			return 3;
		default:
			return -1;
		}
	}

	/// <summary>
	/// In the Shipyard and ShipyardMove modes the name depends on both the boat type and the mode.
	/// Every other mode uses the battle group prefab. Octopus and swirlMonster share one prefab in
	/// both branches.
	/// </summary>
	public static UnityEngine.GameObject getBattleBoatGroupByBoatType(UVAnimBoatType boatType, bool isAttacker, UVAnimUseType useType = UVAnimUseType.Normal)
	{
		UnityEngine.GameObject result = null;
		string prefabName = string.Empty;
		if (useType == UVAnimUseType.Shipyard || useType == UVAnimUseType.ShipyardMove)
		{
			switch (boatType)
			{
			case UVAnimBoatType.gunboat:
				prefabName = ((useType != UVAnimUseType.Shipyard) ? "ShipyardMove4003" : "Shipyard4003");
				break;
			case UVAnimBoatType.submarine:
				prefabName = ((useType != UVAnimUseType.Shipyard) ? "ShipyardMove4002" : "Shipyard4002");
				break;
			case UVAnimBoatType.destroyer:
				prefabName = ((useType != UVAnimUseType.Shipyard) ? "ShipyardMove4001" : "Shipyard4001");
				break;
			case UVAnimBoatType.aircraft:
				prefabName = ((useType != UVAnimUseType.Shipyard) ? "ShipyardMove4004" : "Shipyard4004");
				break;
			case UVAnimBoatType.octopus:
				prefabName = ((useType != UVAnimUseType.Shipyard) ? "ShipyardMove4005" : "Shipyard4005");
				break;
			case UVAnimBoatType.swirlMonster:
				prefabName = ((useType != UVAnimUseType.Shipyard) ? "ShipyardMove4005" : "Shipyard4005");
				break;
			}
		}
		else
		{
			switch (boatType)
			{
			case UVAnimBoatType.gunboat:
				prefabName = "FVShipGroupGunboat";
				break;
			case UVAnimBoatType.submarine:
				prefabName = "FVShipGroupSubmarine";
				break;
			case UVAnimBoatType.destroyer:
				prefabName = "FVShipGroupDestroyer";
				break;
			case UVAnimBoatType.aircraft:
				prefabName = "FVShipGroupAircraft";
				break;
			case UVAnimBoatType.octopus:
				prefabName = "FVShipGroupOctopus";
				break;
			case UVAnimBoatType.swirlMonster:
				prefabName = "FVShipGroupOctopus";
				break;
			}
		}
		// A type not matched above leaves prefabName empty; the else branch logs it and falls back
		// to the octopus group, so the caller still gets a group with m_isAttacker set.
		if (prefabName != string.Empty)
		{
			result = PoolManager.Spawn(prefabName, false);
			result.GetComponent<FVShipGroupDisplay>().m_isAttacker = isAttacker;
		}
		else
		{
			UnityEngine.Debug.LogError("unknown boat type: " + (int)boatType);
			prefabName = "FVShipGroupOctopus";
			result = PoolManager.Spawn(prefabName, false);
			FVShipGroupDisplay component = result.GetComponent<FVShipGroupDisplay>();
			component.m_isAttacker = isAttacker;
		}
		return result;
	}

	public static string GetBattleMainShipPrefabName(int msID, bool isMonster, bool isDefend = false, bool isMaxStar = false)
	{
		// The name comes from a Lua function; if none is registered, an empty string is returned.
		LuaGetMainShipPrefabName luaFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetMainShipPrefabName>(LuaMessageID.GetMainShipPrefabName);
		if (luaFunction != null)
		{
			return luaFunction(msID, isMonster, isDefend, isMaxStar);
		}
		return string.Empty;
	}

	public static UnityEngine.GameObject getBattleMainShip(int msID, bool isMonster, bool isDefend = false, bool isMaxStar = false)
	{
		string battleMainShipPrefabName = GetBattleMainShipPrefabName(msID, isMonster, isDefend, isMaxStar);
		// The component is optional; m_isDefend is set only on main ships that carry an
		// FVMotherShipSkillBase.
		UnityEngine.GameObject mainShipObj = PoolManager.Spawn(battleMainShipPrefabName, false);
		FVMotherShipSkillBase component = mainShipObj.GetComponent<FVMotherShipSkillBase>();
		if (component != null)
		{
			component.m_isDefend = isDefend;
		}
		return mainShipObj;
	}

	public static string GetMarchMainShipPrefabName(int msID, bool isMonster, bool isDefend = false, bool isMaxStar = false, bool isSpec = true)
	{
		// Same Lua lookup pattern as the battle version, with an extra isSpec flag passed through
		// to Lua.
		LuaGetMarchMainShipPrefabName luaFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetMarchMainShipPrefabName>(LuaMessageID.GetMarchMainShipPrefabName);
		if (luaFunction != null)
		{
			return luaFunction(msID, isMonster, isDefend, isMaxStar, isSpec);
		}
		return string.Empty;
	}

	public static UnityEngine.GameObject getMarchMainShip(int msID, bool isMonster, bool isDefend = false, bool isMaxStar = false, bool isSpec = true)
	{
		string marchMainShipPrefabName = GetMarchMainShipPrefabName(msID, isMonster, isDefend, isMaxStar, isSpec);
		return PoolManager.Spawn(marchMainShipPrefabName, false);
	}

	/// <summary>
	/// Player boats of types gunboat, submarine, destroyer and aircraft get a level-tiered prefab,
	/// unless isDefend picks a fixed defend prefab. Monsters get a fixed enemy prefab.
	/// aircraftPlane and octopus ignore level and isDefend. Any other type logs an error and
	/// returns null.
	/// </summary>
	public static UnityEngine.GameObject getBattleBoatObjByBoatType(UVAnimBoatType boatType, bool isMonster, int boatLevel = 1, bool isDefend = false)
	{
		string prefabName = string.Empty;
		// Only non-monsters are raised to level 1 here. A monster with level 0 or less is reset to
		// 1 by the range check below, after an error is logged.
		if (boatLevel <= 0 && !isMonster)
		{
			boatLevel = 1;
		}
		if (boatLevel > shipLevelMax)
		{
			UnityEngine.Debug.LogError("Boat level is:" + boatLevel);
			// Over-range levels wrap modulo 10: 13 becomes 3, and 20 becomes 0, which the next
			// check then resets to 1.
			boatLevel %= 10;
		}
		if (boatLevel > shipLevelMax || boatLevel < 1)
		{
			UnityEngine.Debug.LogError("Mistake boat level" + boatLevel);
			boatLevel = 1;
		}
		// The division is integer division, so FloorToInt gets an exact value. Levels pair into
		// five tiers: 1 and 2 give T1, 3 and 4 give T2, up to 9 and 10 giving T5. For example, 7
		// gives (7+1)/2 = 4, so FV_gunboatT4.
		boatLevel = Mathf.FloorToInt((boatLevel + 1) / 2);
		switch (boatType)
		{
		case UVAnimBoatType.gunboat:
			if (isMonster)
			{
				prefabName = "FV_E_gunboat";
			}
			else
			{
				prefabName = "FV_gunboatT" + boatLevel;
				if (isDefend)
				{
					prefabName = "FV_defend_gunboat";
				}
			}
			break;
		case UVAnimBoatType.submarine:
			if (isMonster)
			{
				prefabName = "FV_E_submarine";
			}
			else
			{
				prefabName = "FV_submarineT" + boatLevel;
				if (isDefend)
				{
					prefabName = "FV_defend_submarine";
				}
			}
			break;
		case UVAnimBoatType.destroyer:
			if (isMonster)
			{
				prefabName = "FV_E_destroyer";
			}
			else
			{
				prefabName = "FV_destroyerT" + boatLevel;
				if (isDefend)
				{
					prefabName = "FV_defend_destroyer";
				}
			}
			break;
		case UVAnimBoatType.aircraft:
			if (isMonster)
			{
				prefabName = "FV_E_aircraft";
			}
			else
			{
				prefabName = "FV_aircraftT" + boatLevel;
				if (isDefend)
				{
					prefabName = "FV_defend_aircraft";
				}
			}
			break;
		case UVAnimBoatType.aircraftPlane:
			if (isMonster)
			{
				prefabName = "FVAirPlaneE";
			}
			else
			{
				prefabName = "FVAirPlane";
			}
			break;
		case UVAnimBoatType.octopus:
			if (isMonster)
			{
				prefabName = "FV_E_octopus";
			}
			else
			{
				prefabName = "FV_E_octopus";
			}
			break;
		}
		if (prefabName != string.Empty)
		{
			UnityEngine.GameObject boatObj = PoolManager.Spawn(prefabName, false);
			if (boatObj == null)
			{
				UnityEngine.Debug.LogError("spawn " + prefabName + " is null");
			}
			FVNormalShipShootBase component = boatObj.GetComponent<FVNormalShipShootBase>();
			component.isMonster = isMonster;
			// Clears the attack-animation flags and sets the idle wait to -1 before the boat is
			// made visible.
			if (component != null && component.m_anim != null)
			{
				component.m_anim.isPlayAttack = false;
				component.m_anim.m_isAtkAnim = false;
				component.m_idleWaitTime = -1f;
			}
			Common.SetObjectVisible(boatObj.transform, true);
			return boatObj;
		}
		UnityEngine.Debug.LogError("unknown boat type");
		return null;
	}

	public static UnityEngine.GameObject GetMainShipWeapon(MainShipEquData equData)
	{
		string weaponName = MainShipMgr.Get2DEquipNameDir(equData);
		UnityEngine.Debug.Log("GetMainShipWeapon name ===>" + weaponName);
		return PoolManager.Spawn(weaponName, false);
	}

	public static UnityEngine.Vector3 GetShootObjScale(float scale)
	{
		// Scales uniformly relative to 2.4: an input of 4.8 gives (2, 2, 2), and 2.4 gives
		// Vector3.one.
		return UnityEngine.Vector3.one * (scale / 2.4f);
	}

	public static float GetBattlePointRadiusByPointType(int pointType, UnityEngine.Vector2 pos)
	{
		// STowerM ignores its table entry at index 0. It uses 11 when pos is exactly Vector2.zero
		// and 7 at any other position. Types not in the table get 0.1.
		if (pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.STowerM"))
		{
			if (pos == UnityEngine.Vector2.zero)
			{
				return 11f;
			}
			return 7f;
		}
		if (pointRadius.ContainsKey(pointType))
		{
			return pointRadius[pointType][0];
		}
		return 0.1f;
	}

	/// <summary>
	/// The stop radius is the battle radius plus the table's index 1, or plus 0.1 for unknown
	/// types. Examples: Monster is 1.5 + 2.5 = 4, STowerM at the origin is 11 + 7 = 18, and an
	/// unknown type is 0.1 + 0.1 = 0.2.
	/// </summary>
	public static float GetMarchStopRadiusByPointType(int pointType, UnityEngine.Vector2 pos)
	{
		float radius = GetBattlePointRadiusByPointType(pointType, pos);
		if (pointRadius.ContainsKey(pointType))
		{
			return radius + pointRadius[pointType][1];
		}
		return radius + 0.1f;
	}

	public static string GetWorldBossBattlePrefabName(int bossType)
	{
		// Both world boss name lookups return an empty string when Lua has no function registered.
		LuaGetWorldBossBattlePrefabName luaFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetWorldBossBattlePrefabName>(LuaMessageID.GetWorldBossBattlePrefabName);
		if (luaFunction != null)
		{
			return luaFunction(bossType);
		}
		return string.Empty;
	}

	public static string GetWorldBossPrefabName(int bossType)
	{
		LuaGetWorldBossPrefabName luaFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetWorldBossPrefabName>(LuaMessageID.GetWorldBossPrefabName);
		if (luaFunction != null)
		{
			return luaFunction(bossType);
		}
		return string.Empty;
	}

	public static int GetSkillTypeBySkillID(long skillID)
	{
		// The listed IDs are checked in order and sorted into categories 1, 2 and 3. Any ID not
		// listed returns 0.
		if (skillID == 1000200 || skillID == 1000201 || skillID == 1000800 || skillID == 1000801 || skillID == 1011500 || skillID == 1011700 || skillID == 1001400 || skillID == 1001401 || skillID == 1001600 || skillID == 1001601 || skillID == 1100800 || skillID == 1102000 || skillID == 1103200 || skillID == 1101000 || skillID == 1102200 || skillID == 1103400 || skillID == 1101200 || skillID == 1102400 || skillID == 1103600 || skillID == 1002600 || skillID == 1002601 || skillID == 1002800 || skillID == 1002801)
		{
			return 1;
		}
		if (skillID == 3001002 || skillID == 3002002 || skillID == 3003002)
		{
			return 1;
		}
		if (skillID == 3002003 || skillID == 3003003)
		{
			return 2;
		}
		if (skillID == 3002004 || skillID == 3003004)
		{
			return 3;
		}
		return 0;
	}

	public static bool isNeedHideMeshOnBattle(int pointType)
	{
		// Returns true for point types 3, 5, 9 and 26 through the case labels, and for 10 through
		// the default branch. Every other type returns false.
		switch (pointType)
		{
		case 3:
		case 5:
		case 9:
		case 26:
			return true;
		default:
			return pointType == 10;
		}
	}
}
