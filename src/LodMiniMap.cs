/*
 * Coordinates the switch between the world map and the minimap as camera zoom changes. Each
 * LodUpdate runs a series of independent threshold checks. The 176 crossing swaps camera culling,
 * clear flags, troop visibility and island roots. Bands such as 120..140, 75..95 and 65..140 set
 * alpha at their edges on a crossing and interpolate inside. Other thresholds send Lua messages,
 * rebuild camera buffers and toggle UI roots. Most minimap-side steps are gated on
 * WorldMapMgr.hasEnterGame, and the Get* helpers turn a zoom level into the alpha and scale values
 * those steps apply.
 */
using UnityEngine;

public class LodMiniMap : LodControlBase
{
    #region public
    public const float k_MiniMapAreaLod = 80f;//迷你地图在80的高度一次更新区域和迷雾
    public const float k_MiniMapPreUpdateLod = 180f;//进行更新的预处理
    public const float k_MiniMapLod = 176f;//迷你地图的进入切换点，高于这里进入oneMap,低于这里进入miniMap

    public const float k_MiniMapUpdateOceanLod = 140f;//迷你地图调用ocean计算的位置

    public const float k_MiniMapAreaMaxLod = 140f;//迷你地图的云loding
    public const float k_MiniMapAreaMinLod = 120f;

    public const float k_MiniMapIconMaxLod = 140f;//迷你地图的icon
    public const float k_MiniMapIconMinLod = 50f;

    public const float k_MiniMapIslandMaxLod = 95f;          	//迷你地图的地形拉伸
    public const float k_MiniMapIslandMinLod = 75f;


    public const float k_MiniMapAreaNameMaxLod = 95f;//迷你地图的区域名称
    public const float k_MiniMapAreaNameMinLod = 75f;

    public const float k_MiniMapCloudMaxLod = 140f;//迷你地图的云
    public const float k_MiniMapCloudMinLod = 65f;

    public const float k_CityBuildingHideLod = 310f;//城市建筑隐藏的高度

    public const float k_FortressHideMinimapLod = 176f;//迷你地图上城堡显示隐藏的高度

    public const float k_SpecialBattleCanvasHideLodMax = 193.5f; 	//特殊行军战斗隐藏的高度

    public const float k_ShowMiniMapBaseLodForceClose = 186f; 	//爱心和头像预设的关闭的时候的高度（就不判断onlod开头的函数），让全局的bar和头像强制关闭
    public const float k_ShowMiniMapBaseLodMin = 176f; 	//爱心和头像预设的显示隐藏的临界高度，统一管理
    public const float k_ShowMiniMapBaseLodMinLevel2 = 170f; 	//爱心和头像预设的只显示头像的临界高度，统一管理
    public const float k_ShowMiniMapBaseLodMinLevel3 = 160f; 	//切换到camera渲染3d物体的临界高度，统一管理
    public const float k_ShowMiniMapBaseLodMinLevel4 = 105f; 	//切换到ocean补齐buffer的临界高度，统一管理
    public const float k_ShowMiniMapBaseLodMinLevel5 = 10f; 	//切换到MAP之后bg显示隐藏  统一处理

    public Color colorMap;
    public Color colorMiniMap;
    #endregion

    #region private
    private float scaleOneHeight = 480f; 	//城市建筑图形的大小变化,为避免在lod track中无限次数运算，直接取值
    #endregion

    #region MonoBehaviour Functions
    void Awake()
    {
        // Registers the 480 height so GetMenuberIconScale can read its entry from the camera scale
        // table.
        CameraUtils.Instance.AddDisToScaleDic(scaleOneHeight);
    }
    void Start()
    {
        // The object stays inactive from Start until the first LodUpdate switches it back on.
        this.gameObject.SetActive(false);
        base.Start();
    }

    #endregion

    #region public functions

