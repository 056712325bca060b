using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The home city's jobs (gacha, sound, main-ship equipment, pets, heroes, city layout), each
    /// run from Lua in the started example.
    /// </summary>
    public class CityTests
    {
        /// <summary>
        /// Starts the example (swf2D up to DataLoadingDone), runs check, then unloads the scene.
        /// </summary>
        static void WithStartedGame(Action check)
        {
            TextWriter oldOut = Console.Out;
            StringWriter o = new StringWriter();
            Console.SetOut(o);
            bool done;
            // A fresh process: the last run's scene (and the GameUtils kept across scene loads) is
            // gone, so the next GameUtils is the first again and hosts CoroutineMgr's coroutines.
            typeof(GameUtils).GetField("isFirstInit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
            // Resources read the repository's data/Resources (other tests point it elsewhere).
            Resources.RootPath = null;
            try
            {
                Example.Program.SetPaths(Example.Program.FindRepoRoot());
                Example.Program.BuildScene();
                done = Example.Program.RunUntil(() => Loading.isLoadingDataDone, 600);
            }
            finally
            {
                Console.SetOut(oldOut);
            }
            try
            {
                Assert.True(done, o.ToString());
                check();
            }
            finally
            {
                Example.Program.Stop();
            }
        }

        static object[] Lua(string chunk)
        {
            return swf2D.xLuaEnv.DoString(chunk);
        }

        static T LuaGlobal<T>(string path)
        {
            return swf2D.xLuaEnv.Global.GetInPath<T>(path);
        }

        /// <summary>
        /// After the own city's pops (example/citypops.lua): the pops, the map flags and the own city's building grid and
        /// its tile origin on the map stay with the program, so the next test starts afresh.
        /// </summary>
        static void LeaveOwnCityPops()
        {
            UIManager.GetInstance().CityUITrans.Clear();
            Loading.IsMap = false;
            WorldMapMgr.getInstance().hasEnterGame = false;
            typeof(CityBuildingMgr).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            CityTileConfig.TileStartX = 0;
            CityTileConfig.TileStartY = 0;
        }

        [Fact]
        public void GachaDrawPlaysAndReturnsToIdleWithLuaToldOfTheEnd()
        {
            WithStartedGame(() =>
            {
                Lua(@"
                    gachaEnded = false
                    function LuaGachaAniEnd() gachaEnded = true end
                    local G = CS.LuaGachaUtils.GachaUtils
                    G.LoadStage()
                    G.ShowStage()
                    G.SwitchBackground(1)
                    G.BeginGacha()");
                GachaStage stage = UnityEngine.Object.FindObjectOfType<GachaStage>();
                Assert.NotNull(stage);
                Assert.True(stage.embryo.activeSelf);
                // Fields hiding Component.camera are read and written as the fields from Lua.
                object[] cams = Lua("local s = CS.UnityEngine.Object.FindObjectOfType(typeof(CS.GachaStage)) s.eventListener.camera = s.eventListener.camera return s.cameraZoom.camera, s.eventListener.camera");
                Assert.Same(stage.cameraZoom.camera, cams[0]);
                Assert.Same(stage.eventListener.camera, cams[1]);

                // The camera zooms onto the cell for its duration, then the cell's clip plays.
                Example.Program.RunUntil(() => stage.anim.GetCurrentAnimatorStateInfo(0).IsName("cell_04 0"), 60);
                Assert.True(stage.anim.GetCurrentAnimatorStateInfo(0).IsName("cell_04 0"));
                Assert.False(stage.aspectRoot.gameObject.activeSelf);
                Assert.True(stage.eventListener.bloom.enabled);

                // The clip's end event, as the animation sends it.
                stage.animGo.SendMessage("OnGachaEnd");
                Assert.True(LuaGlobal<bool>("gachaEnded"));
                Assert.True(stage.aspectRoot.gameObject.activeSelf);
                Assert.True(stage.adjutant.activeSelf);
                Assert.False(stage.embryo.activeSelf);
                Assert.False(stage.eventListener.camera.enabled);

                // The figure dissolves in over dissolveDuration.
                Example.Program.RunUntil(() => false, 40);
                Assert.Equal(0f, stage.adjutant.GetComponent<Renderer>().sharedMaterial.GetFloat(PropertyToId.Property_ID_DISSOLVE));

                Lua("CS.LuaGachaUtils.GachaUtils.UnloadStage()");
                EngineLoop.Step();
                Assert.Null(UnityEngine.Object.FindObjectOfType<GachaStage>());
            });
        }

        [Fact]
        public void HalloweenGachaDrawZoomsTheCameraOntoTheCellAndTellsLuaAtItsEnd()
        {
            WithStartedGame(() =>
            {
                Lua(@"
                    gachaEnded = false
                    function LuaGachaAniEnd() gachaEnded = true end
                    local G = CS.LuaGachaUtils.GachaUtils
                    G.LoadStage()
                    G.ShowStage()
                    G.SwitchBackground(3)
                    G.BeginGacha()");
                GachaCameraZoom zoom = UnityEngine.Object.FindObjectOfType<GachaStage>().cameraZoom;
                Vector3 start = zoom.camera.position;
                // Halfway through its second the camera is halfway to the cell; at the end it is back and Lua is told.
                Example.Program.RunUntil(() => false, 16);
                Assert.True(Vector3.Distance(Vector3.Lerp(start, zoom.cell.position, 0.5f), zoom.camera.position) < 1e-3f, zoom.camera.position.ToString());
                Assert.True(Example.Program.RunUntil(() => LuaGlobal<bool>("gachaEnded"), 30));
                Assert.Equal(start, zoom.camera.position);
            });
        }

        [Fact]
        public void SoundPlaysStopsAndFadesByNameAndTheBackgroundFollowsTheScene()
        {
            WithStartedGame(() =>
            {
                Lua(@"
                    function LuaFTENPTutorialIsDone() return true end
                    CS.GlobalSetting.m_isLuaEnterCity = true");
                SoundManager sm = SoundManager.getInstance();
                Assert.Equal(3, SoundConfig.getInstance().k_Channels.Length);
                // In the city with the BGM channel silent, the city theme starts.
                EngineLoop.Step();
                AudioSource bgm = FindPlaying(sm, "Maintheme_BGM1");
                Assert.NotNull(bgm);

                // A battle switches the background to the battle theme, leaving it goes back.
                Lua("CS.SoundManager.PlayBattleBGM()");
                Assert.NotNull(FindPlaying(sm, "m_battle_1"));
                Assert.Null(FindPlaying(sm, "Maintheme_BGM1"));
                Lua("CS.SoundManager.StopBattleBGM()");
                Assert.Null(FindPlaying(sm, "m_battle_1"));
                bgm = FindPlaying(sm, "Maintheme_BGM1");
                Assert.NotNull(bgm);

                // A sound by name on its channel, stopped by name.
                Lua("CS.SoundManager.Play2DSound('sfx_building_drop_wrong', false)");
                AudioSource sfx = FindPlaying(sm, "sfx_building_drop_wrong");
                Assert.StartsWith("AudioPlayer_0_", sfx.name);
                Lua("CS.SoundManager.StopSound('sfx_building_drop_wrong')");
                Assert.Null(FindPlaying(sm, "sfx_building_drop_wrong"));

                // The BGM fades over to another track in the given time.
                Lua("CS.SoundManager.getInstance():ChangeBGMWithTime('bgm_map', 0.5)");
                Example.Program.RunUntil(() => false, 6);
                AudioSource next = FindPlaying(sm, "bgm_map");
                Assert.InRange(next.volume, 0.1f, 0.9f);
                Assert.InRange(bgm.volume, 0.1f, 0.9f);
                // The fade steps 0.01 s a frame (its WaitForSeconds(0.01) ends each frame), so 0.5 s
                // takes 50 frames.
                Example.Program.RunUntil(() => !bgm.isPlaying, 60);
                Assert.False(bgm.isPlaying);
                Assert.Equal(1f, next.volume);
            });
        }

        static AudioSource FindPlaying(SoundManager sm, string clipName)
        {
            foreach (AudioSource s in sm.Get2DSoundHolder().GetComponentsInChildren<AudioSource>())
            {
                if (s.isPlaying && s.clip != null && s.clip.name == clipName)
                {
                    return s;
                }
            }
            return null;
        }

        [Fact]
        public void MainShipEquipmentFromLuaMountsPiecesOnSocketsAndPlaysTheirAnimation()
        {
            WithStartedGame(() =>
            {
                Lua(@"
                    function LuaGetEquipNameDir(group, attr, quality, index, pos)
                        if pos > 0 then return 'Weapon_' .. group .. '_' .. index .. '_' .. pos end
                        return 'Weapon_' .. group .. '_' .. index
                    end
                    local M = CS.LuaMainShipUtils.MainShipUtils
                    M.StartLoadStage(1, 1)
                    M.StartLoadWeapon()");
                Example.Program.RunUntil(() => UnityEngine.Object.FindObjectOfType<MainShipEquipSocket>() != null, 100);
                MainShipEquipSocket socket = UnityEngine.Object.FindObjectOfType<MainShipEquipSocket>();
                Assert.NotNull(socket);
                Example.Program.RunUntil(() => false, 5);

                // Front part (1): two pieces on attach nodes 0 and 1; piece 1 has its own model,
                // piece 2 falls back to the equipment's model.
                Lua("CS.LuaMainShipUtils.MainShipUtils.CreateWeaponNew(CS.MainShipEquData(1, 2, 1, 3))");
                Transform node0 = socket.partNodes.Value[0];
                Transform node1 = socket.partNodes.Value[1];
                Assert.Equal(1, node0.childCount);
                Assert.StartsWith("Weapon_1_3_1", node0.GetChild(0).name);
                Assert.StartsWith("Weapon_1_3(", node1.GetChild(0).name);
                Assert.Equal(0, socket.partNodes.Value[2].childCount);

                // The pieces' animators play their first state and its particles go on.
                Example.Program.RunUntil(() => false, 2);
                MainShipEquipAnim anim = node0.GetChild(0).GetComponent<MainShipEquipAnim>();
                Assert.Equal("fire", anim.animName);
                Assert.True(anim.particle.particles[0].isPlaying);
                Assert.NotEqual(0f, anim.m_animator.GetFloat("random"));

                // Mounting again takes the old pieces off first.
                Lua("CS.LuaMainShipUtils.MainShipUtils.CreateWeaponNew(CS.MainShipEquData(1, 2, 4, 3))");
                Assert.Equal(0, node0.childCount);
                Assert.Equal(1, socket.partNodes.Value[6].childCount);
            });
        }

        [Fact]
        public void HeroStageShowsTheHeroWithRandomIdleAndTellsLua()
        {
            WithStartedGame(() =>
            {
                Lua(@"
                    CS.NewHeroShowMgr.getInstance():SetHeroIDs({ 3001 })
                    CS.BundleManager.Instance:LoadHeroBase()");
                Example.Program.RunUntil(() => NewHeroShowMgr.getInstance().HeroShow != null, 100);
                Assert.Equal("", LuaGlobal<string>("received.HeroLoadingDone"));

                Lua("CS.NewHeroShowMgr.getInstance().HeroShow:ShowHero(0)");
                Example.Program.RunUntil(() => LuaGlobal<string>("received.HeroInitEnd") != null, 100);
                Animator hero = NewHeroShowMgr.getInstance().HeroShow.transform.FindChild("Heros").GetComponentInChildren<Animator>();
                Assert.NotNull(hero);
                Assert.True(hero.enabled);
                Assert.True(hero.gameObject.activeInHierarchy);
                Assert.False(NewHeroShowMgr.getInstance().IsLoadingHero(0));

                // Showing the hero again once it is loaded tells Lua at once, its animator on.
                Lua("received.HeroInitEnd = nil\nCS.NewHeroShowMgr.getInstance().HeroShow:ShowHero(0)");
                Assert.Equal("", LuaGlobal<string>("received.HeroInitEnd"));
                Assert.True(hero.enabled);

                // Each frame feeds a new "random" (the idle variant) and the idle time grows.
                EngineLoop.Step();
                float r1 = hero.GetFloat("random");
                float idle1 = hero.GetFloat("idleTime");
                EngineLoop.Step();
                Assert.NotEqual(r1, hero.GetFloat("random"));
                Assert.True(hero.GetFloat("idleTime") > idle1);

                // The unlock plays the hero's camera clip: its events hide the background and tell
                // Lua each step; its last one shows the background again.
                NewHeroShow show = NewHeroShowMgr.getInstance().HeroShow;
                Lua("CS.NewHeroShowMgr.getInstance().HeroShow:PlayUnlockAnim()");
                Example.Program.RunUntil(() => LuaGlobal<string>("received.HeroUnlockAnimStart") != null, 5);
                Assert.False(show.m_background.activeSelf);
                Assert.Null(LuaGlobal<string>("received.HeroUnlockAnimEnd"));
                Example.Program.RunUntil(() => show.m_background.activeSelf, 150);
                Assert.Equal("", LuaGlobal<string>("received.HeroUnlockAnimShowEnd"));
                Assert.Equal("", LuaGlobal<string>("received.HeroUnlockAnimHideStart"));
                Assert.Equal("", LuaGlobal<string>("received.HeroUnlockAnimEnd"));
            });
        }

        [Fact]
        public void HeroHeadShowsTheChosenHeroAndPlaysASkillStateThatEnds()
        {
            WithStartedGame(() =>
            {
                try
                {
                    // The head lives on the battle map: Init spawns it hidden, Show picks a head.
                    Lua(@"
                        CS.Loading.IsCity = false
                        local icons = CS.HeroIconMgr.getInstance()
                        icons:Init()
                        icons:ShowHeroIcon(1)");
                    HeroHead head = UnityEngine.Object.FindObjectOfType<HeroHead>();
                    Assert.Same(Camera.main.transform, head.transform.parent);
                    EngineLoop.Step();

                    // Showing another hero after hiding leaves only that head on.
                    Lua(@"
                        local icons = CS.HeroIconMgr.getInstance()
                        icons:HideHeroIcon()
                        icons:ShowHeroIcon(2)");
                    Assert.False(head.heroHeads[0].activeSelf);
                    Assert.True(head.heroHeads[1].activeSelf);
                    Assert.Equal(new Color(14f / 255f, 29f / 255f, 47f / 255f), head.heroCam.backgroundColor);

                    // A skill cast sets the head's state, which falls back to normal after 1.5 s.
                    EngineLoop.Step();
                    Lua("CS.HeroIconMgr.getInstance():SetHeroHeadState(CS.InvokeLua.Instance:GetLuaConst('SA_HeroHeadAnimState.Self_Cast_Skill'))");
                    Animator face = head.heroHeads[1].GetComponentInChildren<Animator>();
                    Assert.Equal(1, face.GetInteger("HeroHeadState"));
                    Example.Program.RunUntil(() => false, 50);
                    Assert.Equal(2, face.GetInteger("HeroHeadState"));
                }
                finally
                {
                    Loading.IsCity = true;
                }
            });
        }

        // The city from Lua: the city's tile markers (a CityRelated prefab) become the manager's
        // tiles, then the building sizes and the buildings (dbID, asset id, 1-based tile x/y,
        // state, flag).
        const string k_cityLayout = @"
            local M = CS.CityBuildingMgr.getInstance()
            local tiles = CS.UnityEngine.Object.Instantiate(CS.TerrainManager.getInstance():GetCityRelatedPrefabByName('CityTiles'))
            M.m_allTileParent = tiles
            M.m_allTile:Clear()
            for i = 0, tiles.transform.childCount - 1 do M.m_allTile:Add(tiles.transform:GetChild(i).gameObject) end
            M:InitBuildingInfo(table.concat({ 1001, 3, 3, 1, 1020, 4, 4, 1, 1019, 2, 2, 1, 1021, 2, 2, 1 }, '\1'))
            M:InitAllTileMap(CS.UnityEngine.Vector3.zero)
            M:OnBuildingChanged(table.concat({ 11, 1001001, 5, 5, 0, 1, 12, 1020001, 10, 5, 0, 0 }, '\1'))";

        [Fact]
        public void CityBuildingsStandOnTheirTilesMoveByDragAndReportClicksToLua()
        {
            WithStartedGame(() =>
            {
                Lua(k_cityLayout);
                CityBuildingMgr mgr = CityBuildingMgr.getInstance();
                float side = CityTileConfig.CityTileSide;
                CityTileComponent embassy = mgr.GetBuildingComponent(11);
                CityTileComponent center = mgr.GetBuildingComponent(12);
                // A 3 x 3 building from tile (4,4) is centred on tile (5,5); a 4 x 4 one from
                // (9,4) on the corner between tiles 10 and 11.
                Assert.Equal(5.5f * side, embassy.transform.position.x, 4);
                Assert.Equal(5.5f * side, embassy.transform.position.z, 4);
                Assert.Equal(11f * side, center.transform.position.x, 4);
                Assert.Same(embassy, mgr.GetTileInfoByIndex(6, 6));
                Assert.Same(center, mgr.GetTileInfoByIndex(12, 7));
                Assert.Null(mgr.GetTileInfoByIndex(7, 7));
                Assert.Equal("", LuaGlobal<string>("received.LoadBuildingEnd"));

                // A tap on the building selects it and opens its menu; its place on screen goes
                // to Lua.
                float x = 5.5f * side;
                Lua("CS.CityBuildingMgr.getInstance():CheckHoldBuilding(" + x + ", " + x + ")");
                Assert.StartsWith("1001001|11|", LuaGlobal<string>("received.PopMenu"));
                Assert.Equal("true|11", LuaGlobal<string>("received.SetSelectBuildingFlag"));
                Lua("CS.CityBuildingMgr.getInstance():SetBuildingViewPos(11)");
                Assert.Contains("\u0001", LuaGlobal<string>("received.SetBuildingViewPos"));

                // Dragging it two tiles right moves it there with the tiles shown, and letting go
                // sends the new place (server tile x, y) to Lua.
                Lua(@"
                    CS.MainCameraController.Instance.m_isHoldBuilding = true
                    CS.CityBuildingMgr.getInstance():UpdateHold(" + (x + 2 * side) + ", " + x + ")");
                EngineLoop.Step();
                Assert.Equal("true", LuaGlobal<string>("received.SetDragBuilding"));
                Assert.True(mgr.m_allTileParent.activeSelf);
                Assert.Equal(7.5f * side, embassy.transform.position.x, 4);
                Assert.Equal(CityTileConfig.cityTileStatus.state_hold, mgr.m_allTile[5 * 40 + 8].GetComponent<CityTileChangeMat>().m_state);
                Lua(@"
                    CS.CityBuildingMgr.getInstance():CheckCancelHolding()
                    CS.MainCameraController.Instance.m_isHoldBuilding = false");
                Assert.Equal((7 * 10000 + 5).ToString(), LuaGlobal<string>("received.MoveBuilding"));
                Assert.Same(embassy, mgr.GetTileInfoByIndex(8, 6));
                Assert.Null(mgr.GetTileInfoByIndex(4, 4));
                Assert.False(mgr.m_allTileParent.activeSelf);

                // A long press on the other building tells Lua which one is picked up.
                Lua("CS.CityBuildingMgr.getInstance():CheckHoldBuilding(" + 11f * side + ", " + 7f * side + ", false, true)");
                Assert.Equal("1020001|12", LuaGlobal<string>("received.SetBuildingInfo"));
            });
        }

        [Fact]
        public void BuildingDroppedOnAnotherIsRefusedAndGoesBackToItsTiles()
        {
            WithStartedGame(() =>
            {
                Lua(k_cityLayout);
                CityBuildingMgr mgr = CityBuildingMgr.getInstance();
                float side = CityTileConfig.CityTileSide;
                CityTileComponent embassy = mgr.GetBuildingComponent(11);
                float x = 5.5f * side;

                // Dragged four tiles right it lies over the other building: its tiles show the
                // conflict.
                Lua(@"
                    local M = CS.CityBuildingMgr.getInstance()
                    M:CheckHoldBuilding(" + x + ", " + x + @")
                    CS.MainCameraController.Instance.m_isHoldBuilding = true
                    M:UpdateHold(" + (x + 4 * side) + ", " + x + ")");
                EngineLoop.Step();
                Assert.Equal(9.5f * side, embassy.transform.position.x, 4);
                Assert.False(embassy.m_MovePosLegal);
                Assert.Equal(CityTileConfig.cityTileStatus.state_conflict, mgr.m_allTile[5 * 40 + 9].GetComponent<CityTileChangeMat>().m_state);

                // Letting go there sends nothing to the server and keeps it held; the next
                // release puts it back on its own tiles.
                Lua(@"
                    CS.CityBuildingMgr.getInstance():CheckCancelHolding()
                    CS.MainCameraController.Instance.m_isHoldBuilding = false");
                Assert.Null(LuaGlobal<string>("received.MoveBuilding"));
                Assert.Same(embassy, mgr.m_buildingHold);
                Assert.True(embassy.m_needRecover);
                Lua("CS.CityBuildingMgr.getInstance():CheckCancelHolding()");
                Assert.Null(mgr.m_buildingHold);
                Assert.Equal(x, embassy.transform.position.x, 4);
                Assert.Same(embassy, mgr.GetTileInfoByIndex(4, 4));
                Assert.False(mgr.m_allTileParent.activeSelf);
            });
        }

        [Fact]
        public void DogNestHasItsDogAndTheOnlineBoxDropsLandsAndTellsLua()
        {
            WithStartedGame(() =>
            {
                // The dog nest and the online-rewards building come in one batch.
                Lua(k_cityLayout);
                Lua("CS.CityBuildingMgr.getInstance():OnBuildingChanged(table.concat({ 21, 1019001, 15, 15, 0, 0, 22, 1021001, 20, 15, 0, 0 }, '\\1'))");
                CityBuildingMgr mgr = CityBuildingMgr.getInstance();
                CityTileComponent nest = mgr.GetBuildingComponent(21);
                Assert.Equal("Building1019_res", nest.m_buildingRes.name);
                Assert.NotNull(nest.transform.FindChild("CityDog"));
                CityTileComponent rewards = mgr.GetBuildingComponent(22);

                // The box is shown falling while its clip plays; the clip's end lands it and
                // Lua is told to pop the reward.
                Lua("CS.CityBuildingMgr.getInstance():GetBuildingComponent(22):StartOnlineBox()");
                EngineLoop.Step();
                GameObject air = rewards.m_buildingParent.transform.FindChild("onlineRewardsBox_air").gameObject;
                Assert.True(air.activeSelf);
                Assert.True(rewards.IsOnlineBoxAnimPlay());
                Example.Program.RunUntil(() => LuaGlobal<string>("received.PopOnlineReward") != null, 60);
                Assert.Equal("", LuaGlobal<string>("received.PopOnlineReward"));
                Assert.False(air.activeSelf);
                Assert.False(rewards.IsOnlineBoxAnimPlay());
            });
        }

        [Fact]
        public void CityTipsCollectsMerchantAndDiscardedTowerShowTheirPopsFromLua()
        {
            WithStartedGame(() =>
            {
                try
                {
                    // The own city's pops as example/citypops.lua brings them up (the merchant's marker is the map's UIMap).
                    Example.MiniMapPrefabs.BuildMapSettings();
                    Assert.Equal(0, Example.LuaRunner.RunLua(swf2D.xLuaEnv, Path.Combine(Example.Program.FindRepoRoot(), "example", "citypops.lua")));
                    System.Collections.Generic.Dictionary<long, Transform> pops = UIManager.GetInstance().CityUITrans;
                    Func<long, Transform> pop = dbID => pops[dbID].GetComponent<UICity>().PopTrans;
                    string[] keys = { "Mission", "Building", "RepairEFX", "ScoutBuilding", "Help" };
                    for (int i = 0; i < keys.Length; i++)
                    {
                        Assert.Equal("UICity" + keys[i] + "Pop(Clone)", pop(41 + i).name);
                        Assert.NotNull(pop(41 + i).GetComponent<UICityPopBase>());
                    }
                    Assert.Equal("3", pop(45).GetComponent<UICityAllianceHelp>().numText.text);
                    Assert.Equal(45L, LuaGlobal<long>("tapped.help"));

                    Assert.Equal(new[] { "1000001", "1000002" }, pop(1000001).GetComponent<UICityPetInfoPop>().petIDs);
                    UICityPetBuildPop hall = pop(-2902).GetComponent<UICityPetBuildPop>();
                    Assert.True(hall.petOut.gameObject.activeSelf);
                    Assert.False(hall.petHome.gameObject.activeSelf);
                    Assert.Same(WorldMapMgr.getInstance().GetMyPortal().transform, pops[9001].GetComponent<UICity>().targetTransform);

                    Assert.True(pop(46).GetComponent<UICityPopCityRes>().Pop.activeSelf);
                    Assert.Equal("+7", pop(47).GetComponent<UICityPopCollectShip>().NumText.text);
                    Assert.Equal(47L, LuaGlobal<long>("tapped.collect"));

                    ShipyardControl yard = WorldMapMgr.getInstance().utilsMyCity.cityShipyard;
                    Assert.Equal(1, yard.merchantShipMove.m_state);
                    Assert.Equal(yard.merchantShipPoint.position, yard.merchantShipMove.transform.position);
                    Assert.NotNull(yard.merchantShipMove.tipCom.ui_MapUI);
                    Assert.NotNull(yard.merchantBoard.GetComponent<TipPos>().ui_MapUI);
                    // Taken down, the board leaves the scene.
                    GameObject board = yard.merchantBoard.gameObject;
                    yard.CheckDestroyMerchantBoard();
                    EngineLoop.Step();
                    Assert.True(board == null);

                    Transform tower = CityBuildingMgr.getInstance().GetBuildingComponent(51).m_buildingRes.transform;
                    Assert.Equal("tower_damage", tower.FindChild("CityTowerDamage(Clone)").GetComponent<Renderer>().sharedMaterial.name);
                    Assert.True(tower.FindChild("CityTowerDamageEfx(Clone)").gameObject.activeSelf);
                    Assert.Equal("UICityMissionPop(Clone)", pop(51).name);
                }
                finally
                {
                    LeaveOwnCityPops();
                }
            });
        }

        [Fact]
        public void TipPopsGoWhenClearedAndAnEasterHeadquartersShowsItsFestivalMaterial()
        {
            WithStartedGame(() =>
            {
                try
                {
                    // example/tippops.lua: after citypops.lua, the pet hall's list refreshed, the tower repaired, the portal's tip off.
                    Example.MiniMapPrefabs.BuildMapSettings();
                    Assert.Equal(0, Example.LuaRunner.RunLua(swf2D.xLuaEnv, Path.Combine(Example.Program.FindRepoRoot(), "example", "tippops.lua")));
                    UICityPetInfoPop petOut = UIManager.GetInstance().CityUITrans[-2902].GetComponent<UICity>().PopTrans.GetComponent<UICityPetBuildPop>().petOut;
                    Assert.Equal(new[] { "1000001", "1000002", "1000003" }, petOut.petIDs);
                    // Another three pets out replace the list too.
                    LuaPetUtils.PetUtils.SetPetBuildingTipInfo("-2902\u0001" + "1000004\u00021000005\u00021000006");
                    Assert.Equal(new[] { "1000004", "1000005", "1000006" }, petOut.petIDs);
                    Assert.DoesNotContain(UIManager.GetInstance().GetCanvasRoot().GetComponentsInChildren<UICity>(true), c => c.buildingDbid == 51 || c.buildingDbid == 9001);
                    Assert.False(UIManager.GetInstance().CityUITrans.ContainsKey(51) || UIManager.GetInstance().CityUITrans.ContainsKey(9001));

                    // An Easter city (skinIndex 1) with its headquarters, in view, as example/citystates.lua brings it in:
                    // the headquarters' stage model wears the Easter material beside its own.
                    Lua(@"CS.Loading.IsMap = true
                        CS.Loading.IsLoading = false
                        CS.WorldMapMgr.getInstance().hasEnterGame = true
                        CS.CityBuildingMgr.getInstance():InitBuildingInfo(table.concat({ 1015, 5, 5, 1 }, '\1'), false)
                        tile = CS.WorldMapConfig.PosToViewTile(120025)
                        CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(120025), true)
                        CS.UnityEngine.EngineLoop.Step()
                        CS.LuaWorldMapUtils.WorldMapUtils.ParseCityPointInfo(CS.LuaWorldMapUtils.PointCity('City', tile, 120025, 90002, 'Bunny', 0, '', '', 3, 0,
                            1001, 0, 5, 0, '', 1, 0, 0, table.concat({ tile, 120025, 90002, 1015, 10, 10 }, '\2'), '1', 0, 0, 5, 0, 0, 0, 0, 1, '', '', 0,
                            CS.MainShipEquData(0, 0, 0, 0), false, 1, 0, -1, 0, {}), 'OnOceanPointAdded')");
                    EngineLoop.Step();
                    WorldMapMgr mgr = WorldMapMgr.getInstance();
                    GameObject easter = mgr.FindPointObject(mgr.mapInfo[WorldMapConfig.PosToViewTile(120025)][120025].gameObjectName);
                    CityTileComponent hq = easter.transform.Find("CityBuildings").GetComponentInChildren<CityTileComponent>();
                    Material[] mats = hq.m_buildingRes.GetComponent<Renderer>().sharedMaterials;
                    Assert.Equal(2, mats.Length);
                    Assert.Equal("Building1015_Easter", mats[1].name);
                }
                finally
                {
                    LeaveOwnCityPops();
                }
            });
        }

        [Fact]
        public void PetsAreCreatedInTheirHomeWanderApartAndReportToLua()
        {
            WithStartedGame(() =>
            {
                Lua(@"
                    local P = CS.LuaPetUtils.PetUtils
                    P.RemoveAllPets()
                    P.OnEnterCitySetPetHomePos(1001, 100030, 0, 1)
                    P.CreatePet(1000001, 2, 0.03)
                    P.CreatePet(1000002, 2, 0.03)
                    P.CreatePet(1000003, 1, 0.03)");
                PetManager pm = PetManager.getInstance();
                Assert.Equal(3, pm.m_allPets.Count);
                PetBase a = pm.GetPetById(1000001);
                PetBase b = pm.GetPetById(1000002);
                Assert.True(InHome(pm, a.transform.position));
                Assert.True((a.transform.position - b.transform.position).magnitude >= 0.03f + b.m_radius);
                Assert.True(pm.GetPetById(1000003).egg.gameObject.activeSelf);
                Assert.False(pm.GetPetById(1000003).petFbx.gameObject.activeSelf);

                // Wandering: the pet turns and walks to random points in its home.
                Vector3 start = a.transform.position;
                Lua("CS.LuaPetUtils.PetUtils.SetPetMoveRandom(1000001, 3)");
                Example.Program.RunUntil(() => false, 60);
                Assert.NotEqual(start, a.transform.position);
                Assert.True(InHome(pm, a.transform.position));

                Lua(@"
                    CS.LuaPetUtils.PetUtils.ShowPetPopMenu(1000002)
                    CS.PetManager.getInstance():GetPetViewPos(1000002)");
                Assert.StartsWith("1000002|", LuaGlobal<string>("received.ShowPetPopMenu"));
                Assert.Contains("\u0001", LuaGlobal<string>("received.SetPetViewPos"));
            });
        }

        [Fact]
        public void HungryPetOnTheStageEatsTheThrownAppleAndIsFed()
        {
            WithStartedGame(() =>
            {
                Lua(@"
                    local S = CS.PetStageShowMgr.getInstance()
                    S:ShowPetStage(1000001, CS.InvokeLua.Instance:GetLuaConst('SA_PetState.PET_STATE_OUT'), true)
                    S:ThrowOut3DPetFood(1, true)");
                PetShowStage stage = PetStageShowMgr.getInstance().m_petStage;
                PetHighBase pet = stage.m_curPet.GetComponent<PetHighBase>();
                PetFood food = stage.GetComponentInChildren<PetFood>();
                Assert.True(food.redApple.activeSelf);
                Assert.False(food.greenApple.activeSelf);
                Assert.True(pet.self_animation.IsPlaying("hungry"));

                // The apple flies to the hungry pet's mouth; shortly before it lands the pet
                // starts eating.
                Vector3 target = pet.m_throwPointHungry.position;
                float startDistance = (stage.m_foodPoint.position - target).magnitude;
                Example.Program.RunUntil(() => pet.self_animation.IsPlaying("eat_start"), 30);
                Assert.True(pet.self_animation.IsPlaying("eat_start"));
                Assert.InRange((food.transform.position - target).magnitude, 0f, startDistance / 2);

                // On landing the apple goes back to the pool and a red apple is eaten in the hand.
                Example.Program.RunUntil(() => !food.gameObject.activeSelf, 30);
                PetFoodEat eaten = pet.m_eatHand.GetComponentInChildren<PetFoodEat>();
                Assert.True(eaten.redApple.activeSelf);
                Assert.Same(eaten.gameObject, pet.allEatApple[0]);

                // After two seconds of eating the pet is fed and gets up.
                Example.Program.RunUntil(() => pet.self_animation.IsPlaying("eat_end"), 90);
                Assert.True(pet.self_animation.IsPlaying("eat_end"));
                Assert.False(pet.m_isHungry);

                // The feeding's experience popup shows its amount on the stage's canvas.
                Lua("CS.PetStageShowMgr.getInstance():ShowFeedNormalEFX('+25')");
                PetFeedEFX popup = stage.m_canvas.GetComponentInChildren<PetFeedEFX>();
                Assert.Equal("+25", popup.textObj.GetComponent<UnityEngine.UI.Text>().text);
                Lua("CS.PetStageShowMgr.getInstance():HidePetStage()");
            });
        }

        [Fact]
        public void WalkingPetThatBumpsIntoAnotherIsSentBackWhenLuaAsks()
        {
            WithStartedGame(() =>
            {
                Lua(@"
                    local P = CS.LuaPetUtils.PetUtils
                    P.RemoveAllPets()
                    P.OnEnterCitySetPetHomePos(1001, 100030, 0, 1)
                    P.CreatePet(1000001, 2, 0.03)
                    P.CreatePet(1000002, 2, 0.03)
                    P.SetPetMoveRandom(1000001, 3)");
                PetManager pm = PetManager.getInstance();
                PetBase a = pm.GetPetById(1000001);
                PetBase b = pm.GetPetById(1000002);
                Example.Program.RunUntil(() => a.m_petMove.m_isMove, 60);
                EngineLoop.Step();

                // The other pet steps right in front of the walking one: it collides, keeping
                // where it stood the frame before.
                b.transform.position = a.transform.position + a.transform.forward * 0.01f;
                EngineLoop.Step();
                Assert.True(a.m_isCollideOther);
                Vector3 back = a.m_posBeforeCollide;
                Assert.NotEqual(Vector3.zero, back);

                // Lua's check reports the collision once and puts the pet back there.
                Assert.True((bool)Lua("return CS.LuaPetUtils.PetUtils.IsPetCollideOther(1000001)")[0]);
                Assert.Equal(back, a.transform.position);
                Assert.False((bool)Lua("return CS.LuaPetUtils.PetUtils.IsPetCollideOther(1000001)")[0]);
            });
        }

        /// <summary>
        /// The city's clips lead their flows on: the online box drops and lands a second time, the
        /// nest's dog goes from clip to clip, the close-up pet's eating shows its particles and the
        /// feed popups go when their clip ends; the main ship's show model turns on its state's
        /// particles.
        /// </summary>
        [Fact]
        public void CityClipsLandTheBoxTwiceMoveTheDogAndEndTheFeedPopups()
        {
            WithStartedGame(() =>
            {
                Lua(k_cityLayout);
                Lua("CS.CityBuildingMgr.getInstance():OnBuildingChanged(table.concat({ 21, 1019001, 15, 15, 0, 0, 22, 1021001, 20, 15, 0, 0 }, '\\1'))");
                for (int drop = 0; drop < 2; drop++)
                {
                    Lua("received.PopOnlineReward = nil\nCS.CityBuildingMgr.getInstance():GetBuildingComponent(22):StartOnlineBox()");
                    Assert.True(Example.Program.RunUntil(() => LuaGlobal<string>("received.PopOnlineReward") != null, 60));
                }

                // The dog idles, acts, and idles again, each clip's end starting the next (it may be
                // in an action when the look starts).
                DogControl dog = CityBuildingMgr.getInstance().GetBuildingComponent(21).transform.FindChild("CityDog").GetComponent<DogControl>();
                // (Its idle time is random: a dog already acting is watched from its next idle.)
                Example.Program.RunUntil(() => dog.nowAnim == DogControl.EDogAnim.Idle, 600);
                System.Collections.Generic.List<DogControl.EDogAnim> seen = new System.Collections.Generic.List<DogControl.EDogAnim> { dog.nowAnim };
                System.Func<bool> idledTwice = () => seen.IndexOf(DogControl.EDogAnim.Idle) >= 0 && seen.LastIndexOf(DogControl.EDogAnim.Idle) > seen.IndexOf(DogControl.EDogAnim.Idle);
                Example.Program.RunUntil(() => { if (seen[seen.Count - 1] != dog.nowAnim) seen.Add(dog.nowAnim); return idledTwice(); }, 600);
                Assert.True(idledTwice(), string.Join(" ", seen));

                // A pet that is not hungry eats the thrown apple sitting up: its particles of a
                // usual feeding show.
                Lua("CS.PetStageShowMgr.getInstance():ShowPetStage(1000001, CS.InvokeLua.Instance:GetLuaConst('SA_PetState.PET_STATE_OUT'), false)\n" +
                    "CS.PetStageShowMgr.getInstance():ThrowOut3DPetFood(1, true)");
                PetShowStage stage = PetStageShowMgr.getInstance().m_petStage;
                PetEvents events = stage.m_curPet.GetComponent<PetEvents>();
                Assert.True(Example.Program.RunUntil(() => events.EatingParticles[0].gameObject.activeSelf, 90));
                Lua("CS.PetStageShowMgr.getInstance():ShowFeedNormalEFX('+25')\nCS.PetStageShowMgr.getInstance():ShowFeedExcellentEFX('+50')");
                Assert.Equal("+50", stage.m_feedExcellentEFX.GetComponent<PetFeedEFX>().textObj.GetComponent<UnityEngine.UI.Text>().text);
                Example.Program.RunUntil(() => false, 40);
                Assert.False(stage.m_feedExcellentEFX.activeSelf);
                Assert.Single(stage.m_canvas.GetComponentsInChildren<PetFeedEFX>(true));
                Lua("CS.PetStageShowMgr.getInstance():HidePetStage()");

                Lua("CS.LuaMainShipUtils.MainShipUtils.StartLoadStage(1, 1)");
                Assert.True(Example.Program.RunUntil(() => UnityEngine.Object.FindObjectOfType<MainShipAnim>() != null && UnityEngine.Object.FindObjectOfType<MainShipAnim>().particle != null, 30));
                Assert.True(UnityEngine.Object.FindObjectOfType<MainShipAnim>().particle.particles[0].isPlaying);
            });
        }

        static bool InHome(PetManager pm, Vector3 p)
        {
            Vector3 d = p - pm.m_petHomePos;
            return Mathf.Abs(d.x) <= pm.homeWidth + 1e-4f && Mathf.Abs(d.z) <= pm.homeHeight + 1e-4f;
        }
    }
}
