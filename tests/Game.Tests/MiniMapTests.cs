using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The minimap part's jobs through the example's scene and the real Lua state, and its rules.
    public class MiniMapTests
    {
        /// <summary>
        /// Starts the example's scene (the start up to DataLoadingDone), runs check, and stops the scene.
        /// </summary>
        static void WithStartedGame(Action check)
        {
            TextWriter oldOut = Console.Out;
            Console.SetOut(new StringWriter());
            bool done;
            // The last run's scene (and the GameUtils kept across scene loads) is gone, so the next GameUtils is the
            // first again and hosts CoroutineMgr's coroutines.
            typeof(GameUtils).GetField("isFirstInit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
            try
            {
                // Resources read from the repository's data (another test may have pointed them elsewhere).
                Resources.RootPath = null;
                Example.Program.SetPaths(Example.Program.FindRepoRoot());
                Example.Program.BuildScene();
                done = Example.Program.RunUntil(() => Loading.isLoadingDataDone, 600);
            }
            finally
            {
                Console.SetOut(oldOut);
            }
            Assert.True(done);
            try
            {
                check();
            }
            finally
            {
                Loading.IsMap = false;
                Example.Program.Stop();
            }
        }

        [Fact]
        public void OceanTilesFollowTheCameraAndAskLuaForTheView()
        {
            WithStartedGame(() =>
            {
                swf2D.xLuaEnv.DoString(@"
                    views = {}
                    function LuaUpdateWorldMapView(x, y) views[#views + 1] = x * 10000 + y end
                ");
                // The world map is entered (what the map scene's entry sets), and its scene's ocean is built.
                Loading.IsMap = true;
                WorldMapMgr.getInstance().hasEnterGame = true;
                // The player's first entry (WorldMapMgr outlives a restart, and other tests have entered before).
                WorldMapMgr.getInstance().isFirstInMap = true;
                WorldMapMgr.getInstance().isLoadOceanTile = 0;
                WorldMapMgr.getInstance().m_viewTileKey = 0;
                GameObject ocean = Example.MiniMapPrefabs.BuildOcean().gameObject;
                EngineLoop.Step();

                // A 3 x 3 ring of 16-unit tiles round the camera's look-at (the origin).
                Assert.Equal(9, ocean.transform.childCount);
                Assert.Equal(new Vector3(-16f, 0f, -16f), MinTile(ocean.transform));

                CameraUtils.Instance.MoveToPosition(new Vector2(120f, 200f), false);
                for (int i = 0; i < 30; i++)
                {
                    EngineLoop.Step();
                }
                // The ring has scrolled to the camera's new place, and Lua was asked for the view as the map was
                // entered and again once the camera arrived (first entry: both times the player's city).
                Assert.Equal(9, ocean.transform.childCount);
                Assert.Equal(new Vector3(96f, 0f, 176f), MinTile(ocean.transform));
                XLua.LuaTable views = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("views");
                Assert.Equal(2, views.Length);
                Assert.Equal(RoleMgr.CurrentRole.pos, views.Get<int, int>(2));
                Assert.Equal(2, WorldMapMgr.getInstance().isLoadOceanTile);
            });
        }

        /// <summary>
        /// On the world map (its settings and minimap built, the minimap's point state as a restart leaves it), Lua
        /// zooms the camera out below the minimap's height and answers the minimap's view request with the points of
        /// example/minimappoints.lua; gives the view asked for (x * 10000 + y).
        /// </summary>
        static int ZoomIntoTheMinimapWithLuasPoints()
        {
            Example.MiniMapPrefabs.BuildMapSettings();
            Example.MiniMapPrefabs.BuildMiniMap();
            Singleton<MiniMapMgr>.Instance.InitOnRestart();
            EngineLoop.Step();
            WorldMapMgr.getInstance().hasEnterGame = true;
            swf2D.xLuaEnv.DoString(@"
                CS.Loading.IsMap = true
                added = {}
                function LuaOnMapPointAddOK(pos) added[#added + 1] = pos end
                function LuaUpdateMiniMapView(x, y, flod) require('minimappoints').Answer(x, y) end
                CS.CameraUtils.Instance:ZoomToDis(230, nil, 0.5, 0.5, 0)
            ");
            EngineLoop.Run(5);
            return (int)(long)swf2D.xLuaEnv.DoString("return require('minimappoints').view")[0];
        }

        [Fact]
        public void ZoomingIntoTheMinimapAsksLuaForTheViewAndPlacesTheIconsOfThePointsLuaGives()
        {
            WithStartedGame(() =>
            {
                int view = ZoomIntoTheMinimapWithLuasPoints();
                Assert.Equal(EMenuState.MiniMap, MainCameraController.Instance.curMenuState);
                int x = view / 10000;
                int y = view % 10000;
                Assert.Equal(4, swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("added").Length);
                MiniMapMgr mgr = Singleton<MiniMapMgr>.Instance;
                Assert.Equal(4, mgr.pointsDict.Count);
                Assert.True(mgr.pointRoot.activeSelf);

                // Each icon is of its point's kind, under its kind's node, at its point's place on the map.
                MiniMapIconRes res = Icon<MiniMapIconRes>(mgr, "Resource", (x + 2) * 10000 + y);
                MiniMapIconMonster monster = Icon<MiniMapIconMonster>(mgr, "Monster", x * 10000 + y + 4);
                MiniMapIconCity city = Icon<MiniMapIconCity>(mgr, "City", (x - 3) * 10000 + y + 1);
                // An enemy's resource point carries the enemy's gather flag; the monster shows its level.
                Transform gather = res.objBase.transform.Find("GatherIcon");
                Assert.True(gather.gameObject.activeSelf);
                Assert.Equal("MapResGatherIconEnemy", gather.GetComponent<MeshRenderer>().sharedMaterial.name);
                Assert.Equal("12", monster.txtMesh.text);
                // The city's logo is in the enemy's colour, and its info bar has the name and level.
                Assert.Equal(Color.red, city.logo.GetComponent<MeshFilter>().mesh.colors[0]);
                MiniMapInfoBar bar = city.GetComponentInChildren<MiniMapInfoBar>(true);
                Assert.Equal("Rival", bar.Txt.GetComponent<TextMesh>().text);
                Assert.Equal("20", bar.levText.text);

                // Back in at the city's height the map shows again, the city's birds fly and Lua is told.
                CameraUtils.Instance.ZoomToDis(CameraLODConst.m_defaultCityDis, null, 0.5f, 0.5f, 0);
                EngineLoop.Run(5);
                Assert.Equal(16, CityBuildingMgr.getInstance().m_allBirds.Count);
                Assert.NotNull(swf2D.xLuaEnv.DoString("return received.ViewZoomIn")[0]);
            });
        }

        /// <summary>
        /// Lua adds its alliance's buildings and a swirl round the minimap's view (example/minimappoints.lua), an
        /// alliance fortress's warning and a member's city, then picks an area in the select-area phase.
        /// </summary>
        [Fact]
        public void AllianceBuildingsShowTheirStateSwirlsFortressWarningsAndMembersShowAndAPickedAreaBlinks()
        {
            WithStartedGame(() =>
            {
                int view = ZoomIntoTheMinimapWithLuasPoints();
                int x = view / 10000;
                int y = view % 10000;
                swf2D.xLuaEnv.DoString("require('minimappoints').AllianceAnswer(" + x + ", " + y + ")");
                EngineLoop.Run(10);
                MiniMapMgr mgr = Singleton<MiniMapMgr>.Instance;
                // The burning depot and the flag being built carry their state's badge; the swirl of type 1 has its
                // first effect and its icon (at this height the icon shows, not the effect).
                MiniMapIconADepot depot = Icon<MiniMapIconADepot>(mgr, "AllianceDepot", (x - 1) * 10000 + y - 3);
                MiniMapIconAFlag flag = Icon<MiniMapIconAFlag>(mgr, "AllianceFlag", (x + 1) * 10000 + y - 2);
                Assert.Equal("MiniMapABuildStateIconFire", depot.GetComponentInChildren<MiniMapABuildStateIcon>().stateIconMaterial.sharedMaterial.name);
                Assert.Equal("MiniMapABuildStateIconBuild", flag.GetComponentInChildren<MiniMapABuildStateIcon>().stateIconMaterial.sharedMaterial.name);
                MiniMapIconSwirl swirl = Icon<MiniMapIconSwirl>(mgr, "Swirl", (x + 4) * 10000 + y - 4);
                Assert.True(swirl.ObjSwirl.m_ObjSwirl1.activeSelf && !swirl.ObjSwirl.m_ObjSwirl2.activeSelf);
                Assert.True(swirl.objBase.activeSelf && !swirl.ObjSwirl.gameObject.activeSelf);
                Assert.Equal("MiniMapSwirlIcon2", swirl.logo.GetComponent<Renderer>().sharedMaterial.name);

                swf2D.xLuaEnv.DoString(@"
                    CS.MiniMapUtils.SetMiniMapAFortressIcons({ { pos = 120012, subType = SA_WorldPointOwner.Friendly } })
                    CS.MiniMapUtils.SetMapMembersIcons({ { pos = 140012, subType = SA_WorldPointOwner.Friendly } })");
                MiniMapAFortressIcon fortress = NewMiniMapMgr.Instance.m_towersIconParent.GetComponentInChildren<MiniMapAFortressIcon>();
                Assert.True(fortress.logo.activeSelf);
                MiniRealMapCityIcon member = mgr.realMapCityParent.GetComponentInChildren<MiniRealMapCityIcon>();
                Assert.Equal(MiniMapMgr.GetIconColorByOwner(3, true, 0), member.logo.GetComponent<MeshFilter>().mesh.colors[0]);

                // In the select-area phase the picked area plays its blink.
                swf2D.xLuaEnv.DoString(@"
                    require('areaminimap').SelectArea(330033, 70007)
                    CS.WorldMapMgr.bIsInSelectAreaPhaseFlag = true
                    CS.NewMiniMapMgr.Instance:SelectArea(1)");
                WorldMapMgr.bIsInSelectAreaPhaseFlag = false;
                EngineLoop.Run(5);
                Animation blink = NewMiniMapMgr.Instance.m_holder.transform.Find("Area/dist1").GetComponent<Animation>();
                Assert.True(blink.IsPlaying("areaAnim"));
            });
        }

        /// <summary>
        /// Lua's event and alliance-war points get their icons, each of its kind's class, and the icons' LOD parts
        /// show them by the camera's height; Lua's top icons show on the real minimap; the own troops' markers, a
        /// second area picked, a tower held by an alliance, the fortress warnings, the dark seas and the arrow run
        /// from Lua; then the chapter's minimap; the map objects' LOD parts show and hide them as the camera zooms out.
        /// </summary>
        [Fact]
        public void MiniMapIconsPopsAndPartsRunFromLua()
        {
            WithStartedGame(() =>
            {
                int view = ZoomIntoTheMinimapWithLuasPoints();
                int x = view / 10000;
                int y = view % 10000;
                swf2D.xLuaEnv.DoString("require('minimappoints').EventAnswer(" + x + ", " + y + ")");
                EngineLoop.Run(10);
                MiniMapMgr mgr = Singleton<MiniMapMgr>.Instance;
                MiniMapIconARes res = Icon<MiniMapIconARes>(mgr, "AllianceRes", (x + 1) * 10000 + y + 1);
                MiniMapIconACSWar war = Icon<MiniMapIconACSWar>(mgr, "AllianceCSWar", (x + 3) * 10000 + y + 1);
                MiniMapIconNPCDepotB depotB = Icon<MiniMapIconNPCDepotB>(mgr, "NPCDepotB", (x + 1) * 10000 + y + 2);
                MiniMapIconRelicCenter relic = Icon<MiniMapIconRelicCenter>(mgr, "RelicCenter", (x + 2) * 10000 + y + 5);
                Icon<MiniMapIconAFortress>(mgr, "AllianceFortress", (x + 2) * 10000 + y + 1);
                Icon<MiniMapIconACSWar>(mgr, "AirDrop", (x + 4) * 10000 + y + 1);
                Icon<MiniMapIconAEBoss>(mgr, "AllianceEliteBoss", (x + 5) * 10000 + y + 1);
                Icon<MiniMapIconNPCDepotM>(mgr, "NPCDepotM", (x + 2) * 10000 + y + 2);
                Icon<MiniMapIconResMonster>(mgr, "ResMonster", (x + 3) * 10000 + y + 2);
                Icon<MiniMapIconPumpkinMonster>(mgr, "PumpkinMonster", (x + 4) * 10000 + y + 2);
                Icon<MiniMapIconThanksGivingMonster>(mgr, "ThanksGivingMonster", (x + 5) * 10000 + y + 2);
                Icon<MiniMapIconRelicNPC>(mgr, "RelicNPC", (x + 1) * 10000 + y + 5);
                // Far out only the big points' icons show, without texts; the locked relic centre shows its lock.
                Assert.False(res.gameObject.activeSelf || depotB.gameObject.activeSelf);
                Assert.True(war.gameObject.activeSelf && !war.txtObj.activeSelf);
                Assert.True(relic.gameObject.activeSelf && relic.m_obj_lock.activeSelf);

                // Just under the minimap's height all show, with their levels where their kind shows one.
                CameraUtils.Instance.ZoomToDis(165f, null, 0.5f, 0.5f, 0);
                EngineLoop.Run(10);
                Assert.True(res.gameObject.activeSelf && res.txtObj.activeSelf);
                Assert.Equal("4", res.txtMesh.text);
                Assert.True(depotB.gameObject.activeSelf && !depotB.txtObj.activeSelf);

                // The real minimap's top icons: the hydra's hoard, the war point with its name bar, and the moving
                // world boss with its type's ball and its heading's small icon, until Lua deletes it.
                swf2D.xLuaEnv.DoString("require('minimappoints').TopIcons(" + x + ", " + y + ")");
                EngineLoop.Run(5);
                Assert.NotNull(mgr.realMapAllyMarkParent.GetComponentInChildren<MiniRealMapHydraHoard>());
                Transform top = mgr.pointRootAlwaysShow.transform;
                MiniRealMapACSWar warTop = top.Find("AllianceCSWar").GetComponentInChildren<MiniRealMapACSWar>();
                Assert.Equal("Fort", warTop.GetComponentInChildren<MiniMapInfoBar>(true).Txt.GetComponent<TextMesh>().text);
                MiniRealMapWorldBoss boss = top.Find("WorldBoss").GetComponentInChildren<MiniRealMapWorldBoss>();
                Assert.Equal("MiniRealMapWorldBoss2", boss.logo.GetComponent<Renderer>().sharedMaterial.name);
                Assert.StartsWith("MiniRealMapWorldBossDir", boss.m_mapIcon.logo.GetComponent<Renderer>().sharedMaterial.name);
                swf2D.xLuaEnv.DoString("CS.MiniMapUtils.UpdateTopMiniMapIcons({ pos = " + ((x + 4) * 10000 + y) + ", pointType = SA_PositionState.WorldBoss }, true)");
                Assert.False(boss.gameObject.activeSelf);

                // With the area minimap of example/areaminimap.lua, Lua's calls reach their markers, pops and parts.
                swf2D.xLuaEnv.DoString("require('areaminimap').Show(330033, 70007)");
                NewMiniMapMgr mini = NewMiniMapMgr.Instance;

                // Own troops: a hero's standing at (12, 15) and a pet's at (15, 12), each marked with its logo and its
                // troop icon on the minimap.
                swf2D.xLuaEnv.DoString(@"CS.NewMiniMapMgr.Instance:UpdateSelfTroopInfo({ '11', '3001', '1', '120015', '1', '2013001',
                    '0', '1', '12', '3002', '1', '150012', '2', 'pet7', '1', '2' })");
                MiniMapCity city = mini.heroIcon.GetComponent<MiniMapCity>();
                UIMapIconTroopInfo hero = city.allHeroIcon[0].GetComponent<UIMapIconTroopInfo>();
                UIMapIconTroopInfo pet = city.allHeroIcon[1].GetComponent<UIMapIconTroopInfo>();
                Vector2 heroAt = WorldMapConfig.CoordinateToPos(120015);
                Assert.Equal(new Vector3(heroAt.x, 0f, heroAt.y), hero.transform.position);
                Assert.True(hero.needShow && hero.TroopLogo.gameObject.activeSelf && pet.PetLogo.gameObject.activeSelf);
                Assert.Equal(2, mgr.miniMapIconTroopParent.GetComponentsInChildren<MiniMapIconTroop>().Length);
                // Lua's list emptied again (the manager outlives the scene, and the map tests' points would meet it).
                swf2D.xLuaEnv.DoString("CS.NewMiniMapMgr.Instance:UpdateSelfTroopInfo({})");

                // In the select-area phase, area 2 picked after area 1 blinks alone; cleared, neither blinks.
                swf2D.xLuaEnv.DoString(@"
                    CS.WorldMapMgr.bIsInSelectAreaPhaseFlag = true
                    CS.NewMiniMapMgr.Instance:SelectArea(1)
                    CS.NewMiniMapMgr.Instance:SelectArea(2)");
                EngineLoop.Step();
                Transform areas = mini.m_holder.transform.Find("Area");
                Assert.True(areas.Find("dist1").GetComponent<Animation>() == null);
                Assert.True(areas.Find("dist2").GetComponent<Animation>().IsPlaying("areaAnim"));
                swf2D.xLuaEnv.DoString("CS.NewMiniMapMgr.Instance:ClearSelectArea()");
                WorldMapMgr.bIsInSelectAreaPhaseFlag = false;
                EngineLoop.Step();
                Assert.True(areas.Find("dist2").GetComponent<Animation>() == null);

                // The centre tower held by alliance ABC: its pop shows the alliance's name and emblem (the last run's
                // pops went with its scene).
                UIManager.GetInstance().MiniMapAFUITrans.Clear();
                swf2D.xLuaEnv.DoString(@"
                    CS.MiniMapUtils.SetMiniMapTowerIcons({ { pos = 330033, type = 4, owner = SA_WorldPointOwner.Friendly, icon = 506304005,
                        unionName = 'ABC' } })
                    CS.NewMiniMapMgr.Instance:SetMiniMapTowerIcons()");
                UIMapAllianceInfoPop pop = UIManager.GetInstance().MiniMapAFUITrans[330033].GetComponent<UIMapAllianceInfoPop>();
                Assert.Equal("ABC", pop.text.text);
                UIUnionIcon emblem = pop.unionIconBase.GetComponent<UIUnionIcon>();
                Assert.True(emblem.gameObject.activeSelf && emblem.logo.gameObject.activeSelf && emblem.bg.gameObject.activeSelf);

                // Fortresses under attack, on the map (owner 2) and on the high minimap (owner 4), at their tiles.
                swf2D.xLuaEnv.DoString(@"
                    CS.MiniMapUtils.SetMapLowFortressIcons({ { pos = 120012, subType = 2 } })
                    CS.MiniMapUtils.SetMapHighFortressIcons({ { pos = 160016, subType = 4 } })");
                foreach (var (name, pos, owner) in new[] { ("mapFortress", 120012, 2), ("MiniMapFortress", 160016, 4) })
                {
                    MiniMapFortressIcon fortress = mini.m_towersIconParent.transform.Find(name).GetComponent<MiniMapFortressIcon>();
                    Vector2 at = WorldMapConfig.CoordinateToPos(pos);
                    Assert.Equal(new Vector3(at.x, 0f, at.y), fortress.transform.position);
                    Assert.Equal(owner, fortress.owner);
                    Assert.True(fortress.logo.activeSelf);
                }

                // Dark seas of both forms lie on the minimap's background stage in the black sea's material.
                swf2D.xLuaEnv.DoString(@"
                    CS.NewMiniMapMgr.Instance:CreateDarkSeaMiniMapIcon(CS.UnityEngine.Vector3(10, 0, 10), 20, 10, 2, 4)
                    CS.NewMiniMapMgr.Instance:CreateDarkSeaMiniMapIcon(CS.UnityEngine.Vector3(-10, 0, 10), 20, 10, 1, 1, 2, 4)");
                List<Renderer> seas = new List<Renderer>();
                foreach (Transform t in mini.m_holder.transform.Find("MiniMapBGStage"))
                {
                    if (t.name == "BlackSea_Icon")
                    {
                        seas.Add(t.GetComponent<Renderer>());
                    }
                }
                Assert.Equal(2, seas.Count);
                Assert.All(seas, r => Assert.Equal("MatMiniMapBlackSea", r.sharedMaterial.name));

                // The arrow clicked opens the real minimap larger; clicked again, it closes to its size.
                Button arrow = mini.m_holder.transform.Find("MiniMapUI/MiniMapGUI/CanvasArrow/Base/ArrowIcon").GetComponent<Button>();
                Rect closed = mini.MiniMapCamera.rect;
                arrow.OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
                Assert.True(mini.IsOpenRealMiniMap);
                Assert.True(mini.MiniMapCamera.rect.width > closed.width);
                arrow.OnPointerClick(new UnityEngine.EventSystems.PointerEventData());
                Assert.Equal(closed, mini.MiniMapCamera.rect);

                // The chapter's minimap, 4 x 3 cells, with an event in the first cell of Lua's rows (the bottom row
                // of the grid's mask).
                swf2D.xLuaEnv.DoString(@"
                    function LuaOnCustomBundleLoadEnd(name, arg) if name == 'BattleChapter' then chapterLoaded = true end end
                    CS.LuaBattleChapterUtils.BattleChapterUtils.StartLoadStage()");
                Assert.True(Example.Program.RunUntil(() => swf2D.xLuaEnv.Global.Get<bool>("chapterLoaded"), 60));
                swf2D.xLuaEnv.DoString(@"
                    local U = CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils
                    U.OpenMiniMap()
                    U.SetMiniMapSize(4, 3)
                    U.SetMiniMapData(0, 5, 1, true)
                    U.RefreshMiniMap()");
                BattleChapterMiniMap chapterMap = Singleton<BattleChapterMiniMapMgr>.Instance.MiniMap;
                Texture2D mask = chapterMap.rangeQuad.GetComponent<Renderer>().sharedMaterial.GetTexture("_MaskTex") as Texture2D;
                Assert.Equal(Color.white, mask.GetPixel(0, 2));
                Assert.Equal(Color.black, mask.GetPixel(0, 0));
                Assert.Equal(4 * 12, chapterMap.transform.Find("icon").GetComponent<MeshFilter>().sharedMesh.vertexCount);
                swf2D.xLuaEnv.DoString("CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils.CloseMiniMap()");

                // The world map's objects round the own city (example/lodparts.lua) show on the map and their LOD parts
                // hide them as the camera zooms out: the ships, planes and the battle's troop icon just under the
                // minimap's height, all farther out; the fortress warnings by height; the island's port and habitats
                // go below the city-port height.
                Example.MiniMapPrefabs.BuildOcean();
                Assert.Equal(0, Example.LuaRunner.RunLua(swf2D.xLuaEnv, Path.Combine(Example.Program.FindRepoRoot(), "example", "lodparts.lua")));
                XLua.LuaTable seen = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("seen");
                Assert.Equal("AllianceBoss, AllianceFlag, BTower, Bombers, Headquarters, NPCShip, RelicBaseElement, Scout, Unknown", seen.Get<string>("on the map"));
                Assert.Equal("Bombers, NPCShip, Scout, troop icon shown true at scale 0.34", seen.Get<string>("in the minimap"));
                Assert.Equal("none, troop icon shown false", seen.Get<string>("farther out"));
                Assert.Equal("map's true, high minimap's false", seen.Get<string>("warnings in the minimap"));
                Assert.Equal("map's false, high minimap's true", seen.Get<string>("warnings far out"));
                Assert.Equal("port true, habitats 2", seen.Get<string>("at the island"));
                Assert.Equal("port false, habitats 0", seen.Get<string>("zoomed out"));
            });
        }

        [Fact]
        public void OwnCityHangsOutsideTheKindNodesWithItsHeadAndADeletedPointLeaves()
        {
            WithStartedGame(() =>
            {
                ZoomIntoTheMinimapWithLuasPoints();
                MiniMapMgr mgr = Singleton<MiniMapMgr>.Instance;
                // The player's own city hangs straight under the point root (the kind toggles never hide it), with
                // the player's head (head 2) over it.
                GameObject own = mgr.GetMyCity();
                Assert.Same(mgr.pointRoot.transform, own.transform.parent);
                PlayerHead head = own.GetComponentInChildren<PlayerHead>();
                Assert.True(head.allHeadIcon[1].activeSelf && !head.allHeadIcon[0].activeSelf);

                // Lua deletes the resource point: its icon goes back to the pool, the others stay.
                KeyValuePair<string, GameObject> res = Assert.Single(mgr.pointsDict, kv => kv.Key.StartsWith("Resource_"));
                int pos = res.Value.GetComponent<MiniMapBaseIcon>().pos;
                swf2D.xLuaEnv.DoString("CS.MiniMapUtils.OnOceanPointDeleted('Resource', CS.WorldMapConfig.PosToViewTile(" + pos + "), " + pos + ", 0)");
                Assert.False(res.Value.activeSelf);
                Assert.Equal(3, mgr.pointsDict.Count);
            });
        }

        [Fact]
        public void TerritoryFromLuaIsOneRoundedOutlineRoundTheTilesAndGoesWhenNoLongerSent()
        {
            WithStartedGame(() =>
            {
                // The territory roots as a restart leaves them (the last run's scene is gone).
                ContainerMgr.Instance.OnRestart();
                EngineLoop.Step();
                // Alliance 7's territory: the 3 x 3 tiles round (20, 20), a diamond of side 3 on the map.
                swf2D.xLuaEnv.DoString(@"
                    local T = require 'territory'
                    CS.BaseMapUtils.SetMapTerritoryDatas({ T.Data(20, 20, 1, 7, 'FF0000', true) })
                ");
                MapAllianceTerritory territory = Assert.Single(ContainerMgr.Instance.Territory[0].GetComponentsInChildren<MapAllianceTerritory>());
                Vector2 centre = WorldMapConfig.CoordinateToPos(200020);
                Assert.Equal(new Vector3(centre.x, 0f, centre.y), territory.transform.position);

                // One closed outline of 4 corners, each rounded into 7 points, each point with one vertex per line
                // width; the zero-width ring runs round the diamond inside its corners (1.5 from the centre).
                Mesh mesh = territory.m_corner.GetComponent<MeshFilter>().sharedMesh;
                int rings = territory.k_lineWidthList.Length;
                Assert.Equal(4 * 7 * rings, mesh.vertices.Length);
                Assert.Equal(mesh.vertices.Length, mesh.uv.Length);
                int zeroRing = Array.IndexOf(territory.k_lineWidthList, 0f);
                for (int i = zeroRing; i < mesh.vertices.Length; i += rings)
                {
                    Vector3 v = mesh.vertices[i];
                    float d = Mathf.Abs(v.x) + Mathf.Abs(v.z);
                    Assert.True(d <= 1.5f + 1e-4f && d > 1.2f, "outline point " + v);
                }
                // Coloured in the alliance's colour (packed with the highlight factor), built material.
                Assert.Equal(0.1f * Color.red, mesh.colors[0]);
                Assert.Equal("Territory0", territory.m_corner.GetComponent<MeshRenderer>().sharedMaterial.name);

                // The next list Lua sends no longer holds alliance 7: its territory goes back to the pool.
                swf2D.xLuaEnv.DoString("CS.BaseMapUtils.SetMapTerritoryDatas({})");
                Assert.Empty(ContainerMgr.Instance.Territory[0].GetComponentsInChildren<MapAllianceTerritory>());
            });
        }

        [Fact]
        public void AreaMinimapFromLuaBuildsTheMapsAreasBorderAndTowerIcons()
        {
            WithStartedGame(() =>
            {
                Example.MiniMapPrefabs.BuildMapSettings();
                GameObject holder = Example.MiniMapPrefabs.BuildMiniMap();
                EngineLoop.Step();
                // NewMiniMapInit has handed the minimap's parts to NewMiniMapMgr.
                NewMiniMapMgr mgr = NewMiniMapMgr.Instance;
                Assert.Same(holder, mgr.m_holder);
                Assert.Same(holder.transform.Find("MiniMapUI/MiniMapCamera").GetComponent<Camera>(), mgr.MiniMapCamera);

                // The map's two areas (west and east of x = 0), the border round them, the centre tower of the west
                // area (Lua's tower type 4) and a tower of the east one.
                swf2D.xLuaEnv.DoString("require('areaminimap').Show(330033, 70007)");

                // Each area is its polygon from the map data, coloured for its level's hydra colour.
                STowerArea areas = TerrainManager.getInstance().sData.mapTowerArea;
                foreach (int id in new[] { 1, 2 })
                {
                    MiniMapDist area = holder.transform.Find("Area/dist" + id).GetComponent<MiniMapDist>();
                    Mesh mesh = area.objArea.GetComponent<MeshFilter>().sharedMesh;
                    Assert.Equal(areas.area[id].Length, mesh.vertexCount);
                    Assert.Equal(areas.pointList[areas.area[id][1]], mesh.vertices[1]);
                    Assert.Equal(WorldMapMgr.GetHydraBgColor(id == 1 ? 3 : 2) * area.m_areaHilght * 0.1f, mesh.colors[0]);
                }
                // The outer border: three rings of the six border points.
                MiniMapShareArea border = holder.transform.Find("Area/border").GetComponent<MiniMapShareArea>();
                Assert.Equal(6 * 3, border.GetComponent<MeshFilter>().sharedMesh.vertexCount);
                // The towers stand at their tiles, shown, with the centre tower's and the normal tower's icon.
                Transform centre = holder.transform.Find("TowerIcons/Tower4_330033");
                Transform normal = holder.transform.Find("TowerIcons/Tower1_70007");
                Assert.True(centre.gameObject.activeSelf && normal.gameObject.activeSelf);
                Assert.Equal(new Vector3(-13f, 0f, 0f), centre.position);
                Assert.Equal("MiniMapCenterTowerIcon", TowerMaterial(centre));
                Assert.Equal("MiniMapTowerIcon", TowerMaterial(normal));
                // Two more towers of the same owner at other checkpoints: each tower's logo shows its own
                // checkpoint's cell of the tower sheet.
                swf2D.xLuaEnv.DoString("local icons = { { pos = 50005, type = 1, owner = SA_WorldPointOwner.Enemy }, { pos = 90009, type = 3, owner = SA_WorldPointOwner.Enemy } }\n" +
                    "CS.MiniMapUtils.CreateAllTowerIcons(icons)\nCS.NewMiniMapMgr.Instance:CreateAllTowerIcons()\n" +
                    "CS.MiniMapUtils.SetMiniMapTowerIcons(icons)\nCS.NewMiniMapMgr.Instance:SetMiniMapTowerIcons()");
                Func<string, float> cell = name => holder.transform.Find("TowerIcons/" + name).GetComponent<MiniMapTowerIcon>().logo.GetComponent<MeshFilter>().sharedMesh.uv[0].x;
                Assert.Equal(0f, cell("Tower0_50005"), 3);
                Assert.Equal(1f / 3f, cell("Tower1_70007"), 3);
                Assert.Equal(2f / 3f, cell("Tower2_90009"), 3);
            });
        }

        [Fact]
        public void SelectAreaPhaseNamesTheAreasAndLocksTheLockedOneUntilTheIconsAreRemoved()
        {
            WithStartedGame(() =>
            {
                Example.MiniMapPrefabs.BuildMapSettings();
                GameObject holder = Example.MiniMapPrefabs.BuildMiniMap();
                EngineLoop.Step();
                swf2D.xLuaEnv.DoString("require('areaminimap').SelectArea(330033, 70007)");

                // The centre area carries its centred name; area 2 around it its name and its lock, and neither shows
                // the in-game name or emblem.
                MiniMapDist centre = holder.transform.Find("Area/dist1").GetComponent<MiniMapDist>();
                MiniMapDist around = holder.transform.Find("Area/dist2").GetComponent<MiniMapDist>();
                Assert.Equal("Capital", centre.gameTextBigCenter.text);
                Assert.Equal("North", around.gameTextBig.text);
                Assert.Same(around.objBase.transform, around.LockIcon.transform.parent);
                Assert.True(around.m_isLock);
                Assert.False(around.objIcon.gameObject.activeSelf || around.gameText.gameObject.activeSelf);

                // Once an area is chosen, the phase's names and icons are removed.
                swf2D.xLuaEnv.DoString("CS.NewMiniMapMgr.Instance:RemoveAreaIcon()");
                EngineLoop.Step();
                Assert.True(around.LockIcon == null && around.gameTextBig == null && centre.gameTextBigCenter == null);
            });
        }

        /// <summary>
        /// The minimap's alpha list is rebuilt from its shared materials, the member cities' and troop states' among
        /// them; and in the select-area phase an area picked, cleared and picked again blinks again.
        /// </summary>
        [Fact]
        public void AlphaMaterialsLoadFromTheMinimapBundleAndAClearedAreaCanBePickedAgain()
        {
            WithStartedGame(() =>
            {
                Example.MiniMapPrefabs.BuildMapSettings();
                GameObject holder = Example.MiniMapPrefabs.BuildMiniMap();
                EngineLoop.Step();
                swf2D.xLuaEnv.DoString(@"
                    CS.MiniMapMgr.Instance:ResetAlphaMaterials()
                    require('areaminimap').SelectArea(330033, 70007)");
                EngineLoop.Step();
                // Each pick and the clearing a frame apart, as the taps come (a cleared area's blink goes at the frame's end).
                swf2D.xLuaEnv.DoString(@"
                    CS.WorldMapMgr.bIsInSelectAreaPhaseFlag = true
                    CS.NewMiniMapMgr.Instance:SelectArea(1)
                    CS.UnityEngine.EngineLoop.Step()
                    CS.NewMiniMapMgr.Instance:ClearSelectArea()
                    CS.UnityEngine.EngineLoop.Step()
                    CS.NewMiniMapMgr.Instance:SelectArea(1)");
                WorldMapMgr.bIsInSelectAreaPhaseFlag = false;
                EngineLoop.Run(5);
                List<string> names = Singleton<MiniMapMgr>.Instance.m_alphaMaterials.ConvertAll(m => m.name);
                foreach (string name in new[] { "MiniRealMapCityIconMine", "MiniRealMapCityIconFriend", "MapElementTroopStatus0", "MapElementTroopStatus3" })
                {
                    Assert.Contains(name, names);
                }
                Assert.True(holder.transform.Find("Area/dist1").GetComponent<Animation>().IsPlaying("areaAnim"));
            });
        }

        static string TowerMaterial(Transform tower)
        {
            return tower.GetComponent<MiniMapTowerIcon>().minimapIcon.logo.GetComponent<Renderer>().sharedMaterial.name;
        }

        [Fact]
        public void AllyMarkFromLuaShowsItsMaskAndMinimapMarkAtTheTileAndGoesWhenHidden()
        {
            WithStartedGame(() =>
            {
                Example.MiniMapPrefabs.BuildMapSettings();
                EngineLoop.Step();
                // Alliance mark "attack" on tile (18, 22), with its description.
                swf2D.xLuaEnv.DoString(@"
                    function Mark(visible)
                        CS.WorldMapMgr.getInstance():UpdateMapMarkUI({ visible, '180022', 'MapAllyMaskAttack', '-1', '-1', '0',
                            'Attack here', tostring(SA_FavoritesType.STOW_U_ATTACK) })
                    end
                    Mark('1')
                ");
                Transform ui = UIManager.GetInstance().MapMarksUITrans[180022];
                Vector2 tile = WorldMapConfig.CoordinateToPos(180022);
                Vector3 at = new Vector3(tile.x, 0f, tile.y) + new Vector3(0.5f, 0f, -0.5f);
                Assert.Equal(at, ui.position);
                UIMapAllyMarkDescriptionPop pop = ui.GetComponent<UIMapAllyMarkDescriptionPop>();
                Assert.Equal("Attack here", pop.text.text);
                // The mask stands there with the attack mask under its base; the real minimap's mark is in the
                // attack colour.
                GameObject mask = pop.markEffectObj;
                Assert.Same(Singleton<MiniMapMgr>.Instance.mapAllyMaskParent.transform, mask.transform.parent);
                Assert.Equal(at, mask.transform.position);
                Assert.True(mask.GetComponent<MapAllyMask>().m_base.GetComponentInChildren<MapAllyMaskEffect>() != null);
                MiniRealMapAllyMark real = Singleton<MiniMapMgr>.Instance.realMapAllyMarkParent.GetComponentInChildren<MiniRealMapAllyMark>();
                Assert.Equal(at, real.transform.position);
                Assert.Equal(MiniMapMgr.allyMarkColor[InvokeLua.Instance.GetLuaConst("SA_FavoritesType.STOW_U_ATTACK")],
                    real.logo.GetComponent<MeshFilter>().mesh.colors[0]);

                // Hidden: the pop goes, and the mask and the minimap mark go back to their pools.
                swf2D.xLuaEnv.DoString("Mark('0')");
                EngineLoop.Step();
                Assert.False(UIManager.GetInstance().MapMarksUITrans.ContainsKey(180022));
                Assert.True(ui == null);
                Assert.False(mask.activeSelf);
                Assert.False(real.gameObject.activeSelf);
            });
        }

        static T Icon<T>(MiniMapMgr mgr, string kind, int pos) where T : MiniMapBaseIcon
        {
            GameObject obj = null;
            foreach (KeyValuePair<string, GameObject> kv in mgr.pointsDict)
            {
                if (kv.Key.StartsWith(kind + "_" + pos + "_"))
                {
                    obj = kv.Value;
                }
            }
            Assert.True(obj != null);
            Assert.Equal(kind, obj.transform.parent.name);
            Vector2 at = WorldMapConfig.CoordinateToPos(pos);
            Assert.Equal(new Vector3(at.x, 0f, at.y), obj.transform.position);
            T icon = obj.GetComponent<T>();
            Assert.True(icon != null);
            Assert.Equal(pos, icon.pos);
            return icon;
        }

        static Vector3 MinTile(Transform ring)
        {
            Vector3 min = new Vector3(float.MaxValue, 0f, float.MaxValue);
            foreach (Transform t in ring)
            {
                min = Vector3.Min(min, t.position);
            }
            return min;
        }

        [Fact]
        public void ServerMapFromLuaBuildsBlocksAroundTheCameraAndAsksLuaForTheirServers()
        {
            WithStartedGame(() =>
            {
                swf2D.xLuaEnv.DoString(@"
                    asked = {}
                    function LuaSendServerInfoReq(ids)
                        for i = 1, #ids do asked[#asked + 1] = ids[i] end
                    end
                    CS.ServerMapBridge.SetServerCount(20)
                    CS.ServerMapBridge.OpenServerMap()
                    CS.ServerMapBridge.SetMapSize(3)
                    CS.ServerMapBridge.SetViewSize(1)
                ");
                EngineLoop.Step();
                ServerMap map = GameObject.FindObjectOfType<ServerMap>();
                Assert.True(map != null);
                // One block in view (view size 1): the block under the camera, with its style's mesh.
                ServerBlock[] blocks = map.GetComponentsInChildren<ServerBlock>(true);
                ServerBlock block = Assert.Single(blocks);
                Assert.Equal(2, block.blockID);
                Assert.Equal(ServerMapUtils.GetBlockPos(2), block.GetPosition());
                Assert.True(block.transform.Find("ServerBlock03") != null);
                // Lua is asked for the servers of that block it has not sent yet: 15..20 (20 servers in all).
                XLua.LuaTable asked = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("asked");
                Assert.Equal(6, asked.Length);
                Assert.Equal(15, asked.Get<int, int>(1));
                Assert.Equal(20, asked.Get<int, int>(6));
                // Lua sends server 17's info: its label on the block shows the server's name.
                swf2D.xLuaEnv.DoString("local s = CS.XLuaStruct.ServerInfo()\ns.mapID, s.serverName, s.unionName = 17, 'S17', 'U'\nCS.ServerMapBridge.AddServerInfos({ s })");
                Assert.Equal("S17", block.GetComponentInChildren<ServerView>().serverName.text);

                swf2D.xLuaEnv.DoString("CS.ServerMapBridge.SelectServer(17)");
                // Server 17 is block 2's third area: its overlay is built from the style's area data.
                Transform area = block.transform.Find("area_0_3");
                Assert.True(area != null);
                Assert.Equal(3, area.GetComponent<MeshFilter>().sharedMesh.vertices.Length);

                swf2D.xLuaEnv.DoString("CS.ServerMapBridge.UnselectServer(17)");
                EngineLoop.Step();
                Assert.True(block.transform.Find("area_0_3") == null);
            });
        }

        [Fact]
        public void OwnCityListGivesHeaderAndOneBuildingPerTriple()
        {
            CacheCity city = CacheCity.CreateCacheCity("1203\x0001" + "5550666\x0001" + "90001\x0001" + "7\x0001" + "3\x0001" + "4\x0001" + "12\x0001" + "-1\x0001" + "6",
                '\x01', ECityDetailLevel.City);

            Assert.Equal(1203, city.tileKey);
            Assert.Equal(5550666, city.pos);
            Assert.Equal(90001L, city.playerID);
            Assert.Equal(ECityDetailLevel.City, city.detailLevel);
            Assert.Equal(2, city.cityBuilding.Count);
            Assert.Equal(7, city.cityBuilding[0].id);
            Assert.Equal(3, city.cityBuilding[0].tx);
            Assert.Equal(4, city.cityBuilding[0].ty);
            Assert.Equal(12, city.cityBuilding[1].id);
            Assert.Equal(-1, city.cityBuilding[1].tx);
            Assert.Equal(6, city.cityBuilding[1].ty);
        }

        [Fact]
        public void OwnCityListWithAnIncompleteTripleThrows()
        {
            Assert.ThrowsAny<IndexOutOfRangeException>(() => CacheCity.CreateCacheCity("1\x0001" + "2\x0001" + "3\x0001" + "7\x0001" + "3"));
        }

        [Fact]
        public void ClosedBorderJoinsEachQuadToTheNextAtTheCorners()
        {
            EngineLoop.Reset();
            GameObject obj = new GameObject("border");
            Border border = obj.AddComponent<Border>();
            border.borderWidth = 1f;
            border.connectEnds = true;
            border.points = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) };

            border.Refresh();

            Mesh mesh = obj.GetComponent<MeshFilter>().sharedMesh;
            Assert.Equal(16, mesh.vertices.Length);
            Assert.Equal(24, mesh.triangles.Length);
            Vector3 pivot = obj.transform.position;
            Assert.True(Vector3.Distance(new Vector3(5, 0, 5), pivot) < 1e-4f);
            // Each quad's end corners are the next quad's start corners, and the last quad closes onto the first.
            Vector3[] v = mesh.vertices;
            for (int i = 0; i < 16; i += 4)
            {
                int next = (i + 4) % 16;
                Assert.True(Vector3.Distance(v[i + 2], v[next]) < 1e-4f);
                Assert.True(Vector3.Distance(v[i + 3], v[next + 1]) < 1e-4f);
            }
            // The corners lie one border width off the square's corners, inside and outside.
            Vector3 c = v[2] + pivot;
            Vector3 d = v[3] + pivot;
            Assert.True(Mathf.Abs(Mathf.Abs(c.x - 10f) - 1f) < 1e-3f && Mathf.Abs(Mathf.Abs(c.z) - 1f) < 1e-3f);
            Assert.True(Mathf.Abs(Mathf.Abs(d.x - 10f) - 1f) < 1e-3f && Mathf.Abs(Mathf.Abs(d.z) - 1f) < 1e-3f);
        }
    }
}