    //计算最新的sprite透明度数值
    public float GetAlpha(LodInfo newInfo)
    {
        // One minus Limit01 of flod over the 120..140 band; LodUpdate applies it only inside that
        // band and sets 1 below it and 0 at or above it on crossings.
        return 1F - CameraUtils.Instance.Limit01(newInfo.flod, k_MiniMapAreaMinLod,
                                                                   k_MiniMapAreaMaxLod);
    }
    //计算最新的地形透明度数值
    public float GetIslandAlpha(LodInfo newInfo)
    {
        // LodUpdate passes one minus this value, so the island alpha it applies is the Limit01
        // value over 75..95 itself.
        return 1f - CameraUtils.Instance.Limit01(newInfo.flod, k_MiniMapIslandMinLod,
                                                                k_MiniMapIslandMaxLod);
    }
    //计算最新的区域名称的数值
    public float GetAreaNameAlpha(LodInfo newInfo)
    {
        // Scales the 30/255 maximum by one minus Limit01 over 75..95, matching the 30/255 and 0
        // values that LodUpdate sets outside the band.
        return (30 / 255f) - CameraUtils.Instance.Limit01(newInfo.flod, k_MiniMapAreaNameMinLod,
                                                                    k_MiniMapAreaNameMaxLod) * 30 / 255 ;
    }
    //计算minimap背景的透明度
    public float GetMiniMapBGAlpha(LodInfo newInfo)
    {        
        // The band runs from 10 up to the 176 map switch.
        return 1f - CameraUtils.Instance.Limit01(newInfo.flod, k_ShowMiniMapBaseLodMinLevel5,
                                                                k_MiniMapLod);
    }
    
	//计算最新的云的数值
	public float GetCloudAlpha(LodInfo newInfo)
	{		
		return 1F - CameraUtils.Instance.Limit01(newInfo.flod, k_MiniMapCloudMinLod,
		                                                 k_MiniMapCloudMaxLod);		
	}

    //计算最新的大小数值
    public float GetIconScale(LodInfo newInfo)
    {
        // Lerps between 0.1 and 1 over the 50..176 range, with the larger end taken when Limit01
        // yields 0.
        float scale = Mathf.Lerp(0.1f,1, 1- CameraUtils.Instance.Limit01(newInfo.flod, k_MiniMapIconMinLod,
                                                            k_MiniMapLod));
        return scale;
    }
    public float GetMenuberIconScale(LodInfo newInfo)
    {
        float oriScale = 1f;
        float minScale = 0.15f;

        float scale = CameraUtils.Instance.GetScaleFromDic(scaleOneHeight);
        // v reduces to 1/0.15, about 6.67. Closer than that, the table scale is only capped at 1;
        // farther away, it is multiplied by 0.15. For example, a table scale of 4 at distance 100
        // gives 0.6.
        float v = k_ShowMiniMapBaseLodMinLevel5 * oriScale * oriScale / minScale / k_ShowMiniMapBaseLodMinLevel5;
        // CameraCtr is null-checked; a missing controller takes the farther-away branch.
        if (CameraUtils.Instance.CameraCtr && CameraUtils.Instance.CameraCtr.curCameraDis < v)
        {
            if (scale > oriScale)
            {
                scale = oriScale;
            }
        }
        else
        {
            scale = scale * minScale / oriScale;
        }
        // The final cap keeps the result at or below 1 in both branches.
        return scale > oriScale ? oriScale : scale;
    }
    public float GetIconAlpha(LodInfo newInfo)
    {
        return 1f;
    }

    #endregion

