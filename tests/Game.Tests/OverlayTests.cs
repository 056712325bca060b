using System;
using System.IO;
using UnityEngine;
using XLua;
using Xunit;

namespace Game.Tests
{
    // The overlay, moving-NPC and own-city jobs through the example's scene and the real Lua state.
    public class OverlayTests
    {
        /// <summary>
        /// Starts the example's scene (the start up to DataLoadingDone), enters the world map, runs check with
        /// the game's Lua state, and stops the scene.
        /// </summary>
        static void InMap(Action<LuaEnv> check)
        {
            TextWriter oldOut = Console.Out;
            Console.SetOut(new StringWriter());
            bool done;
            // Each session starts as a fresh program: the scene's GameUtils registers itself as the coroutine host
            // again (the engine loop's reset destroyed the last one).
            typeof(GameUtils).GetField("isFirstInit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
            try
            {
                Resources.RootPath = null;
                Example.Program.SetPaths(Example.Program.FindRepoRoot());
                Example.Program.BuildScene();
                done = Example.Program.RunUntil(() => Loading.isLoadingDataDone, Example.Program.k_maxStartFrames);
            }
            finally
            {
                Console.SetOut(oldOut);
            }
            Assert.True(done);
            try
            {
                swf2D.xLuaEnv.DoString("CS.Loading.IsMap = true\nCS.Loading.IsLoading = false\nCS.WorldMapMgr.getInstance().hasEnterGame = true\n");
                check(swf2D.xLuaEnv);
            }
            finally
            {
                Loading.IsMap = false;
                WorldMapMgr.getInstance().hasEnterGame = false;
                Example.Program.Stop();
            }
        }

        static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                EngineLoop.Step();
            }
        }

        static Vector3 CellPos(int x, int y)
        {
            Vector2 p = WorldMapConfig.CoordinateToPos(x, y);
            return new Vector3(p.x, 0f, p.y);
        }

