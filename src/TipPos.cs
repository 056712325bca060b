/*
 * Keeps tip entries for one object, keyed by their first key, and on each LateUpdate, while a main
 * camera exists, sends every enabled, unexpired entry to one display path. The path is a map UI
 * anchored to this object, a city popup handled by UIManager, or a Lua callback. Init adds,
 * overwrites or removes entries, and a changed entry destroys the current map UI so a later view
 * update can rebuild it. The map UI is created lazily from the sea-map config prefab under the
 * canvas root, and DestroyMapUI also unregisters it from UIManager's city UI table. Help and
 * Repair entries hide and restore each other through isNeedShow, and pool spawn or despawn clears
 * every entry and disables the component.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TipPos : MonoBehaviour
{
    public Transform ui_MapUI;
	public UIMap com_MapUI;
	public LodUIMap lodUI;
	public Vector3 m_recordPos;
	public string m_curMapUIType = string.Empty;
    private Transform cachedTrans;
    private Vector3 UIoffset = new Vector3(0, 0.5f, 0);
	/// <summary>
	/// Holds one entry per key1, so a second Init with the same key1 overwrites the fields of the
	/// existing entry instead of adding a new one.
	/// </summary>
	Dictionary<string, MissionTipData> m_allMissionData;

	/// <summary>
	/// Creates the dictionary on first access, so every member can use it without a null check.
	/// </summary>
	private Dictionary<string, MissionTipData> allMissionData
	{
		get
		{
			if (null == m_allMissionData)
			{
				m_allMissionData = new Dictionary<string, MissionTipData>();
			}

			return m_allMissionData;
		}
	}
    /// <summary>
    /// Hooks the pool events when a PoolObject is present, so a reused instance starts with no
    /// entries, and caches the transform for per-frame use.
    /// </summary>
    void Awake()
    {
        PoolObject obj = GetComponent<PoolObject>();
        if (obj)
        {
            obj.Spawned += OnSpawn;
            obj.Despawned += OnDespawn;
        }

        cachedTrans = transform;
    }

    /// <summary>
    /// Does nothing while there is no main camera, because the Lua path converts this object's
    /// position to viewport coordinates through it.
    /// </summary>
    void LateUpdate()
    {
		if ( null != Camera.main )
		{
			// With no entries, any map UI that is still present is destroyed.
			if ( 0 == allMissionData.Count )
			{
				DestroyMapUI();
			}

			// Runs before the loop, so a Mission entry that an enabled Building entry overrides is
			// not drawn in this frame.
			CheckTipData();

			bool enable = false;
			double nowTimeMS = GameUtils.ServerTimeMSec;
			foreach ( MissionTipData cur_data in allMissionData.Values )
			{
				if ( cur_data.isAble )
				{
					// An end time of zero or less means the entry never expires. Otherwise the
					// entry is shown until the server clock passes the end time, and it then stays
					// off until Init enables it again.
					if ( 0.0d < cur_data.m_endTime )
					{
						if ( nowTimeMS <= cur_data.m_endTime )
						{
							enable = true;
							UpdateTipPosView( cur_data );
						}
						else
						{
							cur_data.isAble = false;
						}
					}
					else
					{
						enable = true;
						UpdateTipPosView( cur_data );
					}
				}
			}

			// Turns the component off when no entry was shown, so LateUpdate stops running until
			// Init adds an entry.
			enabled = enable;
		}
    }

    /// <summary>
    /// Returns the camera controller's scale value only while on the map and only when the
    /// controller exists, and 0 otherwise.
    /// </summary>
    private int GetScale()
    {
        int scale = 0;
        if (Loading.IsMap && null != MainCameraController.Instance)
        {
            scale = MainCameraController.Instance.GetScaleValue();
        }
        return scale;
    }

	/// <summary>
	/// Skips entries marked hidden, then picks a display path from key1, key2 and args, with any
	/// unlisted key1 going to Lua.
	/// </summary>
	void UpdateTipPosView(MissionTipData data)
	{
		if ( !data.isNeedShow )
		{
			return;
		}

		// Lists the args values that mark a building popup, and only the building branch below
		// reads this flag.
		bool isNeedHelp = data.m_args == "UnionDiamond" || data.m_args == "ShipFactoryIdleEFX" || data.m_args == "ActiveSignIn" || 
							data.m_args == "NewAllianceHelp" || data.m_args == "AllianceHelp" || data.m_args == "Case" ||  data.m_args == "Rewards" || 
							data.m_args == "Completed" || data.m_args == "NewAllianceBattle" || data.m_args == "New" || data.m_args == "Emergency" || 
							data.m_args == "NewAllianceRes" || data.m_args == "Remind" || data.m_args == "Research" || data.m_args == "StoreHouse" || 
							data.m_args == "UnionSupp" || data.m_args == "Repair" || data.m_args == "BuildEFXFree" || data.m_args == "EquipmentShopFree" || 
							data.m_args == "AllianceRally" || data.m_args == "OfficerGacha" || data.m_args == "Exchange" || data.m_args == "AllianceTreasure" || data.m_args == "AllianceTreaEmpty";

		// Mission or Building entries with args New that are not on a building, and the emoji,
		// progress bar, land pop and avatar kinds, use the map UI anchored to this transform.
		if ( ( ( data.m_key1 == "Mission" || data.m_key1 == "Building" ) && ( ( data.m_key2 != "Building" && ( data.m_args == "New" ) ) ) ) || 
			( ( data.m_key1 == "MissionEmoji" ) || ( data.m_key1 == "ProgressBar" ) || ( data.m_key1 == "LandPop" ) || (data.m_key1 == "MissionAvatar")) )
		{
			if ( null != ui_MapUI )
			{
				// Shows the map UI again only when the key1 kind changes, so the same kind is not
				// rebuilt on every frame.
				if ( data.m_key1 != m_curMapUIType )
				{
					m_curMapUIType = data.m_key1;
					ui_MapUI.GetComponent<UIMap>().ShowMapUI(data, allMissionData.Count, false);
				}

                // Scale and position come from the first matching component on this object, and
                // each branch lifts the UI by UIoffset times the UI's x scale. For example, an NPC
                // mesh scale of 2 with m_offY 0.5 gives (0.5 + 0.5) * 2, which puts the UI 2 units
                // above the transform.
                NPCPoint npcPoint;
                ForDemoFakeResources forDemo;
				MonsterPoint mp;
				if (GameUtils.TryGetComponent<NPCPoint>(cachedTrans, out npcPoint))
                {
                    ui_MapUI.localScale = npcPoint.mesh.transform.localScale;
                    ui_MapUI.position = cachedTrans.position + (UIoffset + new Vector3(0, data.m_offY, 0)) * ui_MapUI.localScale.x;
                }
                else if (GameUtils.TryGetComponent<ForDemoFakeResources>(cachedTrans, out forDemo))
                {
                    Vector3 outScale = forDemo.mesh.transform.localScale;
					// Triples the mesh x scale, so a mesh x scale of 0.5 gives a uniform UI scale
					// of 1.5.
					float scaleValue = 3.0f * outScale.x;
                    ui_MapUI.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
                    ui_MapUI.position = cachedTrans.position + UIoffset * ui_MapUI.localScale.x;
                }
				else if (GameUtils.TryGetComponent<MonsterPoint>(cachedTrans, out mp))
				{
					// Boat-creating monsters take their scale from the big monster model, and
					// other monsters fall back to the attacker info of an NPCBattle on the mesh.
					MonsterCreateBoats mcb = mp.mesh.GetComponent<MonsterCreateBoats>();
					if (mcb != null)
					{
						if (mcb.m_MonsterBig != null)
						{
							ui_MapUI.localScale = mcb.m_MonsterBig.transform.localScale;
							ui_MapUI.position = cachedTrans.position + UIoffset * ui_MapUI.localScale.x;
						}
					}
					else
					{
						NPCBattle npcBattle;
						if (GameUtils.TryGetComponent<NPCBattle>(mp.mesh, out npcBattle))
						{
							if (npcBattle.m_attackerInfo != null)
							{
								Vector3 localScale = npcBattle.m_attackerInfo.transform.localScale;
								// For example, an attacker x scale of 5 gives a UI scale of 2.
								float scale = localScale.x / 2.5f;
								ui_MapUI.localScale = new Vector3(scale, scale, scale);
								ui_MapUI.position = cachedTrans.position + UIoffset * ui_MapUI.localScale.x;
							}
						}
					}
				}
                else if (cachedTrans.GetComponent<MarchPos>() != null)
                {
					// Anchors the UI to the m_base object of MapCityZoomOverView rather than to
					// this transform, at 2.5 times the x scale of m_base.
					MapCityZoomOverView log = cachedTrans.GetComponent<MapCityZoomOverView>();
					Vector3 localScale = log.m_base.transform.localScale;
					float scale = 2.5f * localScale.x;
                    ui_MapUI.localScale = new Vector3(scale, scale, scale);
					ui_MapUI.position = log.m_base.transform.position + UIoffset * ui_MapUI.localScale.x;
                }
                else
                {
                    TreasurePoint tp;
                    if (GameUtils.TryGetComponent<TreasurePoint>(cachedTrans, out tp))
                    {
                        GameObject meshObj = tp.mesh;

                        float scale = 0.9f;
                        // Treasure points switch the UI type to oceanPoint and use a fixed scale
                        // of 0.9.
                        ui_MapUI.GetComponent<UIMap>().uiType = UIType.oceanPoint;
                        ui_MapUI.localScale = new Vector3(scale, scale, scale);
                        ui_MapUI.position = meshObj.transform.position + UIoffset * ui_MapUI.localScale.x;
                    }
                    else
                    {
                        MonsterPlaneControl mpc;
                        if (GameUtils.TryGetComponent<MonsterPlaneControl>(cachedTrans, out mpc))
                        {
                            ui_MapUI.localScale = cachedTrans.localScale;
                            ui_MapUI.position = cachedTrans.position + UIoffset * ui_MapUI.localScale.x;
                        }
                        else if (cachedTrans.GetComponent<LodTradePet>() != null)
                        {
                            // Trade pets use one eighth of this transform's scale.
                            ui_MapUI.localScale = cachedTrans.localScale / 8;
                            ui_MapUI.position = cachedTrans.position + UIoffset * ui_MapUI.localScale.x;
                        }
                        else if (cachedTrans.GetComponent<LodSupportResShip>() != null)
                        {
                            ui_MapUI.localScale = cachedTrans.localScale;
                            ui_MapUI.position = cachedTrans.position + UIoffset * ui_MapUI.localScale.x;
                        }
                    }
				}
			}
			else
			{
				// When there is no map UI yet, instantiates the configured prefab under the canvas
				// root, tags it tipPos and binds it to this transform.
				GameObject obj = GameObject.Instantiate(SeaMapConfig.GetInstance().uiMap) as GameObject;
				ui_MapUI = obj.transform;
				ui_MapUI.SetParent(UIManager.GetInstance().GetCanvasRoot().transform);

				UIMap map = ui_MapUI.GetComponent<UIMap>();
                map.uiType = UIType.tipPos;
				map.ShowMapUI(data, allMissionData.Count, false);
				map.targetTransform = cachedTrans;
				com_MapUI = map;
                // A march progress bar becomes marchProgressBar and asks for a one-time LOD
                // update. It then recurses once, and since ui_MapUI is now set, that call takes
                // the positioning path and places the bar in the same frame.
                if (data.m_key1 == "ProgressBar" && data.m_key2 == "MarchTroop")
                {
					map.uiType = UIType.marchProgressBar;
                    lodUI = ui_MapUI.GetComponent<LodUIMap>();
                    if (lodUI != null)
                    {
                        lodUI.isNeedUpdateOnce = true;
                    }
                    UpdateTipPosView(data);
                }
			}
		}
		else if ( ( data.m_key1 == "Mission" || data.m_key1 == "Building" || data.m_key1 == "RepairEFX" ) && data.m_key2 == "Building" && isNeedHelp )
		{
			// Every args value except Repair first hides a visible Help entry, which also destroys
			// the map UI, before UIManager handles the building popup.
			if ( data.m_args != "Repair" )
			{
				CloseUnionHelp();
			}

			if ( ui_MapUI )
			{
				// Adds m_offY after scaling here, whereas the NPC branch above scales m_offY
				// together with UIoffset.
				ui_MapUI.position = cachedTrans.position + UIoffset * ui_MapUI.localScale.x + new Vector3(0, data.m_offY, 0);
			}

			UIManager.GetInstance().HandleCityPop( data, this );
		}
        else if (data.m_key1 == "BattleChapter" || data.m_key1 == "RepairTitan" || data.m_key1 == "RepairTitanProgress")
        {
            UIManager.GetInstance().HandleCityCustomBuildPop(data, this);
        }
        else if (data.m_key1 == "UnknowMapPoint")
        {
            UIManager.GetInstance().HandleUnknowMapPointPop(data, this);
        }
        else if (data.m_key1 == "Pet")
        {
            UIManager.GetInstance().HandleCityPetPop(data, this);
        }
        else if (data.m_key1 == "PetBuild")
        {
            UIManager.GetInstance().HandleCityCustomBuildPop(data, this);
        }
        else if (data.m_key1 == "ScoutBuilding")
        {
            // Scouting hides a visible Help entry in the same way before its popup is handled.
            CloseUnionHelp();
            UIManager.GetInstance().HandleScoutCityPop(data, this);
        }
        else if (data.m_key1 == "Help")
        {
            // Hides a Mission entry with args Repair before the alliance help popup is handled,
            // and Init calls ShowRepair to restore it when Help is cleared.
            CloseRepair();

            UIManager.GetInstance().HandleAllianceHelpPop(data, this);
        }
		else
		{
			// Forwards the entry to Lua with viewport coordinates, which run from 0 to 1 across
			// the screen, plus the map scale, args and database id. Nothing happens when no Lua
			// function is registered.
			Vector3 pos = Camera.main.WorldToViewportPoint(cachedTrans.position);
            var func = LuaMessageWrapper.Instance.GetLuaFunction<LuaUpdateTipPosView>(LuaMessageID.UpdateTipPosView);
            if (func != null) func.Invoke(data.m_key1, data.m_key2, pos.x, pos.y, GetScale(), data.m_args, data.m_dbID);
		}
	}

	/// <summary>
	/// When isAlbe is true, adds or overwrites the entry for key1, converting args with
	/// ConverCharArrayToUnicode before the change check. When isAlbe is false, removes the entry
	/// for key1, or every entry when key1 is empty.
	/// </summary>
	public void Init( bool isAlbe, string key1, string key2, string args, double dbID, double endTime = 0.0d, float offY = 0.0f, string extraArg = null, double startTime = 0.0d, bool isCreatImmediately = false, bool isShowPBDebuff = false)
	{
		if ( isAlbe )
		{
			args = GameUtils.ConverCharArrayToUnicode(args);
			MissionTipData cur_miss_data;
			if ( allMissionData.TryGetValue( key1, out cur_miss_data ) )
			{
				// Any changed field destroys the current map UI so it is rebuilt from the new
				// data, while an identical repeat call keeps the existing UI.
				if ( isDataChanged( cur_miss_data, isAlbe, key1, key2, args, dbID, endTime, offY, extraArg, startTime ) )
				{
					DestroyMapUI();
				}

				// Leaves isNeedShow unchanged on an existing entry, so a Help entry hidden by
				// CloseUnionHelp stays hidden after an update.
				cur_miss_data.isAble = isAlbe;
				cur_miss_data.m_key1 = key1;
				cur_miss_data.m_key2 = key2;
				cur_miss_data.m_args = args;
				cur_miss_data.m_endTime = endTime;
				cur_miss_data.m_dbID = dbID;
				cur_miss_data.m_offY = offY;
				cur_miss_data.m_extraArg = extraArg;
				cur_miss_data.m_startTime = startTime;
				cur_miss_data.isShowPBDebuff = isShowPBDebuff;
			}
			else
			{
				cur_miss_data = new MissionTipData();
				cur_miss_data.isAble = isAlbe;
				cur_miss_data.m_key1 = key1;
				cur_miss_data.m_key2 = key2;
				cur_miss_data.m_args = args;
				cur_miss_data.m_endTime = endTime;
				cur_miss_data.m_dbID = dbID;
				cur_miss_data.m_offY = offY;
				cur_miss_data.m_extraArg = extraArg;
				cur_miss_data.m_startTime = startTime;
				cur_miss_data.isShowPBDebuff = isShowPBDebuff;
				cur_miss_data.isNeedShow = true;
				allMissionData.Add( key1, cur_miss_data );
			}

			// Lets the caller build the view at once instead of waiting for the next LateUpdate.
			if ( isCreatImmediately )
			{
				UpdateTipPosView( cur_miss_data );
			}
		}
		else
		{
			if ( string.Empty == key1 )
			{
				ClearAllMissionData();
			}
			else
			{
				ClearMissionDataByKey1( key1 );
			}

            // Removing the last entry, or the Help entry, drops the map UI and restores a hidden
            // Repair tip. When other entries remain, a Help entry among them is marked visible
            // again.
            if (allMissionData.Count == 0 || "Help" == key1)
            {
                DestroyMapUI();
                ShowRepair();
            }
            else if (allMissionData.Count != 0)
            {
                ShowUnionHelp();
            }
        }

		// An add turns the component on, while a removal leaves it as it is and LateUpdate turns
		// it off once nothing is shown.
		enabled = isAlbe ? true : enabled;
	}

	/// <summary>
	/// Removes only the entry and, unlike ClearAllMissionData, leaves the map UI in place.
	/// </summary>
	public void ClearMissionDataByKey1(string key1)
	{
		allMissionData.Remove(key1);
	}

	public void ClearAllMissionData()
	{
		allMissionData.Clear();
        DestroyMapUI();
    }

	/// <summary>
	/// When both Building and Mission entries exist and Building is enabled, disables Mission, and
	/// Mission stays off until Init sets it again.
	/// </summary>
	void CheckTipData()
	{
		MissionTipData building_data;
		MissionTipData mission_data;
		if ( allMissionData.TryGetValue( "Building", out building_data ) && allMissionData.TryGetValue( "Mission", out mission_data ) )
		{
			if ( building_data.isAble )
			{
				mission_data.isAble = false;
			}
		}
	}

	/// <summary>
	/// Stores the new end time and restarts the cooldown only while a map UI exists, so a later
	/// call with the same value can still apply it.
	/// </summary>
	public void UpdateEndTime(string key1, double endTime)
	{
		MissionTipData cur_data;
		if ( allMissionData.TryGetValue( key1, out cur_data ) )
		{
			if ( endTime != cur_data.m_endTime )
			{
				if ( null != ui_MapUI )
				{
					cur_data.m_endTime = endTime;
					ui_MapUI.GetComponent<UIMap>().StartCoolDown( cur_data.m_startTime, cur_data.m_endTime );
				}
			}
		}
	}

    /// <summary>
    /// Uses the same pattern: the stored flag changes only when a map UI exists to receive it.
    /// </summary>
    public void UpdateShowDebuff(string key1, bool show)
    {
        MissionTipData cur_data;
        if (allMissionData.TryGetValue(key1, out cur_data))
        {
            if (show != cur_data.isShowPBDebuff)
            {
                if (null != ui_MapUI)
                {
                    cur_data.isShowPBDebuff = show;
                    ui_MapUI.GetComponent<UIMap>().SetPBDebuff(show);
                }
            }
        }
    }

    public void UpdateArgs(string key1, string args)
    {
        MissionTipData cur_data;
        if (allMissionData.TryGetValue(key1, out cur_data))
        {
            if (args != cur_data.m_args)
            {
                if (null != ui_MapUI)
                {
                    cur_data.m_args = args;
                    string[] tmpReqDifType = cur_data.m_args.Split('\u0002');
                    int difType = int.Parse(tmpReqDifType[1]);
                    ui_MapUI.GetComponent<UIMap>().UpdateMarchBg(difType);
                }
            }
        }
    }

	/// <summary>
	/// Only the first hide destroys the map UI, and repeated calls do nothing while the Help entry
	/// is already hidden.
	/// </summary>
	public void CloseUnionHelp()
	{
		MissionTipData cur_data;
		if ( allMissionData.TryGetValue( "Help", out cur_data ) )
		{
			if ( cur_data.isNeedShow )
			{
				cur_data.isNeedShow = false;
                DestroyMapUI();
            }
		}
	}

    /// <summary>
    /// Destroys the current map UI before marking Help visible, even when Help was already visible.
    /// </summary>
    public void ShowUnionHelp()
    {
        MissionTipData cur_data;
        if (allMissionData.TryGetValue("Help", out cur_data))
        {
            DestroyMapUI();
            cur_data.isNeedShow = true;
        }
    }

    /// <summary>
    /// Repair tips are stored under the Mission key with args Repair, and other Mission entries are
    /// left untouched.
    /// </summary>
    public void CloseRepair()
    {
        MissionTipData cur_data;
        if (allMissionData.TryGetValue("Mission", out cur_data))
        {
            if (cur_data.m_args == "Repair")
            {
                if (cur_data.isNeedShow)
                {
                    cur_data.isNeedShow = false;
                    DestroyMapUI();
                }
            }
        }
    }

    public void ShowRepair()
    {
        MissionTipData cur_data;
        if (allMissionData.TryGetValue("Mission", out cur_data))
        {
            if (cur_data.m_args == "Repair")
            {
                DestroyMapUI();
                cur_data.isNeedShow = true;
            }
        }
    }

    public void Reset()
    {
        ClearAllMissionData();
    }

    /// <summary>
    /// Disables the component and clears every entry, which also destroys any map UI.
    /// </summary>
    public void OnSpawn(object sender, System.EventArgs e)
	{
        enabled = false;
        ClearAllMissionData();
    }

    /// <summary>
    /// Applies the same reset when the object returns to the pool.
    /// </summary>
    public void OnDespawn(object sender, System.EventArgs e)
	{
        enabled = false;
        ClearAllMissionData();

    }
	/// <summary>
	/// Checks only the first key found, in the order Mission, Building, Help. For example, with a
	/// Mission entry whose args are Rewards plus a Help entry with AllianceHelp, it returns true
	/// without looking at Help.
	/// </summary>
	public bool notEFX()
	{
		MissionTipData cur_data;
		if(allMissionData.TryGetValue("Mission", out cur_data))
		{
			string _tmp = cur_data.m_args;
			if( _tmp == "EFX3" || _tmp == "EFX4" || _tmp == "EFX5" || _tmp == "New" || _tmp == "ShipFactoryIdleEFX" || _tmp == "StoreHouse" || _tmp == "Repair")
			{
				return false;
			}
		}
		else if(allMissionData.TryGetValue("Building", out cur_data))
		{
			string _tmp = cur_data.m_args;
			if( _tmp == "EFX3" || _tmp == "EFX4" || _tmp == "EFX5" )
			{
				return false;
			}
		}
		else if(allMissionData.TryGetValue("Help", out cur_data))
		{
			string _tmp = cur_data.m_args;
			if( _tmp == "AllianceHelp")
			{
				return false;
			}
		}

		return true;
	}

	public bool isUnionHelp()
	{
		MissionTipData cur_data;
		if(allMissionData.TryGetValue("Help", out cur_data))
		{
			string _tmp = cur_data.m_args;
			if( _tmp == "AllianceHelp")
			{
				return true;
			}
		}

		return false;
	}


    /// <summary>
    /// Before destroying the UI, removes its building database id from UIManager's CityUITrans
    /// table, so the table keeps no entry for the destroyed object.
    /// </summary>
    public void DestroyMapUI()
    {
        if (ui_MapUI != null)
        {
            UICity city = ui_MapUI.GetComponent<UICity>();
            if (city != null && UIManager.GetInstance().CityUITrans.ContainsKey(city.buildingDbid))
            {
                UIManager.GetInstance().CityUITrans.Remove(city.buildingDbid);
            }
            Destroy(ui_MapUI.gameObject);
            ui_MapUI = null;
        }
    }

	/// <summary>
	/// Compares every stored field except isShowPBDebuff and isNeedShow, so an entry that was
	/// disabled and is re-enabled by Init counts as changed.
	/// </summary>
	private bool isDataChanged( MissionTipData data, bool isAlbe, string key1, string key2, string args, double dbID, double endTime = 0.0d, float offY = 0.0f, string extraArg = null, double startTime = 0.0d )
	{
		return ( data.isAble != isAlbe || data.m_key1 != key1 || data.m_key2 != key2 || data.m_args != args || data.m_endTime != endTime || data.m_dbID != dbID || data.m_offY != offY || data.m_extraArg != extraArg || data.m_startTime != startTime );
	}

	/// <summary>
	/// Runs one LateUpdate pass at once, even while the component is disabled.
	/// </summary>
	public void SetUpdate()
	{
		LateUpdate();
	}

	/// <summary>
	/// Returns true only when the entry for key1 exists, its key2 matches and it is enabled,
	/// without considering isNeedShow.
	/// </summary>
	public bool IsKeyEnable( string key1, string key2 )
	{
		MissionTipData cur_miss_data;
		return ( allMissionData.TryGetValue(key1, out cur_miss_data) && cur_miss_data.m_key2 == key2 && cur_miss_data.isAble );
	}

}