    #region override
    public override void LodUpdate(LodInfo oldInfo, LodInfo newInfo)
    {
        // Reactivates the object hidden in Start on every call.
        this.gameObject.SetActive(true);

        var changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapLod);
        // At the 176 crossing, reaching 176 or higher switches to the world map: ocean buffer,
        // default culling, solid background colour, troops shown and island roots on. Going below
        // switches to minimap culling, depth-only clear, minimap islands on and troops hidden.
        if (changed)
        {
            if (newInfo.flod >= k_MiniMapLod) // 到大地图
            {
			    LuaMessageMgr.SendMessage( "MiniMapEnterMap", string.Empty );
                // Camera buffers are rebuilt only after the game has been entered.
                if (WorldMapMgr.getInstance().hasEnterGame)
                {
                    CameraUtils.Instance.UpdateOceanBuffer(CameraUtils.Instance.CameraCtr);
                }
                CameraUtils.Instance.CameraCtr.curMenuState = EMenuState.Map;
                CameraUtils.Instance.SetCameraCull(ECameraCullState.Default);
                CameraUtils.Instance.mainCamera.clearFlags = CameraClearFlags.SolidColor;
                CameraUtils.Instance.mainCamera.backgroundColor = colorMap;
                if (NewMiniMapMgr.Instance.heroIcon != null)
                {
                    // The hero icon is refreshed on both sides of the switch.
                    NewMiniMapMgr.Instance.heroIcon.GetComponent<MiniMapCity>().SetHeroIcon();
                }
                NewMiniMapMgr.Instance.SetIslandVisible(false);
                GameUtils.TrySetAcitve(TerrainManager.getInstance().m_islandRootObj, true);
                WorldMapMgr.getInstance().ShowAllTroops();
                WorldMapMgr.getInstance().ShowAllBattleTroops();
            }
            else
            {
			    LuaMessageMgr.SendMessage( "MapEnterMiniMap", string.Empty );
                NewMiniMapMgr.Instance.RefreshMiniMapIcon();
                if (WorldMapMgr.getInstance().hasEnterGame)
                {
                    CameraUtils.Instance.UpdateMiniMapBuffer(CameraUtils.Instance.CameraCtr);
                }
                CameraUtils.Instance.CameraCtr.curMenuState = EMenuState.MiniMap;
                CameraUtils.Instance.SetCameraCull(ECameraCullState.MiniMap);
                CameraUtils.Instance.mainCamera.clearFlags = CameraClearFlags.Depth;
                if (NewMiniMapMgr.Instance.heroIcon != null)
                {
                    NewMiniMapMgr.Instance.heroIcon.GetComponent<MiniMapCity>().SetHeroIcon();
                }
                NewMiniMapMgr.Instance.SetIslandVisible(true);
                GameUtils.TrySetAcitve(TerrainManager.getInstance().m_islandRootObj, false);
                WorldMapMgr.getInstance().HideAllTroops();
                WorldMapMgr.getInstance().HideAllBattleTroops();
            }
        }

        changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapPreUpdateLod);
        // Sent only when the zoom moves down to 180 or below, ahead of the 176 switch.
        if (changed && newInfo.flod <= k_MiniMapPreUpdateLod)
        {
		    LuaMessageMgr.SendMessage( "CS_SynMiniMap", string.Empty );
        }

        // Once a zoom with the area flag set reaches 80 or higher, the flag is cleared so this
        // ends the area zoom once. It stops the camera and clears the area selection, icon and
        // cloud.
        if (WorldMapMgr.bIsZoomMiniMapArea)
        {
            changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapAreaLod);
            if (changed && newInfo.flod >= k_MiniMapAreaLod)
            {
                WorldMapMgr.bIsZoomMiniMapArea = false;

                LuaMessageMgr.SendMessage("ShowCloud", string.Empty);
                LuaMessageMgr.SendMessage("SetMiniMapZoomEnd", string.Empty);

                CameraUtils.Instance.StopCamera();
                NewMiniMapMgr.Instance.ClearSelectArea();
                WorldMapMgr.bIsInSelectAreaPhaseFlag = false;
                NewMiniMapMgr.Instance.RemoveAreaIcon();
                NewMiniMapMgr.Instance.SetMiniMapCloudShow(false);
            }
        }

        changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapAreaMinLod)
            || CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapAreaMaxLod);
        // On a crossing of either 120..140 edge, alpha snaps to 1 below the band and 0 at or above
        // it, so a zoom that jumps over the band still lands on an end value.
        if (changed)
        {
            if (newInfo.flod < k_MiniMapAreaMinLod)
            {
                NewMiniMapMgr.Instance.SetAlpha(1);
            }
            else if (newInfo.flod >= k_MiniMapAreaMaxLod)
            {
                NewMiniMapMgr.Instance.SetAlpha(0);
            }
        }

        // Inside the band the alpha follows GetAlpha on every update.
        if (newInfo.flod >= k_MiniMapAreaMinLod && newInfo.flod < k_MiniMapAreaMaxLod)
        {
            NewMiniMapMgr.Instance.SetAlpha(GetAlpha(newInfo));
            NewMiniMapMgr.Instance.SetAlpha(GetAlpha(newInfo));
        }


        // Inside 75..95 the island alpha is updated on each call; the edge cases below also toggle
        // island visibility.
        if (newInfo.flod >= k_MiniMapIslandMinLod && newInfo.flod < k_MiniMapIslandMaxLod)
        {
            NewMiniMapMgr.Instance.SetMiniMapIslandAlpha(1 - GetIslandAlpha(newInfo));
        }

        changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapIslandMinLod)
            || CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapIslandMaxLod);

        if (changed)
        {
            if (newInfo.flod < k_MiniMapIslandMinLod)
            {               
                NewMiniMapMgr.Instance.SetMiniMapIslandAlpha(0);
                NewMiniMapMgr.Instance.SetIslandVisible(false);
            }
            else if (newInfo.flod >= k_MiniMapIslandMinLod && newInfo.flod <= k_MiniMapIslandMaxLod)
            {
                NewMiniMapMgr.Instance.SetIslandVisible(true);
            }
            else if (newInfo.flod > k_MiniMapIslandMaxLod)
            {               
                NewMiniMapMgr.Instance.SetMiniMapIslandAlpha(1);
            }
        }

        changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapCloudMinLod)
            || CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapCloudMaxLod);

        if (changed)
        {
            // Cloud alpha is 1 below 65 and 0 at or above 140, with GetCloudAlpha in between.
            if (newInfo.flod < k_MiniMapCloudMinLod)
            {
                NewMiniMapMgr.Instance.SetMiniMapCloudAlpha(1);
            }
            else if (newInfo.flod >= k_MiniMapCloudMaxLod)
            {
                NewMiniMapMgr.Instance.SetMiniMapCloudAlpha(0);
            }
        }

        if (newInfo.flod >= k_MiniMapCloudMinLod && newInfo.flod < k_MiniMapCloudMaxLod)
        {
            NewMiniMapMgr.Instance.SetMiniMapCloudAlpha(GetCloudAlpha(newInfo));
        }
        
        // Background alpha is recomputed on every update from 10 up to just below 176.
        if (newInfo.flod >= k_ShowMiniMapBaseLodMinLevel5 && newInfo.flod < k_MiniMapLod)
        {
            NewMiniMapMgr.Instance.SetMiniMapBGAlpha(GetMiniMapBGAlpha(newInfo));
        }

        changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_ShowMiniMapBaseLodForceClose);
        // Only a move above 186 after entering the game closes the point root and hides icons; the
        // 176 crossing below shows or hides icons again.
        if (changed && WorldMapMgr.getInstance().hasEnterGame && newInfo.flod > k_ShowMiniMapBaseLodForceClose)
        {
            MiniMapMgr.Instance.pointRoot.SetActive(false);
            MiniMapMgr.Instance.HideIcon(true);
        }

        changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapLod);
        if (changed && WorldMapMgr.getInstance().hasEnterGame)
        {
            // The minimap UI, camera background and city parent are active at 176 or below.
            NewMiniMapMgr.Instance.m_miniMapUI.SetActive(newInfo.flod <= k_MiniMapLod);
            NewMiniMapMgr.Instance.m_miniMapCameraBg.SetActive(newInfo.flod <= k_MiniMapLod);
            MiniMapMgr.Instance.realMapCityParent.SetActive(newInfo.flod <= k_MiniMapLod);

            if (newInfo.flod >= k_MiniMapLod)
            {
                MiniMapMgr.Instance.HideIcon(false);
            }
            else
            {
                MiniMapMgr.Instance.ShowIcon(false);
            }
        }

        changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_ShowMiniMapBaseLodMinLevel3)
            || CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_ShowMiniMapBaseLodMinLevel4);

        // Crossing 160 or 105 while on the minimap side rebuilds the minimap buffer.
        if (changed && newInfo.flod < k_MiniMapLod && WorldMapMgr.getInstance().hasEnterGame)
        {
            CameraUtils.Instance.UpdateMiniMapBuffer(CameraUtils.Instance.CameraCtr);
        }

        changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_ShowMiniMapBaseLodMinLevel3);

        if (changed && WorldMapMgr.getInstance().hasEnterGame)
        {
            // Below 160 this sends CS_SynMiniMapLevel3 and shows icons; the switch layer and BG
            // stage are active at 160 or below.
            if (newInfo.flod < k_ShowMiniMapBaseLodMinLevel3)
            {
			    LuaMessageMgr.SendMessage("CS_SynMiniMapLevel3", string.Empty);
                MiniMapMgr.Instance.ShowIcon(true);
            }
            if (newInfo.flod < k_MiniMapLod)
            {
                CameraUtils.Instance.SetCameraCull(ECameraCullState.MiniMap);
            }
            NewMiniMapMgr.Instance.switcherCom.ShowSwitchLayer(newInfo.flod <= k_ShowMiniMapBaseLodMinLevel3);
            NewMiniMapMgr.Instance.m_miniMapBGStage.SetActive(newInfo.flod <= k_ShowMiniMapBaseLodMinLevel3);
        }

        // Icon scaling and the camera view outline run on every update below 176 once the game has
        // been entered; the map side does nothing here.
        if (newInfo.flod >= k_MiniMapLod)
        {
        }
        else if (WorldMapMgr.getInstance().hasEnterGame)
        {
            MiniMapMgr.Instance.DrawCameraView();
            NewMiniMapMgr.Instance.SetIconScale(GetIconScale(newInfo));
            MiniMapMgr.Instance.SetIconScale(MiniMapMgr.GetNewIconScale(newInfo));
            NewMiniMapMgr.Instance.SetTowerIconScale(MiniMapMgr.GetNewIconScale(newInfo));
            NewMiniMapMgr.Instance.SetMiniMapCTowerIconAlpha(GetIconAlpha(newInfo));
        }

        changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_CityBuildingHideLod);
        if (changed)
        {
            // Below 310 scout selection is disabled, birds are removed and ViewZoomOut is sent; at
            // or above 310 the reverse happens, with ViewZoomIn.
            if (newInfo.flod < k_CityBuildingHideLod)
            {
                CityBuildingMgr.getInstance().m_enableScoutSelectBuilding = false;
                CityBuildingMgr.getInstance().DeleteBird();
			    LuaMessageMgr.SendMessage( "ViewZoomOut", string.Empty );
            }
            else
            {
                CityBuildingMgr.getInstance().m_enableScoutSelectBuilding = true;
                CityBuildingMgr.getInstance().AddBirdByFourPlace();
			    LuaMessageMgr.SendMessage( "ViewZoomIn", string.Empty );
            }
        }

        // Area-name alpha is left alone during the area selection phase; otherwise it is 30/255
        // below 75, 0 at or above 95, and GetAreaNameAlpha in between.
        if (!WorldMapMgr.bIsInSelectAreaPhaseFlag)
        {
            changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapAreaNameMinLod)
                || CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapAreaNameMaxLod);
            if (changed)
            {
                if (newInfo.flod < k_MiniMapAreaNameMinLod)
                {
                    
                   NewMiniMapMgr.Instance.SetAreaNameAlpha(30 / 255f);
                }
                else if (newInfo.flod >= k_MiniMapAreaNameMaxLod)
                {
                   NewMiniMapMgr.Instance.SetAreaNameAlpha(0);                  
                }
            }

            if (newInfo.flod >= k_MiniMapAreaNameMinLod && newInfo.flod < k_MiniMapAreaNameMaxLod)
            {
                NewMiniMapMgr.Instance.SetAreaNameAlpha(GetAreaNameAlpha(newInfo));
            }
        }

        changed = CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_SpecialBattleCanvasHideLodMax)
            ||CameraUtils.Instance.IsLodChanged(oldInfo, newInfo, k_MiniMapLod);

        if (changed)
        {
            GameObject tmpUIHighContainer = UIManager.GetInstance().GetTroopBattleInfoHighBarRoot();
            GameObject tmpUIContainer = UIManager.GetInstance().GetTroopBattleInfoBarRoot();

            // Below 176 both battle bar roots are hidden; otherwise the normal root is shown, and
            // the high root only up to 193.5.
            if (newInfo.flod < k_MiniMapLod)
            {
                tmpUIHighContainer.SetActive(false);
                tmpUIContainer.SetActive(false);
            }
            else
            {
                tmpUIContainer.SetActive(true);
                tmpUIHighContainer.SetActive(newInfo.flod <= k_SpecialBattleCanvasHideLodMax);
            }
        }

    }
    #endregion
}
