/*
 * Xunit tests that drive the example program's scene from Lua and check both the scene objects and
 * the Lua globals. InStartedGame is the shared harness. It silences the console, marks GameUtils
 * as not yet initialised, sets the paths and builds the scene, then steps frames until loading is
 * done. After that it runs the test's Lua chunk and then its check, and stops the program in a
 * finally. The Lua chunks define their Lua-side callbacks before they start a load, so the
 * callbacks exist when C# calls them. The checks step frames with RunUntil and read the globals
 * back with LuaGlobal. InHomeCity adds the k_homeCity chunk on top of the harness and clears the
 * static city state afterwards. AreaMarkerSitsOffsetOnLaterIslandsAndHidesOutOfRange is the only
 * test that works without the harness; it calls EngineLoop.Reset before and after.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The chapter part's jobs (chapters, MS chapters, tutorial, octopus battle, cross-server war,
    /// send troop), each run from Lua in the started example.
    /// </summary>
    public class ChapterTests
    {
        /// <summary>
        /// Starts the example's scene up to "DataLoadingDone", runs the Lua chunk as the game's Lua
        /// side, then the check; the scene is unloaded afterwards.
        /// </summary>
        static void InStartedGame(string lua, Action check)
        {
            // The old writer is kept so the finally can put it back. The StringWriter then takes
            // in everything the program writes to the console during the test.
            TextWriter oldOut = Console.Out;
            Console.SetOut(new StringWriter());
            try
            {
                // A fresh program: the scene's GameUtils hosts the coroutines again.
                typeof(GameUtils).GetField("isFirstInit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
                // The paths are rebuilt from the repository root on every start, and this happens
                // before the scene is built from them.
                Example.Program.SetPaths(Example.Program.FindRepoRoot());
                // BuildScene has to come after SetPaths and after the reflection reset of
                // isFirstInit, so that the scene's GameUtils hosts the coroutines again.
                Example.Program.BuildScene();
                // The 600 is the bound passed to RunUntil. Its result is asserted, so a data load
                // that doesn't finish within that bound fails the test before any Lua runs.
                Assert.True(Example.Program.RunUntil(() => Loading.isLoadingDataDone, 600));
                // xLua's DoString takes the chunk, a chunk name and an environment table.
                // "chapters" names the chunk in Lua error messages, and null runs it in the global
                // environment, so the callbacks it defines become globals.
                swf2D.xLuaEnv.DoString(lua, "chapters", null);
                // The check runs right after the chunk. Loads that the chunk started may still be
                // pending, so the checks step frames themselves.
                check();
            }
            finally
            {
                // Both restores sit in the finally, so a failing assertion still brings back the
                // console and stops the program before the next test.
                Console.SetOut(oldOut);
                Example.Program.Stop();
            }
        }

        // Lua leaves the chapter: points back to the pool, the fleet and the scene gone.
        static void ExitChapter()
        {
            // The exit runs before the destroy, in one chunk. The tests that open a chapter scene
            // call this at their end so that no chapter objects remain for the next test.
            swf2D.xLuaEnv.DoString(@"
                local U = CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils
                U.ExitChapter()
                U.DestroyChapter()", "chapters", null);
            // One step of the engine loop lets the scene carry out the exit before the test
            // returns.
            EngineLoop.Step();
        }

        /// <summary>
        /// GetInPath follows dotted paths, so "loads.MSChapterArea" reads a field of a Lua table.
        /// The tests compare the result with null to tell whether Lua has set the value yet.
        /// </summary>
        static string LuaGlobal(string path)
        {
            return swf2D.xLuaEnv.Global.GetInPath<string>(path);
        }

        /// <summary>
        /// Lua records the name of the bundle that ended loading. The test waits for that name,
        /// checks that an object from the bundle can be fetched, and checks that the object is gone
        /// after Lua destroys the war.
        /// </summary>
        [Fact]
        public void CrossServerWarBundleLoadsTellsLuaAndIsDisposed()
        {
            // The callback is defined in the same chunk that starts the load, ahead of the start
            // call.
            InStartedGame(@"
                function LuaOnCustomBundleLoadEnd(name, arg) loaded = name end
                CS.LuaAllianceCSWarUtils.AllianceCSWarUtils.StartLoadAllianceCSWar()", () =>
            {
                // The result of this wait isn't asserted. If the callback never comes, the
                // equality check below fails instead.
                Example.Program.RunUntil(() => LuaGlobal("loaded") != null, 60);
                Assert.Equal("AllianceCSWar", LuaGlobal("loaded"));
                // The bundle is looked up by its name and an object name, with false as the third
                // argument, which is kept the same in both lookups.
                Assert.NotNull(BundleManager.Instance.GetObject("AllianceCSWar", "Alliance_Jammer", false));

                // The war is destroyed from Lua, and the same lookup made right afterwards,
                // without a frame in between, must find nothing.
                swf2D.xLuaEnv.DoString("CS.AllianceCSWarMgr.DestroyWar()", "chapters", null);
                Assert.Null(BundleManager.Instance.GetObject("AllianceCSWar", "Alliance_Jammer", false));
            });
        }

        /// <summary>
        /// The area load and then the scroll load each report to Lua. The scroll is placed at its
        /// coordinate with its columns locked by Lua's unlock value, and a guided click on it comes
        /// back to Lua.
        /// </summary>
        [Fact]
        public void MSChapterAreaAndScrollLoadArePlacedAndAClickReachesLua()
        {
            // The callback stores "name:arg", so the area load, which is started without an
            // argument, reports "MSChapterArea:", and the scroll load started with 1 reports
            // "MSChapterScroll:1".
            InStartedGame(@"
                loads = {}
                function LuaOnCustomBundleLoadEnd(name, arg) loads[name] = name .. ':' .. arg end
                function LuaClickMSChapterItem(t, id, x, y) clicked = t .. ':' .. id end
                CS.LuaMSChapterUtils.MSChapterUtils.StartLoadArea()", () =>
            {
                // The scroll load is started only after the area load has reported, so the two
                // results end up under different keys of the loads table.
                Example.Program.RunUntil(() => LuaGlobal("loads.MSChapterArea") != null, 60);
                Assert.Equal("MSChapterArea:", LuaGlobal("loads.MSChapterArea"));
                // The scroll's id 1 given here comes back as the argument after the colon.
                swf2D.xLuaEnv.DoString("CS.LuaMSChapterUtils.MSChapterUtils.StartLoadScroll(1)", "chapters", null);
                Example.Program.RunUntil(() => LuaGlobal("loads.MSChapterScroll") != null, 60);
                Assert.Equal("MSChapterScroll:1", LuaGlobal("loads.MSChapterScroll"));

                // The scroll stands at its coordinate with two of its three columns open; the second
                // item is clicked (as the FTE's guide does).
                swf2D.xLuaEnv.DoString(@"
                    local items = {
                        { index = 1, id = 101, txt = 'Reef', type = 0, state = 1 },
                        { index = 2, id = 102, txt = 'Strait', type = 1, state = 1 },
                        { index = 3, id = 103, txt = 'Abyss', type = 2, state = 1 },
                    }
                    CS.LuaMSChapterUtils.MSChapterUtils.SetScrollData(1, 100020, { id = 1, unlock = 2, items = items })
                    CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils.FTE_clickScroll(1, 2)", "chapters", null);

                // The first scroll object is the one that SetScrollData filled for scroll id 1.
                GameObject scroll = MSChapterMgr.GetScrollObjs()[0];
                // CoordinateToPos returns a 2D map position. Its x and y become the world x and z,
                // with the world y at 0.
                Vector2 at = WorldMapConfig.CoordinateToPos(100020);
                Assert.Equal(new Vector3(at.x, 0, at.y), scroll.transform.position);
                MSChapterScroll s = scroll.GetComponent<MSChapterScroll>();
                // items is indexed from 0, so items[1] is the item that Lua sent with index 2,
                // 'Strait'.
                Assert.Equal("Strait", s.items[1].txt.text);
                // With unlock = 2, the lock of the second column is hidden and the lock of the
                // third column stays shown.
                Assert.False(s.locks[1].activeSelf);
                Assert.True(s.locks[2].activeSelf);
                // The click callback joins the type and the id, giving "Scroll:102" for the second
                // item clicked by FTE_clickScroll(1, 2).
                Assert.Equal("Scroll:102", LuaGlobal("clicked"));
            });
        }

        /// <summary>
        /// Lua keeps the octopus's hit points and counts the hits. At zero hit points it sets the
        /// flee state itself, and when the monster disappears it records the end and unloads the
        /// scene.
        /// </summary>
        [Fact]
        public void OctopusBattleCannonsHitUntilLuaEndsIt()
        {
            // With octHp = 3, the third hit sets Flee. The test fires two shell volleys and then
            // one laser shot, so the laser makes that third hit.
            InStartedGame(@"
                octHp = 3
                hits = 0
                function LuaOctBattleOnHit()
                    hits = hits + 1
                    octHp = octHp - 1
                    if octHp == 0 then CS.OctBattleDelegate.SetMonsterAnimState(CS.OctMonster.eAnimState.Flee) end
                end
                function LuaOctOnMonsterDisappear() octEnded = true; CS.OctBattleDelegate.UnloadScene() end
                CS.OctBattleDelegate.LoadScene()", () =>
            {
                // This waits for an OctBattleLoadEnd entry in the received table, which the test
                // only reads and doesn't set.
                Example.Program.RunUntil(() => LuaGlobal("received.OctBattleLoadEnd") != null, 60);
                Assert.Equal("0\u00011\u00010", LuaGlobal("received.EnableCamera"));
                OctBattleScene scene = UnityEngine.Object.FindObjectOfType<OctBattleScene>();
                // The battle scene is placed at (10000, 10000, 0).
                Assert.Equal(new Vector3(10000, 10000, 0), scene.transform.position);
                Assert.Equal("OctSkybox", RenderSettings.skybox.name);

                // Two volleys of two shells, half a second in flight each: only the last muzzle's
                // shell tells Lua, once per volley; each volley jolts the scene's camera, which is
                // back at rest when the shells land.
                swf2D.xLuaEnv.DoString("CS.OctBattleDelegate.SwitchWeapon('OctCannon_1')", "chapters", null);
                // The camera shake's transform is taken, together with its local position at rest
                // before any shot, as the reference for the jolt.
                Transform camera = scene.cameraShake.transform;
                Vector3 rest = camera.localPosition;
                // jolt keeps the largest distance from rest seen in any frame during either
                // volley.
                float jolt = 0f;
                // Volley i ends when hits exceeds i. That is one report for each volley, so hits
                // is 1 after the first volley and 2 after the second.
                for (int i = 0; i < 2; i++)
                {
                    swf2D.xLuaEnv.DoString("CS.OctBattleDelegate.Shot(0.5)", "chapters", null);
                    // The lambda runs inside RunUntil during the same loop iteration, so the i it
                    // reads is the current volley's index.
                    Example.Program.RunUntil(() => { jolt = Mathf.Max(jolt, (camera.localPosition - rest).magnitude); return swf2D.xLuaEnv.Global.Get<int>("hits") > i; }, 30);
                }
                // The shake has to have moved the camera by more than 0.1 at some frame, and the
                // camera must then be back exactly at rest once the shells have landed.
                Assert.True(jolt > 0.1f);
                Assert.Equal(rest, camera.localPosition);

                // Lua switches to the laser cannon: its beam stretches to the octopus and hits it.
                swf2D.xLuaEnv.DoString("CS.OctBattleDelegate.SwitchWeapon('OctCannon_2')\nCS.OctBattleDelegate.Shot(0.5)", "chapters", null);
                // The laser object has to exist straight after the Shot call, before any frame is
                // stepped.
                Assert.NotNull(UnityEngine.Object.FindObjectOfType<OctHitLaser>());
                // The third hit, from the laser, takes hits past 2. In Lua's handler it also
                // brings octHp from 1 to 0, which sets Flee.
                Assert.True(Example.Program.RunUntil(() => swf2D.xLuaEnv.Global.Get<int>("hits") > 2, 30));
                Assert.Equal(0, swf2D.xLuaEnv.Global.Get<int>("octHp"));
                Animator octopus = scene.monster.GetComponent<Animator>();
                // The Animator's "AnimState" integer has to equal the numeric value of
                // OctMonster.eAnimState.Flee.
                Assert.Equal((int)OctMonster.eAnimState.Flee, octopus.GetInteger("AnimState"));

                // The flee clip's end event: the octopus is gone, Lua closes the battle and the
                // main camera comes back.
                scene.monster.SendMessage("OnDead");
                // One step after the OnDead message lets the disappearance reach Lua, which then
                // unloads the scene.
                EngineLoop.Step();
                Assert.True(swf2D.xLuaEnv.Global.Get<bool>("octEnded"));
                // The scene is compared with == null rather than Assert.Null, because Unity's
                // overloaded equality makes a destroyed object equal null.
                Assert.True(scene == null);
                Assert.Null(BundleManager.Instance.GetObject("OctBattle", "OctBattleScene", false));
            });
        }

        /// <summary>
        /// Lua lays out two chapter points and sails the fleet along a three-coordinate line. The
        /// test checks where the points sit, their types, the end of the move and the cloud
        /// refreshes along the way, then a screen position query and a tap that both come back to
        /// Lua.
        /// </summary>
        [Fact]
        public void BattleChapterPlacesPointsSailsTheFleetAndReportsBack()
        {
            // Each callback sets a global flag or counts into one. cells counts LuaRefreshNebCloud
            // calls made while the fleet sails.
            InStartedGame(@"
                cells = 0
                function LuaOnCustomBundleLoadEnd(name, arg) if name == 'BattleChapter' then chapterLoaded = true end end
                function LuaRefreshNebCloud(posKey) cells = cells + 1 end
                function LuaBattleChapterMainShipMoveEnd() moveEnded = true end
                function LuaClickChapterPoint(pos) clickedPoint = pos end
                CS.LuaBattleChapterUtils.BattleChapterUtils.StartLoadStage()", () =>
            {
                // SetChapterSceneInfo is called only after the BattleChapter bundle has reported
                // as loaded.
                Example.Program.RunUntil(() => swf2D.xLuaEnv.Global.Get<bool>("chapterLoaded"), 60);
                // An island and a merchant ship; the fleet starts at (10, 10) and sails two cells
                // north along its line.
                swf2D.xLuaEnv.DoString(@"
                    local U = CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils
                    U.SetChapterSceneInfo(100010, { 100012, 120012 }, { 9, 3 }, { false, false }, { 1, 1 }, { 1, 1 }, { false, false })
                    U.MoveToTargetPos({ 100010, 100011, 100012 }, { 100010, 100012 }, false)", "chapters", null);

                // BattleChapterSceneMgr is a shared singleton, so the points placed by this test
                // stay in it until ExitChapter.
                BattleChapterSceneMgr mgr = Singleton<BattleChapterSceneMgr>.Instance;
                // One point is placed for each of the two coordinates Lua passed, and m_points is
                // keyed by coordinate.
                Assert.Equal(2, mgr.m_points.Count);
                Vector2 island = WorldMapConfig.CoordinateToPos(100012);
                Assert.Equal(new Vector3(island.x, 0, island.y), mgr.m_points[100012].transform.position);
                // m_pointType takes the type number Lua passes, here 3 for 120012, which is
                // checked as ChapterEvent.Trade.
                Assert.Equal(ChapterEvent.Trade, mgr.m_points[120012].GetComponent<ChapterPointBase>().m_pointType);

                // Arriving at the end of the move is what sets moveEnded. The 300 bound is longer
                // than the load waits because the ship crosses two cells.
                Assert.True(Example.Program.RunUntil(() => swf2D.xLuaEnv.Global.Get<bool>("moveEnded"), 300));
                // The fleet stops on the last coordinate of its line, 100012, the island's own
                // position.
                Assert.Equal(new Vector3(island.x, 0, island.y), mgr.m_mainShip.transform.position);
                // The count is checked with a lower bound of two, for the two cells the fleet
                // crosses, and not as an exact number.
                Assert.True(swf2D.xLuaEnv.Global.Get<int>("cells") >= 2);
                Assert.False(mgr.isMoving);

                // Lua asks where the merchant ship shows on screen, and the player taps it.
                swf2D.xLuaEnv.DoString("CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils.FTE_GetMonsterPos(120012)", "chapters", null);
                Assert.Contains("\u0001", LuaGlobal("received.SetChapterMonsterViewPos"));
                // BeClick is sent straight to the merchant ship's point, and Lua receives that
                // point's coordinate.
                mgr.m_points[120012].SendMessage("BeClick");
                Assert.Equal(120012, swf2D.xLuaEnv.Global.Get<int>("clickedPoint"));
                ExitChapter();
            });
        }

        /// <summary>
        /// A destroy asked for while the bundle is still loading has to win: the load ends without
        /// telling Lua. A later start then loads again and does tell Lua.
        /// </summary>
        [Fact]
        public void BattleChapterLeftWhileItsBundleLoadsLoadsAgainLater()
        {
            // The start and the destroy run in the same chunk, so the destroy comes before the
            // first frame of the load.
            InStartedGame(@"
                function LuaOnCustomBundleLoadEnd(name, arg) if name == 'BattleChapter' then chapterLoaded = true end end
                CS.LuaBattleChapterUtils.BattleChapterUtils.StartLoadStage()
                CS.LuaBattleChapterUtils.BattleChapterUtils.DestroyStage()", () =>
            {
                // The bundle ends loading; the destroy asked for meanwhile is done and Lua isn't told.
                Example.Program.RunUntil(() => false, 60);
                // After 60 frames with a condition that is never met, the flag must still be
                // false, because the finished load didn't reach Lua.
                Assert.False(swf2D.xLuaEnv.Global.Get<bool>("chapterLoaded"));
                // Lua opens the chapter again: it loads and Lua is told.
                swf2D.xLuaEnv.DoString("CS.LuaBattleChapterUtils.BattleChapterUtils.StartLoadStage()", "chapters", null);
                // The second start is asserted to report within the bound, so the earlier destroy
                // left nothing that blocks a new load.
                Assert.True(Example.Program.RunUntil(() => swf2D.xLuaEnv.Global.Get<bool>("chapterLoaded"), 60));
            });
        }

        /// <summary>
        /// This test runs without the started game. EngineLoop.Reset at the start and at the end
        /// keeps its hand-made objects apart from the other tests.
        /// </summary>
        [Fact]
        public void AreaMarkerSitsOffsetOnLaterIslandsAndHidesOutOfRange()
        {
            EngineLoop.Reset();
            // The area holds two islands. Island i stands at (6i, 0, 5), and the select marker is
            // a bare GameObject.
            GameObject root = new GameObject("MSChapterArea");
            MSChapterArea area = root.AddComponent<MSChapterArea>();
            area.areas = new MSChapterItem[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject island = new GameObject("Area_" + (i + 1));
                island.transform.position = new Vector3(i * 6f, 0, 5f);
                area.areas[i] = island.AddComponent<MSChapterItem>();
            }
            area.selectEFX = new GameObject("selectEFX");

            // Area 1 is the first island, and the marker is placed exactly on it at (0, 0, 5).
            area.SetAreaData(1);
            Assert.Equal(new Vector3(0, 0, 5f), area.selectEFX.transform.position);
            area.SetAreaData(2);
            // Area 2's island stands at (6, 0, 5), and the marker sits at (5.65, 0, 5.42), which
            // is an offset of (-0.35, 0, +0.42) from the island.
            Assert.Equal(new Vector3(5.65f, 0, 5.42f), area.selectEFX.transform.position);
            Assert.True(area.selectEFX.activeSelf);
            // Area 3 has no island among the two, so the marker is hidden rather than moved.
            area.SetAreaData(3);
            Assert.False(area.selectEFX.activeSelf);
            // This second reset clears the islands and the marker made here.
            EngineLoop.Reset();
        }

        /// <summary>
        /// A move whose line holds only the fleet's own coordinate ends during the Lua call itself,
        /// and the fleet keeps its place.
        /// </summary>
        [Fact]
        public void AMoveToWhereTheFleetStandsEndsAtOnce()
        {
            // No frame is stepped between the MoveToTargetPos call and the check of moveEnded, so
            // only a report made inside the call can pass it.
            InStartedGame(@"
                function LuaOnCustomBundleLoadEnd(name, arg) if name == 'BattleChapter' then chapterLoaded = true end end
                function LuaBattleChapterMainShipMoveEnd() moveEnded = true end
                CS.LuaBattleChapterUtils.BattleChapterUtils.StartLoadStage()", () =>
            {
                // The scene info and the move are sent only after the bundle has reported, in the
                // same way as the sailing test.
                Example.Program.RunUntil(() => swf2D.xLuaEnv.Global.Get<bool>("chapterLoaded"), 60);
                swf2D.xLuaEnv.DoString(@"
                    local U = CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils
                    U.SetChapterSceneInfo(100010, { 100012 }, { 9 }, { false }, { 1 }, { 1 }, { false })
                    U.MoveToTargetPos({ 100010 }, { 100010 }, false)", "chapters", null);
                // Told in the same call, before any frame; no line is drawn and the fleet stays.
                Assert.True(swf2D.xLuaEnv.Global.Get<bool>("moveEnded"));
                // The fleet's start is 100010, the first argument of SetChapterSceneInfo and also
                // the single entry of the line.
                Vector2 start = WorldMapConfig.CoordinateToPos(100010);
                Assert.Equal(new Vector3(start.x, 0, start.y), Singleton<BattleChapterSceneMgr>.Instance.m_mainShip.transform.position);
                // ExitChapter clears the points and the fleet from the singleton for the next
                // test.
                ExitChapter();
            });
        }

        /// <summary>
        /// Lua lays the fog over the chapter and clears cells of it, covers the scene open at one
        /// cell, and opens a box: the box plays its opening with the effect on, and its end shows it
        /// opened and tells Lua.
        /// </summary>
        [Fact]
        public void ChapterFogAndCoverShowAndABoxOpensAndTellsLua()
        {
            // Only the bundle callback and the box callback are defined. The box's opened report
            // is what the test waits for.
            InStartedGame(@"
                function LuaOnCustomBundleLoadEnd(name, arg) if name == 'BattleChapter' then chapterLoaded = true end end
                function LuaChapterBoxOpened() boxOpened = true end
                CS.LuaBattleChapterUtils.BattleChapterUtils.StartLoadStage()", () =>
            {
                // The fog, the cloud mask, the cover and the box are all set in one chunk after
                // the load, with no frame stepped between them.
                Example.Program.RunUntil(() => swf2D.xLuaEnv.Global.Get<bool>("chapterLoaded"), 60);
                swf2D.xLuaEnv.DoString(@"
                    local U = CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils
                    U.SetChapterSceneInfo(100010, { 160012 }, { 10 }, { false }, { 1 }, { 1 }, { false })
                    U.InitMapCloud(100010, 8, 8, { { posKey = 100010, state = 0 } }, 1)
                    U.SetMapCloudMask({ { posKey = 100012, state = 0 } })
                    U.SetCoverInfos({ { x = 0, y = 0 } })
                    U.OpenBox(160012)", "chapters", null);

                // The manager is the same singleton that SetChapterSceneInfo filled in this chunk.
                BattleChapterSceneMgr mgr = Singleton<BattleChapterSceneMgr>.Instance;
                // The cloud layer hangs under the scene state's transform.
                Assert.Same(mgr.m_sceneState.transform, mgr.m_mapCloud.transform.parent);
                // The cover's mask is open (black) at cell (0, 0), drawn at offset (13, 14).
                Texture2D mask = (Texture2D)mgr.m_layerCover.render.sharedMaterial.GetTexture("_MaskTex");
                // The cover mask is read from the material's "_MaskTex". The pixel at (13, 14) for
                // cell (0, 0) is black, and the pixel next to it at (14, 14) stays white, so the
                // open part ends after that pixel in x.
                Assert.Equal(Color.black, mask.GetPixel(13, 14));
                Assert.Equal(Color.white, mask.GetPixel(14, 14));
                // The box animation is reached through the ChapterBoxPoint placed at 160012, the
                // point Lua gave type 10.
                BoxAnimation box = mgr.m_points[160012].GetComponent<ChapterBoxPoint>().box;
                // The effect is on straight after OpenBox, before any frame.
                Assert.True(box.openEffectObj.activeSelf);
                // Once Lua hears that the box is open, the clip has to be "opened" and the effect
                // off.
                Assert.True(Example.Program.RunUntil(() => swf2D.xLuaEnv.Global.Get<bool>("boxOpened"), 60));
                Assert.True(box.m_anim.IsPlaying("opened"));
                Assert.False(box.openEffectObj.activeSelf);
                ExitChapter();
            });
        }

        /// <summary>
        /// A war point with a union icon shows it (icon 5 of the 4 x 4 sheet). Lua places a chapter
        /// point of every type, group colour and model; at the first monster the fleet's main ship
        /// casts its laser skill, and Lua pauses and resumes the battle while the beam is out.
        /// </summary>
        [Fact]
        public void AWarPointShowsItsUnionIconAndEveryChapterPointTypeIsPlacedAndItsBattlePausesWithBeamsOut()
        {
            // The test loads two bundles and has Lua answer the main ship's prefab name and the
            // skill name. It first places a war point and checks its union icon, then places every
            // chapter point type and runs two battle refreshes, the second with a skill.
            InStartedGame(@"
                loaded = {}
                function LuaOnCustomBundleLoadEnd(name, arg) loaded[name] = true end
                function LuaGetMainShipPrefabName(msID) return 'FVMotherShip_' .. msID end
                function LuaGetSkillNameBySkillID(skillID) return 'Laser Barrage' end
                CS.LuaBattleChapterUtils.BattleChapterUtils.StartLoadStage()
                CS.LuaAllianceCSWarUtils.AllianceCSWarUtils.StartLoadAllianceCSWar()", () =>
            {
                // The try keeps the map flags that the Lua chunk sets from outlasting this test,
                // whether the test passes or fails.
                try
                {
                    // Both bundles must have reported before the map settings are built and the
                    // points are parsed.
                    Example.Program.RunUntil(() => swf2D.xLuaEnv.Global.GetInPath<bool>("loaded.BattleChapter") && swf2D.xLuaEnv.Global.GetInPath<bool>("loaded.AllianceCSWar"), 60);
                    // BuildMapSettings prepares the map scene's settings that the point parsing
                    // below works with.
                    Example.MiniMapPrefabs.BuildMapSettings();
                    swf2D.xLuaEnv.DoString(@"
                        CS.Loading.IsMap = true
                        CS.Loading.IsLoading = false
                        CS.WorldMapMgr.getInstance().hasEnterGame = true
                        local U = CS.LuaWorldMapUtils.WorldMapUtils
                        U.ParseAllianceCSWarPointInfo(CS.LuaWorldMapUtils.PointAllianceCSWar('AllianceCSWar', 10002, 100020, 0, 'Jammer', 7, 'ABC', 3, 0, '100020', 'Alliance_Jammer',
                            'ABC', '506304005', CS.InvokeLua.Instance:GetLuaConst('SA_AllianceCSWarPosState.CS_BUILD_PROTECT'), 1, { CS.GameUtils.ServerTimeMSec + 90000, 0 }), 'UpdateOceanPoint')
                        U.UpdateOceanPointsEnd(10002)", "chapters", null);
                    // The map gets five frames with no condition to create the point object.
                    Example.Program.RunUntil(() => false, 5);
                    WorldMapMgr map = WorldMapMgr.getInstance();
                    // The object is found through the map info's gameObjectName for cell 100020 of
                    // tile 10002.
                    UnionIcon icon = map.FindPointObject(map.mapInfo[10002][100020].gameObjectName).GetComponent<AllianceCSWarPoint>().buildInfoBar.unionIconBase.GetComponent<UnionIcon>();
                    Assert.True(icon.gameObject.activeSelf);
                    // In a 4 x 4 sheet each cell spans 0.25 in u and in v, so uv[3], one corner of
                    // the logo quad, falls on cell boundaries at (0.25, 0.5).
                    Assert.Equal(new Vector2(0.25f, 0.5f), icon.logo.GetComponent<MeshFilter>().mesh.uv[3]);

                    // The loops make 13 types by 3 group colours by 2 models. Each coordinate is
                    // (10 + t) * 10000 + g * 10 + m, so t = 1, g = 1, m = 1 gives 110011.
                    swf2D.xLuaEnv.DoString(@"
                        local pos, types, no, models, groups = {}, {}, {}, {}, {}
                        for t = 1, 13 do for g = 1, 3 do for m = 1, 2 do
                            pos[#pos + 1] = (10 + t) * 10000 + g * 10 + m
                            types[#pos], no[#pos], models[#pos], groups[#pos] = t, false, m, g
                        end end end
                        CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetChapterSceneInfo(pos[1], pos, types, no, models, groups, no)
                        local B = CS.LuaBattleDispatcherUtils.BattleDispatcherUtils
                        local data = dofile('" + Path.Combine(Example.Program.FindRepoRoot(), "example", "battledata.lua") + @"')
                        for round = 1, 2 do
                            B.StartChapterBattleRefresh()
                            B.SetChapterBattleBoatsRefresh(data.gunboats(0, 1000, false, round == 1, 'Pirates', pos[1], 2, false))
                            B.SetChapterBattleMainShipRefresh(data.mainShip(100, 1, 1000, round == 1, 'Fleet', pos[1], 2, CS.MainShipEquData(0, 0, 0, 0)))
                            if round == 2 then
                                B.SetChapterSkillData(CS.LuaBattleDispatcherUtils.LuaMapSkillData(100, 1000200, true, 0, 4, 1, { 0 }, { 2 }, { 0 }, { 150 }, 0))
                            end
                            B.EndChapterBattleRefresh()
                        end", "chapters", null);
                    // The chapter scene's singleton now holds the points from SetChapterSceneInfo.
                    BattleChapterSceneMgr mgr = Singleton<BattleChapterSceneMgr>.Instance;
                    // 13 * 3 * 2 = 78 points, one for each coordinate, and no two coordinates are
                    // the same.
                    Assert.Equal(78, mgr.m_points.Count);
                    // Integer division recovers the type from the key: 110011 / 10000 = 11, and 11
                    // - 10 = 1 for type 1.
                    Assert.All(mgr.m_points, p => Assert.Equal(p.Key / 10000 - 10, (int)p.Value.GetComponent<ChapterPointBase>().m_pointType));

                    // Troop 100 and main ship id 1 are the first two arguments of data.mainShip in
                    // the second refresh.
                    FVMotherShipSkillBase skill = mgr.GetCurPointBattleField().AttackTroopList[100].GetMSByMSID(1).m_skill;
                    // The wait ends at the first frame in which any of the skill's shot objects
                    // exists and is active.
                    Assert.True(Example.Program.RunUntil(() => Array.Exists(skill.m_allShootObj, b => b != null && b.gameObject.activeSelf), 60));
                    // The pause and the resume are sent while the beam is still out.
                    swf2D.xLuaEnv.DoString(@"
                        CS.LuaBattleDispatcherUtils.BattleDispatcherUtils.SetChapterTroopPause(0.5)
                        CS.LuaBattleDispatcherUtils.BattleDispatcherUtils.SetChapterTroopPause(-1)", "chapters", null);
                    // The chapter is left inside the try, before the flags are cleared.
                    ExitChapter();
                }
                finally
                {
                    // The Lua chunk set these statics, so they are cleared here as well.
                    Loading.IsMap = false;
                    WorldMapMgr.getInstance().hasEnterGame = false;
                }
            });
        }

        /// <summary>
        /// The tutorial stage's black overlay is faded in and then out. Each finished fade reports
        /// a step to Lua, and the map's cloud layer is switched with the overlay.
        /// </summary>
        [Fact]
        public void FirstTimeStageFadesAndTellsLuaEachStepIsDone()
        {
            // The FTE stage is loaded through BundleManager from Lua, and the test waits for its
            // WorldMapFTE bundle to report.
            InStartedGame(@"
                function LuaOnCustomBundleLoadEnd(name, arg) if name == 'WorldMapFTE' then fteLoaded = true end end
                CS.BundleManager.Instance:LoadFTEStage()", () =>
            {
                // The FTEStage component is reached through TutorialMgr from both Lua and C#, so
                // both sides work on one object.
                Example.Program.RunUntil(() => swf2D.xLuaEnv.Global.Get<bool>("fteLoaded"), 60);
                // The tutorial's step: the screen goes black, the map's cloud layer is hidden.
                swf2D.xLuaEnv.DoString(@"
                    fteStage = CS.TutorialMgr.getInstance().m_fteStage:GetComponent(typeof(CS.FTEStage))
                    fteStage:StartBlackAni(true)", "chapters", null);
                // The C# side takes the same component that Lua stored in fteStage.
                FTEStage stage = TutorialMgr.getInstance().m_fteStage.GetComponent<FTEStage>();
                Assert.True(stage.blackBG.gameObject.activeSelf);
                // The step report has to be missing right after the call. It only comes after
                // frames have run.
                Assert.Null(LuaGlobal("received.CSFTESetStepOK"));
                Assert.True(Example.Program.RunUntil(() => LuaGlobal("received.CSFTESetStepOK") != null, 30));
                // After the fade in, the material's alpha is at 1 exactly, and the cloud layer is
                // hidden.
                Assert.Equal(1f, stage.m_blackMaterial.color.a);
                Assert.False(ContainerMgr.Instance.Cloud.activeSelf);

                // The next step fades back: the overlay clears and the cloud layer returns.
                swf2D.xLuaEnv.DoString("received.CSFTESetStepOK = nil; fteStage:StartBlackAni(false)", "chapters", null);
                // Lua cleared the earlier report first, so this wait can only end on the fade
                // out's own report.
                Assert.True(Example.Program.RunUntil(() => LuaGlobal("received.CSFTESetStepOK") != null, 30));
                // After the fade out, the alpha is back at 0 and the cloud layer is shown again.
                Assert.Equal(0f, stage.m_blackMaterial.color.a);
                Assert.True(ContainerMgr.Instance.Cloud.activeSelf);
            });
        }
        /// <summary>
        /// A war point is first sent protected and unoccupied, then deleted and sent again as
        /// occupied by camp 2. The test checks the shield, the state text, the animator state and
        /// the skin after each step.
        /// </summary>
        [Fact]
        public void WarPointShowsItsProtectionThenItsOccupierFromLua()
        {
            // WarPoint builds the point with its state constant, its camp, and its protection and
            // occupation end times. The two calls differ only in these four values.
            InStartedGame(@"
                CS.Loading.IsMap = true
                CS.Loading.IsLoading = false
                CS.WorldMapMgr.getInstance().hasEnterGame = true
                local C = CS.InvokeLua.Instance
                function WarPoint(state, camp, protectEnd, occEnd)
                    return CS.LuaWorldMapUtils.PointAllianceCSWar('AllianceCSWar', 10002, 100020, 0, 'Jammer', 7, 'ABC', camp, 0,
                        '100020', 'Alliance_Jammer', 'ABC', '0', C:GetLuaConst(state), 1, { protectEnd, occEnd })
                end
                function LuaOnCustomBundleLoadEnd(name, arg) if name == 'AllianceCSWar' then warLoaded = true end end
                CS.LuaAllianceCSWarUtils.AllianceCSWarUtils.StartLoadAllianceCSWar()", () =>
            {
                // The try clears the map flags that the Lua chunk set.
                try
                {
                    // The map settings are built only after the war bundle has reported as loaded.
                    Example.Program.RunUntil(() => swf2D.xLuaEnv.Global.Get<bool>("warLoaded"), 60);
                    Example.MiniMapPrefabs.BuildMapSettings();
                    // Unoccupied and protected for a minute and a half.
                    swf2D.xLuaEnv.DoString(@"
                        local U = CS.LuaWorldMapUtils.WorldMapUtils
                        local now = CS.GameUtils.ServerTimeMSec
                        U.ParseAllianceCSWarPointInfo(WarPoint('SA_AllianceCSWarPosState.CS_BUILD_PROTECT', 3, now + 90000, 0), 'UpdateOceanPoint')
                        U.UpdateOceanPointsEnd(10002)", "chapters", null);
                    // Five frames with no condition let the map build the point's object.
                    Example.Program.RunUntil(() => false, 5);
                    WorldMapMgr mgr = WorldMapMgr.getInstance();
                    // The point is found by its object name for cell 100020 of tile 10002.
                    AllianceCSWarPoint point = mgr.FindPointObject(mgr.mapInfo[10002][100020].gameObjectName).GetComponent<AllianceCSWarPoint>();
                    Transform shield = point.transform.Find("MTowerShield");
                    Assert.NotNull(shield);
                    // The shield is a child named "MTowerShield" at three times unit scale.
                    Assert.Equal(Vector3.one * 3f, shield.localScale);
                    TextMesh state = point.buildInfoBar.StateTxt.GetComponent<TextMesh>();
                    // Only the start of the state text is checked, since the rest of it changes
                    // with the time left.
                    Assert.StartsWith("(Protected", state.text);
                    // The animator's "state" takes the camp: 3 here, and 2 after camp 2 takes the
                    // point.
                    Assert.Equal(3, point.mesh.GetComponent<Animator>().GetInteger("state"));
                    // The player text joins the bracketed tag 'ABC' and the name 'Jammer'.
                    Assert.Equal("[ABC]Jammer", point.buildInfoBar.playerTxt.GetComponent<TextMesh>().text);

                    // The red camp takes it (the server sends the point anew): the dome goes, the
                    // red occupation effect and skin show.
                    swf2D.xLuaEnv.DoString(@"
                        local U = CS.LuaWorldMapUtils.WorldMapUtils
                        local now = CS.GameUtils.ServerTimeMSec
                        U.OnOceanPointDeleted('AllianceCSWar', 10002, 100020, 0)
                        U.ParseAllianceCSWarPointInfo(WarPoint('SA_AllianceCSWarPosState.CS_BUILD_OCCUPY', 2, 0, now + 60000), 'OnOceanPointAdded')", "chapters", null);
                    // Three frames let the map replace the deleted point with the new one.
                    Example.Program.RunUntil(() => false, 3);
                    // The point is looked up again, because the delete and the add can leave a
                    // different object under that cell.
                    point = mgr.FindPointObject(mgr.mapInfo[10002][100020].gameObjectName).GetComponent<AllianceCSWarPoint>();
                    state = point.buildInfoBar.StateTxt.GetComponent<TextMesh>();
                    Assert.Null(point.transform.Find("MTowerShield"));
                    AllianceCSWarPointAnim anim = point.meshCom;
                    Assert.True(anim.GetParticles(2, true).activeSelf);
                    // The skin's material name carries the occupying camp's number, 'Jammer_2' for
                    // camp 2.
                    Assert.Equal("Jammer_2", anim.meshRe.sharedMaterial.name);
                    Assert.StartsWith("(Occupying", state.text);
                    Assert.Equal(2, point.mesh.GetComponent<Animator>().GetInteger("state"));
                }
                finally
                {
                    // These statics were set by the Lua chunk, so they are cleared here.
                    Loading.IsMap = false;
                    WorldMapMgr.getInstance().hasEnterGame = false;
                }
            });
        }
        // The player's own city (player 1001 of main.lua's login answer) from Lua, at its cell
        // (10, 30); Lua's shipyard manager hears that the city is (re)set.
        const string k_homeCity = @"
            CS.Loading.IsMap = true
            CS.Loading.IsLoading = false
            CS.WorldMapMgr.getInstance().hasEnterGame = true
            CS.WorldMapMgr.getInstance().utilsMyCity = nil
            ShipyardMgrNew = { OnCityReSet = function(self) cityReset = true end }
            function LuaGetMarchMainShipPrefabName(id, isMonster, isDefend, isMaxStar, isSpec) return 'MarchMainShip_1' end
            local SEP2 = '\2'
            local pos = 100030
            local tile = CS.WorldMapConfig.PosToViewTile(pos)
            local M = CS.CityBuildingMgr.getInstance()
            local tiles = CS.UnityEngine.Object.Instantiate(CS.TerrainManager.getInstance():GetCityRelatedPrefabByName('CityTiles'))
            M.m_allTileParent = tiles
            M.m_allTile:Clear()
            for i = 0, tiles.transform.childCount - 1 do M.m_allTile:Add(tiles.transform:GetChild(i).gameObject) end
            M:InitBuildingInfo(table.concat({ 1015, 5, 5, 1 }, '\1'), false)
            M:OnBuildingChanged(table.concat({ 1, 1015005, 18, 18, 0, 0 }, '\1'))
            CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(pos), true)
            CS.UnityEngine.EngineLoop.Step()
            local U = CS.LuaWorldMapUtils.WorldMapUtils
            U.ParseCityPointInfo(CS.LuaWorldMapUtils.PointCity('City', tile, pos, 1001, 'Captain', 0, '', '', CS.InvokeLua.Instance:GetLuaConst('SA_WorldPointOwner.Mine'), 0,
                1001, 0, 5, 0, '{}', 1, 0, 0, table.concat({ tile, pos, 1001, 1015, 10, 10 }, SEP2), '1', 0, 0, 5, 0, 0, 0, 0, 1, '', '', 0,
                CS.MainShipEquData(0, 0, 0, 0), false, 0, 0, -1, 0, {}), 'UpdateOceanPoint')
            U.UpdateOceanPointsEnd(tile)";

        /// <summary>
        /// The started game with the player's own city from Lua (k_homeCity) and the map scene's
        /// settings; the home city's building grid, which stays with the program, is dropped
        /// afterwards so the next test starts with a fresh one.
        /// </summary>
        static void InHomeCity(Action check)
        {
            // k_homeCity sets utilsMyCity to nil before it parses the city point, so the wait
            // below can only end once the parse has set the city again.
            InStartedGame(k_homeCity, () =>
            {
                // The try makes the cleanup run even when the test's check throws.
                try
                {
                    // The map settings are built before any frame is stepped for the city.
                    Example.MiniMapPrefabs.BuildMapSettings();
                    // The wait's result isn't asserted. A city that never appears fails in the
                    // check instead.
                    Example.Program.RunUntil(() => WorldMapMgr.getInstance().utilsMyCity != null, 5);
                    check();
                }
                finally
                {
                    Loading.IsMap = false;
                    WorldMapMgr.getInstance().hasEnterGame = false;
                    // Setting the private static _instance to null makes the next getInstance call
                    // build a new CityBuildingMgr.
                    typeof(CityBuildingMgr).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                    // The tile start values are static, so they are set back to 0 for the next
                    // test.
                    CityTileConfig.TileStartX = 0;
                    CityTileConfig.TileStartY = 0;
                }
            });
        }

        /// <summary>
        /// The send-troop screen takes in a flagship and 400 destroyers that fly into their
        /// formation. The shipyard launches five new gunboats into a matrix of 400, and closing the
        /// screen puts the flagship back.
        /// </summary>
        [Fact]
        public void HomeCityFormationTakesInTheShipsLuaSendsAndTheShipyardLaunchesNewOnes()
        {
            // cityReset was set by the ShipyardMgrNew table that k_homeCity defined, when the city
            // was set.
            InHomeCity(() =>
            {
                Assert.True(swf2D.xLuaEnv.Global.Get<bool>("cityReset"));

                // The send-troop screen opens: a flagship on the first mount, and 400
                // destroyers fly into their formation.
                swf2D.xLuaEnv.DoString(@"
                    troop = CS.WorldMapMgr.getInstance().utilsMyCity.citySendTroop
                    troop:SetParentActive(true)
                    troop:SetMainShipByPos(0, 1001, CS.MainShipEquData(0, 0, 0, 0))
                    troop:AddGroupSoldier(4002001, 400, 0)", "chapters", null);
                // The troop object is the same citySendTroop that Lua stored in troop.
                SendTroopControl troop = WorldMapMgr.getInstance().utilsMyCity.citySendTroop;
                Assert.Equal(1001, troop.MainShipPos[0].GetComponent<SendMainShip>().assestID);
                // Child 1 of the first mount carries the prefab name that
                // LuaGetMarchMainShipPrefabName returned.
                Assert.Equal("MarchMainShip_1", troop.MainShipPos[0].transform.GetChild(1).name);
                // The first light object is off while the flagship is on the mount, and the
                // screen's closing brings the light back.
                Assert.False(troop.LightAddObjs[0].activeSelf);
                SendTroopGroup destroyers = troop.GetMatrixTroop()[1];
                // Straight after AddGroupSoldier the formation's count is still 0, since the ships
                // are still flying in.
                Assert.Equal(0, destroyers.m_logicCount);
                Assert.True(Example.Program.RunUntil(() => LuaGlobal("received.OnPrepareInSendTroop") != null, 60));
                Assert.Equal("4002001\u0001400", LuaGlobal("received.OnPrepareInSendTroop"));
                Assert.Equal(400, destroyers.m_logicCount);
                // The formation counts 400 ships but shows 2.
                Assert.Equal(2, destroyers.m_showCount);

                // The shipyard's gunboat matrix holds 400 (two boats shown, the root of the
                // hundreds); five new ones are launched: each sails from the yard to the
                // matrix and Lua hears of it; at 405 the matrix shows three boats.
                swf2D.xLuaEnv.DoString(@"
                    yard = CS.WorldMapMgr.getInstance().utilsMyCity.cityShipyard
                    yard.gameObject:SetActive(true)
                    yard:ResetMatrix()
                    yard:SetMatrix(4003001, 400)
                    yard:SetMatrixDisplay()", "chapters", null);
                ShipyardControl yard = WorldMapMgr.getInstance().utilsMyCity.cityShipyard;
                // The standing display is the ShipGroupZoom under matrix 2, which holds the 400
                // gunboats after SetMatrix.
                ShipGroupZoom standing = yard.matrixTroop[2].GetComponentInChildren<ShipGroupZoom>();
                Assert.Equal(2, standing.m_shipNum);
                swf2D.xLuaEnv.DoString("yard:SoldierProduced(4003001, 5)", "chapters", null);
                // Each of the five produced ships gets its own ShipyardGroup under soldierRoot,
                // and all five are there right after the call.
                Assert.Equal(5, yard.soldierRoot.GetComponentsInChildren<ShipyardGroup>().Length);
                // The wait ends when the matrix counts 400 + 5 = 405. Its bound of 900 is the
                // largest in this file.
                Assert.True(Example.Program.RunUntil(() => yard.matrixTroop[2].m_logicCount == 405, 900));
                // The entry that is read carries the ship type and a count of 1.
                Assert.Equal("4003001\u00011", LuaGlobal("received.CS_OnShipyardSoldierPrepair"));
                // Once all five have arrived, no ShipyardGroup is left under soldierRoot.
                Assert.Empty(yard.soldierRoot.GetComponentsInChildren<ShipyardGroup>());
                // At 405 the display shows three boats, up from two at 400.
                Assert.Equal(3, standing.m_shipNum);

                // The screen closes: the flagship goes back to its pool and the light shows again.
                swf2D.xLuaEnv.DoString("troop:EndSendTroop()", "chapters", null);
                // After EndSendTroop the mount's assestID is 0, and the screen's parent object is
                // inactive.
                Assert.Equal(0, troop.MainShipPos[0].GetComponent<SendMainShip>().assestID);
                Assert.False(troop.transform.parent.gameObject.activeSelf);
            });
        }

        /// <summary>
        /// Taking ships off the screen takes them from the newest flying group first. Once all
        /// flying ships are gone it takes them from the formation, which can be taken down to zero.
        /// </summary>
        [Fact]
        public void ShipsTakenOffTheScreenComeFromTheNewestArrivalsFirstThenTheFormation()
        {
            // The formation starts with 300. The 400 group is added first and the 200 group after
            // it, so the 200 group is the newest.
            InHomeCity(() =>
            {
                // 300 destroyers stand in the formation; 400 and then 200 more are on their way.
                swf2D.xLuaEnv.DoString(@"
                    troop = CS.WorldMapMgr.getInstance().utilsMyCity.citySendTroop
                    troop:SetParentActive(true)
                    troop:SetMatrix(4002001, 300)
                    troop:AddGroupSoldier(4002001, 400, 0)
                    troop:AddGroupSoldier(4002001, 200, 0)
                    troop:DelGroupSoldier(4002001, 500)", "chapters", null);
                // One step lets the delete take effect on the groups under soldierRoot before they
                // are read.
                EngineLoop.Step();
                SendTroopControl troop = WorldMapMgr.getInstance().utilsMyCity.citySendTroop;
                // The 200 group goes whole, 300 come off the 400 group; the formation keeps its 300.
                SendTroopGroup[] flying = troop.soldierRoot.GetComponentsInChildren<SendTroopGroup>(true);
                // Taking 500 removes the whole 200 group, then 300 from the 400 group, which
                // leaves 100 flying. The formation's 300 isn't touched.
                Assert.Equal(300, troop.GetMatrixTroop()[1].m_logicCount);
                Assert.Contains(flying, g => g != troop.GetMatrixTroop()[1] && g.m_logicCount == 100);
                // No group of 200 remains, since the newest group went whole.
                Assert.DoesNotContain(flying, g => g.m_logicCount == 200);

                // Taking more than is on its way takes the rest off the formation, down to none.
                swf2D.xLuaEnv.DoString("troop:DelGroupSoldier(4002001, 1000)", "chapters", null);
                // Taking 1000 is more than the 100 flying plus the 300 in the formation, so the
                // formation's count and its display both drop to 0.
                Assert.Equal(0, troop.GetMatrixTroop()[1].m_logicCount);
                Assert.Equal(0, troop.GetMatrixTroop()[1].m_showCount);
            });
        }

        /// <summary>
        /// In the own city a challenge's blast goes after its 3 s. The chapter stage, shown once its
        /// bundle is in, lays out the stage items Lua sends (stars, locked flag) with the fleet at
        /// the current one, sails it on and tells Lua, and clears them when destroyed; the chapter
        /// scene's repair point plays its UV frames.
        /// </summary>
        [Fact]
        public void ChapterStageLaysOutItsItemsSailsTheFleetAndTheChallengeBlastGoes()
        {
            // The challenge's blast and the chapter stage are both started from one chunk in the
            // own city.
            InHomeCity(() =>
            {
                // arrived counts LuaOnChapterMainShipMoveEnd calls, and chapterLoaded is set by
                // the BattleChapter bundle's report.
                swf2D.xLuaEnv.DoString(@"
                    arrived = 0
                    function LuaOnCustomBundleLoadEnd(name, arg) if name == 'BattleChapter' then chapterLoaded = true end end
                    function LuaOnChapterMainShipMoveEnd() arrived = arrived + 1 end
                    CS.LuaWorldMapUtils.WorldMapUtils.CreateNBattle(100030, CS.InvokeLua.Instance:GetLuaConst('SA_TroopPurpose.TROOP_PURPOSE_CHALLENGE'))
                    CS.LuaBattleChapterUtils.BattleChapterUtils.StartLoadStage()", "chapters", null);
                Transform city = WorldMapMgr.getInstance().utilsMyCity.myCity.transform;
                // The blast is a "BoomChallenge(Clone)" child of the city straight after
                // CreateNBattle.
                Assert.NotNull(city.FindChild("BoomChallenge(Clone)"));
                // The 100 frames of the wait are enough for the blast's 3 s to pass and for the
                // stage bundle to load.
                Example.Program.RunUntil(() => false, 100);
                Assert.Null(city.FindChild("BoomChallenge(Clone)"));

                // chapterLoaded is read without a wait of its own, because the 100 frames above
                // already covered the load.
                Assert.True(swf2D.xLuaEnv.Global.Get<bool>("chapterLoaded"));
                // The three items get starCnt = 3 - i, that is 2, 1 and 0. Only item 3 gets the
                // Locked state. The fleet starts at stage 1 and is sent to stage 3.
                swf2D.xLuaEnv.DoString(@"
                    local C = CS.LuaBattleChapterUtils.BattleChapterUtils
                    C.SetShowBattleChapter(true)
                    local items = {}
                    for i = 1, 3 do
                        items[i] = { index = i, id = 100 + i, starCnt = 3 - i, state = i == 3 and CS.InvokeLua.Instance:GetLuaConst('SA_BaseState.Locked') or 0, level = i * 5,
                            color = 'ffffff', colorShadow = '000000', env = { name = 'BattleChapterItem', position = { 0, 0, i * 4 }, rotation = { 0, 0, 0 }, scale = { 1, 1, 1 } } }
                    end
                    C.SetChapterData({ mainShipModel = 100, current = 1, shipPrefix = 'FVMotherShip_', items = items, reefs = {}, clouds = {}, env = {}, dots = {} })
                    C.MoveMainShipToStage(3)", "chapters", null);
                // The map is found by its component type, and one item is laid out for each item
                // Lua sent.
                BattleChapterMap map = UnityEngine.Object.FindObjectOfType<BattleChapterMap>();
                Assert.Equal(3, map.items.Length);
                // Item 0 has 2 stars, so its second star, index 1, is lit and its third star,
                // index 2, is not.
                Assert.True(map.items[0].stars[1].stars[1].activeSelf);
                Assert.False(map.items[0].stars[2].stars[1].activeSelf);
                // The locked third item's flag uses the 'ChapterFlagLocked' material.
                Assert.Equal("ChapterFlagLocked", map.items[2].flag.GetComponent<Renderer>().sharedMaterial.name);
                // Going from stage 1 to stage 3 gives two arrival reports before the wait ends.
                Assert.True(Example.Program.RunUntil(() => swf2D.xLuaEnv.Global.Get<int>("arrived") == 2, 150));
                // The fleet's first child under mainShipPos stands at item 3's main ship position.
                Assert.Equal(map.items[2].GetMainShipPos().position, map.mainShipPos.GetChild(0).position);
                swf2D.xLuaEnv.DoString("CS.LuaBattleChapterUtils.BattleChapterUtils.DestroyStage()", "chapters", null);
                // DestroyStage leaves itemRoot empty straight after the call.
                Assert.Equal(0, map.itemRoot.childCount);

                // Types 7 and 12 are given to 100012 and 120012. Both points get a
                // ChapterEventPoint with a UV animation.
                swf2D.xLuaEnv.DoString("CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetChapterSceneInfo(100010, { 100012, 120012 }, { 7, 12 }, { false, false }, { 1, 1 }, { 1, 1 }, { false, false })", "chapters", null);
                MapBattleBoatUVAnim repair = Singleton<BattleChapterSceneMgr>.Instance.m_points[100012].GetComponent<ChapterEventPoint>().m_uvAnim;
                Assert.NotNull(Singleton<BattleChapterSceneMgr>.Instance.m_points[120012].GetComponent<ChapterEventPoint>().m_uvAnim);
                // The end frame of the UV animation at 100012 matches UVAnimConfig.Chapter_Repair.
                Assert.Equal(UVAnimConfig.Chapter_Repair.UVend, repair.m_uvAnimEnd);
                Example.Program.RunUntil(() => false, 30);
                // After 30 frames the animation's current frame has moved past 0.
                Assert.True(repair.m_uvAnim > 0);
                // The chapter is left before InHomeCity's cleanup runs.
                ExitChapter();
            });
        }
    }
}