        static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", was " + actual);
        }

        [Fact]
        public void NpcRouteGoesRoundTheReefAndTheShipSailsItBackAndForthOnServerTime()
        {
            InMap(lua =>
            {
                // Path 11 from cell (10, 20) to cell (30, 20) on the map loaded at start: its reef runs along x = 20
                // from y = 5 to y = 34.
                lua.DoString(@"
                    tiles = {}
                    function LuaSetMovingTileList(pathID, list) tiles[pathID] = list end
                    local npc = CS.NPCMgr.getInstance()
                    npc:GetMovingTileList(11, 100020, 300020)
                    npc:AddNPC(11, 1, 100020, 300020, CS.GameUtils.ServerTimeMSec, 'NPCShip', 10000)
                    npc:OnAddNPCEnd()
                ");
                string[] cells = lua.Global.Get<LuaTable>("tiles").Get<int, string>(11).Split('\u0002');
                Assert.Equal("100020", cells[0]);
                // The route ends once on its destination.
                Assert.Equal("300020", cells[cells.Length - 1]);
                Assert.NotEqual("300020", cells[cells.Length - 2]);
                foreach (string cell in cells)
                {
                    int key = int.Parse(cell);
                    int x = key / 10000, y = key % 10000;
                    Assert.True(x != 20 || y < 5 || y > 34, "the route crosses the reef at " + cell);
                }
                // Start and end lie at y = 20, so going round means leaving the reef's rows.
                Assert.Contains(cells, c => int.Parse(c) % 10000 > 34 || int.Parse(c) % 10000 < 5);

                GameObject ship = NPCMgr.getInstance().GetNPCObject(11, 1);
                Vector3 from = CellPos(10, 20), to = CellPos(30, 20);
                // 2 s of its 10 s leg: a fifth of the way out.
                Frames(60);
                Near(Vector3.Lerp(from, to, 0.2f), ship.transform.position);
                // 12 s: the second leg, a fifth of the way back.
                Frames(300);
                Near(Vector3.Lerp(to, from, 0.2f), ship.transform.position);
            });
        }

        [Fact]
        public void NpcSentStraightSailsFromItsPlaceOnItsRouteToTheDestinationUntilItsEndTime()
        {
            InMap(lua =>
            {
                // Ship 1 on path 14 leaves its route at its start, for cell (20, 20), in 4 s.
                lua.DoString(@"
                    local npc = CS.NPCMgr.getInstance()
                    local now = CS.GameUtils.ServerTimeMSec
                    npc:AddNPC(14, 1, 100020, 300020, now, 'NPCShip', 10000)
                    key = npc:UpdateMovingNPC(14, 1, now, now + 4000, 200020)");
                Assert.Equal(100020, lua.Global.Get<int>("key"));
                GameObject ship = NPCMgr.getInstance().GetNPCObject(14, 1);
                Frames(60);
                Near(Vector3.Lerp(CellPos(10, 20), CellPos(20, 20), 0.5f), ship.transform.position);
                Frames(70);
                Assert.Null(NPCMgr.getInstance().GetNPCObject(14, 1));
            });
        }

        [Fact]
        public void MarchRouteTileListEndsOnceOnItsDestination()
        {
            InMap(lua =>
            {
                object[] lists = lua.DoString(@"
                    return CS.WorldMapUtils.OnTroopBegin(0, table.concat({ 10, 20, 30, 20, 70, 9, 0, '', '', 0, '', '' }, '\1'))");
                string[] march = ((string)lists[0]).Split('\u0001');
                // The march's list ends with the destination, then its army info.
                Assert.Equal("300020", march[march.Length - 2]);
                Assert.NotEqual("300020", march[march.Length - 3]);
            });
        }

        [Fact]
        public void PathsTheServerNoLongerReportsLoseTheirShipsAtTheBatchEnd()
        {
            InMap(lua =>
            {
                lua.DoString(@"
                    local npc = CS.NPCMgr.getInstance()
                    local now = CS.GameUtils.ServerTimeMSec
                    npc:AddNPC(21, 1, 100020, 300020, now, 'NPCShip', 10000)
                    npc:AddNPC(22, 1, 100020, 300020, now, 'NPCShip', 10000)
                    npc:OnAddNPCEnd()
                    npc:AddNPC(21, 1, 100020, 300020, now, 'NPCShip', 10000)
                    npc:OnAddNPCEnd()");
                GameObject kept = NPCMgr.getInstance().GetNPCObject(21, 1);
                Assert.NotNull(kept);
                Assert.True(kept.activeSelf);
                // Path 22 was not in the second batch: its ship went back to the pool and left the manager.
                Assert.Null(NPCMgr.getInstance().GetNPCObject(22, 1));
                Assert.Null(WorldMapMgr.getInstance().FindPointObject("NPC_M_22_1"));
            });
        }

        [Fact]
        public void ATipPastItsEndOrTakenAwayStopsReportingAndItsComponentTurnsOff()
        {
            InMap(lua =>
            {
                lua.DoString(@"
                    reports = 0
                    function LuaUpdateTipPosView(key1) reports = reports + 1 end
                    local npc = CS.NPCMgr.getInstance()
                    npc:AddNPC(23, 1, 100020, 300020, CS.GameUtils.ServerTimeMSec + 1e9, 'NPCShip', 10000)
                    npc:AddNPC(23, 2, 100020, 300020, CS.GameUtils.ServerTimeMSec + 1e9, 'NPCShip', 10000)
                    npc:OnWorldNPCTipChanged(23, 1, 1, 'Attack', '', CS.GameUtils.ServerTimeMSec + 1000)
                    npc:OnWorldNPCTipChanged(23, 2, 1, 'Attack', '', 0)");
                TipPos ending = NPCMgr.getInstance().GetNPCObject(23, 1).GetComponent<TipPos>();
                TipPos open = NPCMgr.getInstance().GetNPCObject(23, 2).GetComponent<TipPos>();
                Frames(15);
                // Both report each frame while live.
                Assert.Equal(30L, lua.DoString("return reports")[0]);
                Frames(30);
                Assert.False(ending.enabled);
                Assert.True(open.enabled);

                // Lua takes the second tip away: it reports no more and turns off too.
                lua.DoString("CS.NPCMgr.getInstance():OnWorldNPCTipChanged(23, 2, 0, 'Attack', '', 0)");
                long before = (long)lua.DoString("return reports")[0];
                Frames(5);
                Assert.Equal(before, (long)lua.DoString("return reports")[0]);
                Assert.False(open.enabled);
            });
        }

        [Fact]
        public void NpcTipReportsTheShipsScreenPlaceToLuaAsTheCameraMoves()
        {
            InMap(lua =>
            {
                // Ship 1 on path 12 waits at cell (10, 20) (its start is far ahead) with an "Attack" tip.
                lua.DoString(@"
                    tips = {}
                    function LuaUpdateTipPosView(key1, key2, vx, vy, scale, args, dbID)
                        tips[#tips + 1] = { key1 = key1, key2 = key2, vx = vx, vy = vy }
                    end
                    local npc = CS.NPCMgr.getInstance()
                    npc:AddNPC(12, 1, 100020, 300020, CS.GameUtils.ServerTimeMSec + 1e9, 'NPCShip', 10000)
                    npc:OnWorldNPCTipChanged(12, 1, 1, 'Attack', '', 0)
                ");
                Frames(1);
                Vector3 ship = CellPos(10, 20);
                Vector3 view = Camera.main.WorldToViewportPoint(ship);
                LuaTable tips = lua.Global.Get<LuaTable>("tips");
                LuaTable tip = tips.Get<int, LuaTable>(tips.Length);
                Assert.Equal("Attack", tip.Get<string, string>("key1"));
                Assert.Equal((100000000 + 12 * 10000 + 1).ToString(), tip.Get<string, string>("key2"));
                Assert.Equal(view.x, tip.Get<string, float>("vx"), 3);
                Assert.Equal(view.y, tip.Get<string, float>("vy"), 3);

                // The camera centres on the ship: the next reports put it in the middle of the screen.
                int before = tips.Length;
                CameraUtils.Instance.MoveToPosition(new Vector2(ship.x, ship.z), true);
                Frames(2);
                tip = tips.Get<int, LuaTable>(tips.Length);
                Assert.True(tips.Length > before);
                Assert.Equal(0.5f, tip.Get<string, float>("vx"), 3);
                Assert.Equal(0.5f, tip.Get<string, float>("vy"), 3);
            });
        }
        [Fact]
        public void TowerPointFromLuaReportsItsScreenPlaceWhenTheCameraMoves()
        {
            InMap(lua =>
            {
                // A bombard tower at cell (15, 25) with the view key Lua gave it.
                lua.DoString(@"
                    views = {}
                    function LuaSetPosView(key, pos, vx, vy, args) views[#views + 1] = { key = key, pos = pos, vx = vx, vy = vy } end
                    local pos = 150025
                    local tile = CS.WorldMapConfig.PosToViewTile(pos)
                    local U = CS.LuaWorldMapUtils.WorldMapUtils
                    U.ParseBTowerPointInfo(CS.LuaWorldMapUtils.PointBTower('BTower', tile, pos, 0, 'Tower', 0, '', 1, 0, '', '',
                        'BTowerView', 0, '0', 0, 0, 0), 'UpdateOceanPoint')
                    U.UpdateOceanPointsEnd(tile)");
                Frames(3);
                LuaTable views = lua.Global.Get<LuaTable>("views");
                // One report (its first frame); the camera has not moved since.
                Assert.Equal(1, views.Length);
                LuaTable view = views.Get<int, LuaTable>(1);
                Assert.Equal("BTowerView", view.Get<string, string>("key"));
                Assert.Equal(150025, view.Get<string, int>("pos"));
                Vector3 tower = CellPos(15, 25);
                Assert.Equal(Camera.main.WorldToViewportPoint(tower).y, view.Get<string, float>("vy"), 3);

                // The camera centres on the tower: one more report, the middle of the screen.
                CameraUtils.Instance.MoveToPosition(new Vector2(tower.x, tower.z), true);
                Frames(3);
                Assert.Equal(2, views.Length);
                view = views.Get<int, LuaTable>(2);
                Assert.Equal(0.5f, view.Get<string, float>("vx"), 3);
                Assert.Equal(0.5f, view.Get<string, float>("vy"), 3);
            });
        }

        [Fact]
        public void TowerPointOnAPrefabWithoutTheBombardPartStandsAndTellsLua()
        {
            InMap(lua =>
            {
                // A tower record whose prefab is the other tower's art (no ForDemoFakeBTower on it).
                lua.DoString(@"
                    views = {}
                    added = {}
                    function LuaSetPosView(key, pos, vx, vy, args) views[#views + 1] = { key = key, pos = pos } end
                    function LuaOnMapPointAddOK(pos) added[#added + 1] = pos end
                    local pos = 150025
                    local tile = CS.WorldMapConfig.PosToViewTile(pos)
                    local U = CS.LuaWorldMapUtils.WorldMapUtils
                    U.ParseBTowerPointInfo(CS.LuaWorldMapUtils.PointBTower('BTower', tile, pos, 0, 'Tower', 0, '', 1, 0, '', 'MTower',
                        'BTowerView', 0, '0', 0, 0, 0), 'UpdateOceanPoint')
                    U.UpdateOceanPointsEnd(tile)");
                Frames(3);
                LuaTable views = lua.Global.Get<LuaTable>("views");
                Assert.Equal(1, views.Length);
                Assert.Equal("BTowerView", views.Get<int, LuaTable>(1).Get<string, string>("key"));
                // The map told Lua the point is added once it stood.
                Assert.Equal(150025, lua.Global.Get<LuaTable>("added").Get<int, int>(1));
            });
        }

        [Fact]
        public void NpcCountdownTipFloatsAMapBarOverTheSailingShipUntilItsEnd()
        {
            InMap(lua =>
            {
                // The map scene's settings (SeaMapConfig holds the map UI), then ship 1 on path 13 sailing from now,
                // with a 4 s mission countdown (type 1) over it.
                Example.MiniMapPrefabs.BuildMapSettings();
                lua.DoString(@"
                    local npc = CS.NPCMgr.getInstance()
                    local now = CS.GameUtils.ServerTimeMSec
                    npc:AddNPC(13, 1, 100020, 300020, now, 'NPCShip', 10000)
                    npc:OnWorldNPCTipChanged(13, 1, 1, 'ProgressBar', table.concat({ 1, 0, 0 }, '\2'), now + 4000)");
                Frames(2);
                Transform ship = NPCMgr.getInstance().GetNPCObject(13, 1).transform;
                TipPos tip = ship.GetComponent<TipPos>();
                UIMap ui = tip.ui_MapUI.GetComponent<UIMap>();
                Assert.Same(UIManager.GetInstance().GetCanvasRoot().transform, ui.transform.parent);
                Assert.True(ui.ProgressBar.activeSelf);
                Assert.False(ui.Pop.activeSelf);
                // The bar floats half a unit over the ship (its mesh is at scale 1), and follows it.
                Near(ship.position + new Vector3(0f, 0.5f, 0f), ui.transform.position);
                Frames(60);
                Near(ship.position + new Vector3(0f, 0.5f, 0f), ui.transform.position);
                Assert.Equal("00:00:02", ui.PBText.text);
                Assert.InRange(ui.PBSlider.value, 0.2f, 0.6f);

                // Past its end the bar hides and the tip turns itself off.
                Frames(90);
                Assert.False(ui.ProgressBar.activeSelf);
                Assert.False(tip.enabled);
            });
        }

        const string k_rivalCity = @"
            local SEP1, SEP2 = '\1', '\2'
            pos = 150025
            tile = CS.WorldMapConfig.PosToViewTile(pos)
            CS.CityBuildingMgr.getInstance():InitBuildingInfo(table.concat({ 1015, 5, 5, 1, 1001, 3, 3, 1 }, SEP1), false)
            CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(pos), true)
            CS.UnityEngine.EngineLoop.Step()
            local simple = table.concat({ tile, pos, 90001, 1015, 10, 10, 1001, 20, 10 }, SEP2)
            local U = CS.LuaWorldMapUtils.WorldMapUtils
            U.ParseCityPointInfo(CS.LuaWorldMapUtils.PointCity('City', tile, pos, 90001, 'Rival', 0, '', '', 3, 0,
                1001, 0, 5, 0, '{}', 1, 0, 0, simple, '1', 0, 0, 5, 0, 0, 0, 0, 1, '', '', 0,
                CS.MainShipEquData(0, 0, 0, 0), false, 0, 0, -1, 0, {}), 'UpdateOceanPoint')
            U.UpdateOceanPointsEnd(tile)
        ";

        static CityTileComponent[] Buildings(GameObject city)
        {
            return city.transform.Find("CityBuildings").GetComponentsInChildren<CityTileComponent>();
        }

        [Fact]
        public void RivalCityFromLuaStandsOnItsIslandAndPlacesTheBuildingListLuaSends()
        {
            InMap(lua =>
            {
                // A rival's city at cell (15, 25), with its short building list (map detail): the headquarters at
                // tile (10, 10) and a cash building at (20, 10).
                lua.DoString(k_rivalCity);
                Frames(2);
                WorldMapMgr mgr = WorldMapMgr.getInstance();
                GameObject city = mgr.FindPointObject(mgr.mapInfo[10001][150025].gameObjectName);
                ForDemoFakeHeadQuaters hq = city.GetComponent<ForDemoFakeHeadQuaters>();
                Assert.Same(TerrainManager.getInstance().m_islandRootObj.transform, hq.island.parent);
                Assert.Equal(new Vector3(city.transform.position.x, 0f, city.transform.position.z), hq.island.position);
                CityTileComponent[] buildings = Buildings(city);
                Assert.Equal(2, buildings.Length);
                // The headquarters carries the city's level (5).
                Assert.Equal(1015005, buildings[0].m_assetID);
                Assert.Equal(1001000, buildings[1].m_assetID);

                // The camera is near: the city asked Lua for its full list, and Lua answers with a second cash
                // building ten tiles from the first.
                Assert.Equal("90001\u0001150025", lua.DoString("return received.GetPlayerCityDetail")[0]);
                lua.DoString(@"CS.MapDetailMgr.Instance:OnPlayerCityDetail(90001,
                    table.concat({ tile, pos, 90001, 1015, 10, 10, 1001, 20, 10, 1001, 20, 20 }, '\1'))");
                buildings = Buildings(city);
                Assert.Equal(3, buildings.Length);
                Vector3 a = buildings[1].transform.position, b = buildings[2].transform.position;
                Assert.Equal(20, buildings[2].m_tileX);
                Assert.Equal(20, buildings[2].m_tileY);
                Assert.Equal(a.y, b.y, 4);
                Assert.Equal(10 * CityTileConfig.CityTileSide, Vector3.Distance(a, b), 4);

                // The rival teleports away (its record and object go) and back in (Lua adds the point again).
                lua.DoString("CS.LuaWorldMapUtils.WorldMapUtils.OnOceanPointDeleted('City', tile, pos, 0)");
                Assert.False(mgr.mapInfo[10001].ContainsKey(150025));
                Assert.Null(mgr.FindPointObject(city.name));
                lua.DoString(k_rivalCity.Replace("'UpdateOceanPoint'", "'OnOceanPointAdded'"));
                Assert.True(mgr.FindPointObject(mgr.mapInfo[10001][150025].gameObjectName) != null);
            });
        }

        [Fact]
        public void RivalCityAndFortFromLuaShowTheirFireScoutShieldSnowIslandDockedShipAndLevel()
        {
            InMap(lua =>
            {
                // A rival's city (player 90002: the rival city test waits for 90001's building list) at cell (15, 25):
                // burning (needBurnState 2), scouted, shielded for an hour, on the snow island (skin 7) with its main
                // ship (1) docked; then the city changes to level 6.
                lua.DoString(@"
                    function LuaGetMarchMainShipPrefabName(id, isMonster, isDefend, isMaxStar, isSpec) return 'MarchMainShip_1' end
                    local pos = 150025
                    local tile = CS.WorldMapConfig.PosToViewTile(pos)
                    CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(pos), true)
                    CS.UnityEngine.EngineLoop.Step()
                    local shield = string.format('{""%d"": %d}', CS.InvokeLua.Instance:GetLuaConst('SA_Proto.CITY_STATUS_SHIELD'),
                        math.floor(CS.GameUtils.ServerTimeSec) + 3600)
                    local function city(level)
                        return CS.LuaWorldMapUtils.PointCity('City', tile, pos, 90002, 'Rival', 0, '', '', 3, 0, 1001, 0, level, 0,
                            shield, 1, 0, 0, table.concat({ tile, pos, 90002 }, '\2'), '1', 2, 1, 5, 0, 0, 0, 0, 1, '', '', 1,
                            CS.MainShipEquData(0, 0, 0, 0), false, 7, 0, -1, 0, {})
                    end
                    local U = CS.LuaWorldMapUtils.WorldMapUtils
                    U.ParseCityPointInfo(city(5), 'UpdateOceanPoint')
                    U.UpdateOceanPointsEnd(tile)
                    CS.UnityEngine.EngineLoop.Step()
                    U.ParseCityPointInfo(city(6), 'OnOceanPointChanged')");
                WorldMapMgr mgr = WorldMapMgr.getInstance();
                Transform city = mgr.FindPointObject(mgr.mapInfo[10001][150025].gameObjectName).transform;
                ForDemoFakeHeadQuaters hq = city.GetComponent<ForDemoFakeHeadQuaters>();
                // Fire, scout planes and shield stand on the city; from the map's distance all three show.
                CameraUtils.Instance.ZoomToDis(CameraLODConst.m_defaultMapDis, null, 0.5f, 0.5f, 0);
                Frames(30);
                foreach (string state in new[] { "CityFireBig", "CityScout", "Shield" })
                {
                    Transform obj = city.Find(state);
                    Near(city.position, obj.position);
                    Assert.True(obj.gameObject.activeInHierarchy, state);
                }
                Assert.True(city.Find("CityFireBig").GetComponent<LodCityFire>().m_fireNormal.activeSelf);
                // The snow island (with its bow and tree) under the island root, below the city.
                Assert.Equal("1P_land_snow", hq.island.name);
                Assert.Same(TerrainManager.getInstance().m_islandRootObj.transform, hq.island.parent);
                Assert.True(hq.island.Find("1P_land_snow/1p_land_ground/bowknot").gameObject.activeSelf);
                // The main ship docked off the city's cell, on its dock's mesh anchor.
                Transform dock = city.Find("StayShip");
                Near(CellPos(15, 25) + new Vector3(0.555f, 0f, 0.738f), dock.position);
                Assert.Same(hq.stayShipObj.transform.parent, dock.Find("Base/Mesh"));
                Assert.True(hq.stayShipObj.activeInHierarchy);
                // The level number over the headquarters.
                Transform level = hq.mesh.transform.Find("Resource_Lv_Point").GetChild(0);
                Assert.Equal("6", level.GetComponent<MapElementLevelNumber>().m_text.text);

                // A fort at cell (18, 25), changed to burn (needBurnState 1); Lua tells the map its shield ends in an
                // hour: the small fire stands on its model, the fort's shield over it.
                lua.DoString(@"
                    local pos = 180025
                    local tile = CS.WorldMapConfig.PosToViewTile(pos)
                    local function fort(burn) return CS.LuaWorldMapUtils.PointFort('Fort', tile, pos, 0, 'Fort', 0, '', 3, 0, 1, 1, 0, 0, 0, burn, 0) end
                    CS.LuaWorldMapUtils.WorldMapUtils.ParseFortPointInfo(fort(0), 'OnOceanPointAdded')
                    CS.LuaWorldMapUtils.WorldMapUtils.ParseFortPointInfo(fort(1), 'OnOceanPointChanged')
                    CS.WorldMapMgr.getInstance():OnFortShieldEndTimeChanged({ tostring(pos), tostring(tile), tostring(math.floor(CS.GameUtils.ServerTimeSec) + 3600) })");
                Frames(2);
                FortPoint fort = mgr.FindPointObject(mgr.mapInfo[10001][180025].gameObjectName).GetComponent<FortPoint>();
                Near(fort.fortMesh.transform.position, fort.transform.Find("CityFireSmall").position);
                Transform fortShield = fort.transform.Find("FortShield");
                Near(CellPos(18, 25), fortShield.position);
                Assert.True(fortShield.gameObject.activeInHierarchy);
            });
        }

        [Fact]
        public void OwnCityFromLuaTakesTheHomeCitysBuildingsOntoTheMapAroundIt()
        {
            // The home city's grid origin and layout direction are static: they are put back for the tests after.
            float startX = CityTileConfig.TileStartX, startY = CityTileConfig.TileStartY;
            int baseDir = CityBuildingMgr.getInstance().m_baseDir;
            try
            {
                OwnCityOnTheMap();
            }
            finally
            {
                CityTileConfig.TileStartX = startX;
                CityTileConfig.TileStartY = startY;
                CityBuildingMgr.getInstance().m_baseDir = baseDir;
            }
        }

        static void OwnCityOnTheMap()
        {
            InMap(lua =>
            {
                // The home city (its tiles, the building sizes, the headquarters and a cash building), then the
                // player's own city point at the player's cell (10, 30).
                lua.DoString(@"
                    ShipyardMgrNew = { OnCityReSet = function(self) cityReset = true end }
                    local M = CS.CityBuildingMgr.getInstance()
                    local tiles = CS.UnityEngine.Object.Instantiate(CS.TerrainManager.getInstance():GetCityRelatedPrefabByName('CityTiles'))
                    M.m_allTileParent = tiles
                    M.m_allTile:Clear()
                    for i = 0, tiles.transform.childCount - 1 do M.m_allTile:Add(tiles.transform:GetChild(i).gameObject) end
                    M:InitBuildingInfo(table.concat({ 1001, 3, 3, 1, 1015, 5, 5, 1 }, '\1'))
                    M:InitAllTileMap(CS.UnityEngine.Vector3.zero)
                    M:OnBuildingChanged(table.concat({ 11, 1001001, 5, 5, 0, 0, 13, 1015005, 20, 20, 0, 0 }, '\1'))
                    local pos = 100030
                    local tile = CS.WorldMapConfig.PosToViewTile(pos)
                    CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(pos), true)
                    CS.UnityEngine.EngineLoop.Step()
                    local mine = CS.InvokeLua.Instance:GetLuaConst('SA_WorldPointOwner.Mine')
                    local U = CS.LuaWorldMapUtils.WorldMapUtils
                    U.ParseCityPointInfo(CS.LuaWorldMapUtils.PointCity('City', tile, pos, 1001, 'Captain', 0, '', '', mine, 0,
                        1001, 0, 5, 0, '{}', 1, 0, 0, table.concat({ tile, pos, 1001 }, '\2'), '1', 0, 0, 5, 0, 0, 0, 0, 1, '', '', 0,
                        CS.MainShipEquData(0, 0, 0, 0), false, 0, 0, -1, 0, {}), 'UpdateOceanPoint')
                    U.UpdateOceanPointsEnd(tile)");
                CityBuildingMgr home = CityBuildingMgr.getInstance();
                Transform cash = home.GetBuildingComponent(11).transform, hq = home.GetBuildingComponent(13).transform;
                float apart = Vector3.Distance(cash.position, hq.position);
                Frames(2);

                // The buildings now stand in the city's building node, on the 40 x 40 tile grid centred on the city,
                // laid out as at home (turned to the city's slot direction).
                GameObject city = WorldMapMgr.getInstance().utilsMyCity.myCity;
                Transform node = city.transform.Find("CityBuildings");
                Assert.Same(node, cash.parent);
                Assert.Same(node, hq.parent);
                float half = CityTileConfig.CityTileAmountPerRow * CityTileConfig.CityTileSide / 2f;
                Assert.Equal(city.transform.position.x - half, CityTileConfig.TileStartX, 4);
                Assert.Equal(city.transform.position.z - half, CityTileConfig.TileStartY, 4);
                Assert.Equal(apart, Vector3.Distance(cash.position, hq.position), 4);
                foreach (Transform b in new[] { cash, hq })
                {
                    Assert.InRange(b.position.x, city.transform.position.x - half, city.transform.position.x + half);
                    Assert.InRange(b.position.z, city.transform.position.z - half, city.transform.position.z + half);
                }
                Assert.Equal("", lua.DoString("return received.MapCityLoadEnd")[0]);
                Assert.Equal(true, lua.DoString("return cityReset")[0]);
            });
        }
    }
}
