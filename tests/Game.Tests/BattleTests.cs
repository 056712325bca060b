using System.Linq;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BattleTests
    {
        // A troop's hp bar, as the battle plate carries it: an attacker bar and a low-hp bar.
        static HpBarComponent MakeHpBar()
        {
            GameObject plate = new GameObject("playerHPBar");
            HpBarComponent bar = plate.AddComponent<HpBarComponent>();
            bar.m_atkHpBar = new GameObject("atk");
            bar.m_atkHpBar.transform.parent = plate.transform;
            bar.m_defHpBar = new GameObject("def");
            bar.m_defHpBar.transform.parent = plate.transform;
            bar.m_lowHPBar = new GameObject("low");
            bar.m_lowHPBar.transform.parent = plate.transform;
            bar.m_lowHPBar.SetActive(false);
            bar.m_isAttacker = true;
            bar.SetHpBarEnable(true);
            return bar;
        }

        [Fact]
        public void HpBarEasesToTheNewHpAndShowsLowHp()
        {
            EngineLoop.Reset();
            HpBarComponent bar = MakeHpBar();
            bar.setHP(1000, 1000, true);
            Assert.Equal(1f, bar.m_atkHpBar.transform.localScale.x, 3);

            // The server value drops to 200: the bar steps down from 1000 at random intervals and
            // reaches 200 at the 3 to 4 s refresh time, showing low hp below 30 %.
            bar.setHP(200, 1000);
            EngineLoop.Run(45);
            float midway = bar.m_atkHpBar.transform.localScale.x;
            Assert.InRange(midway, 0.21f, 0.99f);
            Assert.False(bar.m_lowHPBar.activeSelf);
            EngineLoop.Run(120);
            Assert.Equal(200, bar.m_hpLast);
            Assert.Equal(0.2f, bar.m_atkHpBar.transform.localScale.x, 3);
            Assert.True(bar.m_lowHPBar.activeSelf);
        }

        [Fact]
        public void ShotTrackIsFoundByNameOrFallsBackToTheFirst()
        {
            TrackMgr.Init();
            TrackInfo arc = ScriptableObject.CreateInstance<TrackInfo>();
            arc.YMoveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 2), new Keyframe(1, 0));
            TrackMgr.TrackInfoMap["Share_trajectory1"] = arc;

            // Indexed names cycle 1..maxIndex: the fourth shot of three tracks takes track 1.
            string name = TrackMgr.GetTrackName("Share_trajectory", true, false, 3, 3);
            Assert.Equal("Share_trajectory1", name);
            TrackInfo track = TrackMgr.GetTrack(name);
            Assert.Same(arc, track);
            // An unknown name still gives a track (the first), so a shot is never left without one.
            Assert.Same(arc, TrackMgr.GetTrack("Share_trajectory9"));

            // Halfway the shot is halfway along and at the top of its arc; it ends on the target.
            Vector3 mid = track.Evaluate(0.5f, Vector3.zero, new Vector3(10, 0, 0));
            Assert.Equal(5f, mid.x, 3);
            Assert.True(mid.y > 1.5f);
            Assert.Equal(new Vector3(10, 0, 0), track.Evaluate(1f, Vector3.zero, new Vector3(10, 0, 0)));
            TrackMgr.Init();
        }

        static string s_res;

        // An asset of that name in the Resources folder the pools load from; filler says what the
        // prefab carries.
        static void Prefab(string name, System.Action<GameObject> filler)
        {
            if (s_res == null)
            {
                s_res = Path.Combine(Path.GetTempPath(), "battle-res-" + System.Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(s_res);
            }
            Resources.RootPath = s_res;
            File.WriteAllBytes(Path.Combine(s_res, name), new byte[0]);
            if (filler != null)
            {
                PrefabContents.Register(name, filler);
            }
        }

        [Fact]
        public void MainShipMissileFliesItsTrackToTheTargetAndGoesBackToThePool()
        {
            EngineLoop.Reset();
            TrackMgr.Init();
            TrackInfo arc = ScriptableObject.CreateInstance<TrackInfo>();
            arc.YMoveCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 3), new Keyframe(1, 0));
            TrackMgr.TrackInfoMap["MSMissileTrack"] = arc;

            Prefab("TestExplode", null);
            Prefab("TestMissile", go =>
            {
                FVMotherShipShootObjBase shot = go.AddComponent<FVMotherShipShootObjBase>();
                shot.m_explodeObjPrefab = Resources.Load("TestExplode") as GameObject;
                shot.tails = new TrailRenderer[0];
                shot.pTails = new ParticleSystem[0];
                shot.tCount = 0.5f;
            });
            Prefab("TestMuzzle", null);

            // The ship: its handle only carries the ship's transform here; the missile launcher
            // fires one volley from one shoot point.
            GameObject ship = new GameObject("MainShip");
            ship.SetActive(false);
            FVMotherShipHandle handle = ship.AddComponent<FVMotherShipHandle>();
            handle.m_pool = ship.AddComponent<PoolObject>();
            handle.cacheTrans = ship.transform;
            handle.enabled = false;
            GameObject point = new GameObject("shootPoint");
            point.transform.parent = ship.transform;
            point.transform.localPosition = new Vector3(0, 0, 0.5f);
            FVMSShootNormalMissile launcher = ship.AddComponent<FVMSShootNormalMissile>();
            launcher.m_handle = handle;
            launcher.m_shootPoint = new Transform[] { point.transform };
            launcher.m_shootParticlePrefab = Resources.Load("TestMuzzle") as GameObject;
            launcher.m_shootObjName = "TestMissile";
            launcher.m_track_name = "MSMissileTrack";
            launcher.m_interval = 0.1f;
            launcher.m_delayShoot = 0.1f;
            launcher.m_attackTimes = 1;
            ship.SetActive(true);

            Vector3 target = new Vector3(0, 0, 10.5f);
            launcher.AddShootTarget(target, 120, null, 0);
            launcher.StartAttack();
            EngineLoop.Run(8);

            GameObject missile = PoolManager.GetObjects().Find(o => o.name == "TestMissile");
            Assert.True(missile != null);
            Assert.True(missile.activeSelf);

            // Halfway it is over the sea on its arc, between the ship and the target.
            EngineLoop.Run(30);
            Vector3 mid = missile.transform.position;
            Assert.InRange(mid.z, 1f, 10f);
            Assert.True(mid.y > 0.5f);

            // On arrival it explodes at the target, and two seconds later it is back in the pool.
            EngineLoop.Run(60);
            Assert.True(Vector3.Distance(target, missile.transform.position) < 0.3f);
            EngineLoop.Run(70);
            Assert.False(missile.activeSelf);
            Assert.DoesNotContain(missile, PoolManager.GetObjects());
            Assert.All(launcher.m_allShootObj, s => Assert.True(s == null));
            TrackMgr.Init();
            Resources.RootPath = null;
        }

        // The layout prefabs a battle field spawns (point positions, slot calculator) and the
        // troop group prefab, as the example's data and BattlePrefabs give them.
        static void BattleLayoutPrefabs(string positionName, string pointName)
        {
            // Pools outlive a test's scene: start them afresh.
            PoolManager.ReleasePoolObject(positionName);
            PoolManager.ReleasePoolObject(pointName);
            PoolManager.ReleasePoolObject("FVTroopGroup");
            Example.Program.SetPaths(Example.Program.FindRepoRoot());
            Resources.RootPath = null;
            Example.BattlePrefabs.Register();
        }

        [Fact]
        public void MapBattleFromLuaLaysOutTheFieldAndClearsWhenTheBattleEnds()
        {
            EngineLoop.Reset();
            BattleLayoutPrefabs("Base_FVPosition_Map", "BattlePoint");

            // A map point with its battle field on the "Base" child, as the point prefabs carry it.
            GameObject point = new GameObject("NPCPoint");
            point.SetActive(false);
            NPCPoint npc = point.AddComponent<NPCPoint>();
            GameObject baseObj = new GameObject("Base");
            baseObj.transform.parent = point.transform;
            FVMapBattleField field = baseObj.AddComponent<FVMapBattleField>();
            point.SetActive(true);
            npc.OnSpawn();
            npc.battleID = 7;
            EngineLoop.Step();
            Assert.Same(field, WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(7));

            using (XLua.LuaEnv env = new XLua.LuaEnv())
            {
                env.DoString("CS.LuaBattleDispatcherUtils.BattleDispatcherUtils.StartRefreshMapBattle(7)");
                env.DoString("CS.LuaBattleDispatcherUtils.BattleDispatcherUtils.EndRefreshMapBattle(7)");
            }
            Assert.True(field.BattlePostion != null);
            Assert.True(field.DefendTroop != null);
            Assert.Equal(4, field.curRotate.Length);
            EngineLoop.Run(5);

            // The point's battle ends: the field lets go of its layout and defenders.
            npc.battleID = 0;
            EngineLoop.Run(2);
            Assert.Equal(0, field.battleID);
            Assert.True(field.BattlePostion == null);
            Assert.True(field.DefendTroop == null);
            Assert.Null(WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(7));
        }

        [Fact]
        public void ChapterBattleFromLuaPausesItsTroopsAndEndsOnSetChapterBattleEnd()
        {
            EngineLoop.Reset();
            BattleLayoutPrefabs("Base_FVPosition_Chapter", "BattlePoint_Chapter");
            GameObject point = new GameObject("ChapterPoint");
            point.AddComponent<PoolObject>();
            FVChapterBattleField field = point.AddComponent<FVChapterBattleField>();
            field.OnSpawn();
            Singleton<BattleChapterSceneMgr>.Instance.m_points[321] = point;
            Singleton<BattleChapterSceneMgr>.Instance.m_troopPos = 321;

            using (XLua.LuaEnv env = new XLua.LuaEnv())
            {
                env.DoString("CS.LuaBattleDispatcherUtils.BattleDispatcherUtils.StartChapterBattleRefresh()");
                Assert.True(field.BattlePostion != null);
                FVTroopGroupHandle defender = field.DefendTroop;
                Assert.True(defender != null);

                // Lua pauses the battle's troops for 1.5 s; they run again afterwards.
                env.DoString("CS.LuaBattleDispatcherUtils.BattleDispatcherUtils.SetChapterTroopPause(1.5)");
                Assert.Equal(1.5f, defender.m_passivePauseTime, 3);
                env.DoString("CS.LuaBattleDispatcherUtils.BattleDispatcherUtils.EndChapterBattleRefresh()");

                env.DoString("CS.LuaBattleDispatcherUtils.BattleDispatcherUtils.SetChapterBattleEnd()");
                Assert.True(field.BattlePostion == null);
                Assert.True(field.DefendTroop == null);
                Assert.False(defender.gameObject.activeSelf);
            }
            Singleton<BattleChapterSceneMgr>.Instance.m_points.Clear();
        }

        [Fact]
        public void BoatSpriteStepsThroughItsFramesOnTheSheetAndLoops()
        {
            EngineLoop.Reset();
            GameObject boat = new GameObject("boat");
            boat.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Transparent"));
            MapBattleBoatUVAnim anim = boat.AddComponent<MapBattleBoatUVAnim>();

            // Frames 1..3 of the 5x5 sheet, one frame a step: frame 1 is column 1 of the top row.
            anim.SetPlayUVAnim(new UVAnimStruct(1, 3, 1f));
            Material mat = boat.GetComponent<MeshRenderer>().material;
            Assert.Equal(new Vector2(0.2f, 0.8f), mat.GetTextureOffset("_MainTex"));
            EngineLoop.Step();
            Assert.Equal(new Vector2(0.4f, 0.8f), mat.GetTextureOffset("_MainTex"));
            EngineLoop.Step();
            Assert.Equal(new Vector2(0.6f, 0.8f), mat.GetTextureOffset("_MainTex"));
            // Past the last frame the clip starts over.
            EngineLoop.Step();
            Assert.Equal(new Vector2(0.2f, 0.8f), mat.GetTextureOffset("_MainTex"));
        }

        /// <summary>
        /// Starts the example's scene up to DataLoadingDone, runs the example's Lua file as the
        /// game's Lua side, then the check; the scene is taken down afterwards.
        /// </summary>
        static void InStartedGame(string luaFile, System.Action check)
        {
            TextWriter oldOut = System.Console.Out, oldErr = System.Console.Error;
            StringWriter err = new StringWriter();
            System.Console.SetOut(new StringWriter());
            System.Console.SetError(err);
            typeof(GameUtils).GetField("isFirstInit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
            Resources.RootPath = null;
            try
            {
                string root = Example.Program.FindRepoRoot();
                Example.Program.SetPaths(root);
                Example.Program.BuildScene();
                Assert.True(Example.Program.RunUntil(() => Loading.isLoadingDataDone, Example.Program.k_maxStartFrames));
                // The map's settings, as the program sets them up after the start.
                Example.MiniMapPrefabs.BuildMapSettings();
                Assert.Equal(0, Example.LuaRunner.RunLua(swf2D.xLuaEnv, Path.Combine(root, "example", luaFile)));
                check();
                // What the frames ran threw nothing (the engine loop logs it and goes on).
                Assert.False(err.ToString().Contains("Exception:"), err.ToString());
            }
            finally
            {
                System.Console.SetOut(oldOut);
                System.Console.SetError(oldErr);
                Loading.IsMap = false;
                WorldMapMgr.getInstance().hasEnterGame = false;
                Example.Program.Stop();
            }
        }

        [Fact]
        public void MapBattleRoundFromLuaSailsInFiresShellsAndBeamsAndEasesHpDown()
        {
            InStartedGame("battle.lua", () =>
            {
                // The point Lua placed carries the battle: both sides' gunboats stand on slot 2 (the
                // attackers' carriers on slot 3), the first round's HP shown at once.
                FVMapBattleField field = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(7);
                FVTroopGroupHandle attacker = field.AttackTroopList[101];
                FVShipGroupDisplay atk = attacker.GetShipGroupByPos(2).m_display;
                FVShipGroupDisplay def = field.DefendTroop.GetShipGroupByPos(2).m_display;
                Assert.Equal(1000, atk.m_handle.m_combat.m_hpDisplay);
                Assert.Equal(1000, def.m_handle.m_combat.m_hpDisplay);
                Assert.Contains(atk.GetShipMoveState(), new[] { 2, 3 });

                // The troop's main ship stands on its slot with its turret fitted; the second
                // round's skill is announced over it and its equipment mount holds the weapon
                // target Lua sent.
                FVMotherShipHandle ship = attacker.GetMSByMSID(1);
                Assert.IsType<FVEQT_Emma_Att_P_1>(Assert.Single(ship.m_weapon.m_weapon));
                Assert.Equal("Laser Barrage", ship.skillInfoAnim.nameText.GetComponent<UnityEngine.UI.Text>().text);
                Assert.True(ship.skillInfoAnim.skillInfo.activeSelf);
                Assert.Single(ship.m_weapon.m_targets);
                Assert.Equal(80, ship.m_weapon.m_delHp[0]);

                // Each side's ships aim at the other's group as it stands when the round is read.
                Vector3 atkAim = atk.m_ships[8].GetComponent<FVShootShells>().m_targetPosition;
                Vector3 defAim = def.m_ships[8].GetComponent<FVShootShells>().m_targetPosition;
                Assert.Equal(def.m_centerObj.position, atkAim);
                Assert.Equal(atk.m_centerObj.position, defAim);

                // Each landed shell is kept with where it landed; over 10 s both sides fire.
                System.Collections.Generic.Dictionary<GameObject, Vector3> landed = new System.Collections.Generic.Dictionary<GameObject, Vector3>();
                // Beams come from one pool: a beam is counted in the frame it is fired.
                int beams = 0;
                System.Collections.Generic.HashSet<GameObject> lit = new System.Collections.Generic.HashSet<GameObject>();
                Vector3 defCenter = def.m_centerObj.position;
                bool turretFired = false;
                System.Collections.Generic.HashSet<GameObject> planes = new System.Collections.Generic.HashSet<GameObject>();
                long atkMidway = -1;
                long defMidway = -1;
                for (int frame = 1; frame <= 300; frame++)
                {
                    EngineLoop.Step();
                    if (frame == 45)
                    {
                        atkMidway = atk.m_handle.m_combat.m_hpDisplay;
                        defMidway = def.m_handle.m_combat.m_hpDisplay;
                    }
                    System.Collections.Generic.HashSet<GameObject> litNow = new System.Collections.Generic.HashSet<GameObject>();
                    foreach (GameObject shell in PoolManager.GetObjects())
                    {
                        // A main-ship beam reaches the defenders: their group (the volley, the
                        // turret) or their troop's centre (the area skill).
                        if (shell != null && shell.name == "MSLaser" && shell.activeSelf && litNow.Add(shell) && !lit.Contains(shell))
                        {
                            beams++;
                            Vector3 reach = shell.transform.position + shell.transform.forward * 2f * shell.transform.localScale.z;
                            Vector3 toGroup = GameUtils.GetVector3NoHeight(reach - defCenter);
                            Vector3 toTroop = GameUtils.GetVector3NoHeight(reach - field.DefendTroop.troopCenterPos);
                            Assert.True(toGroup.magnitude < 0.1f || toTroop.magnitude < 0.1f);
                            turretFired |= shell.GetComponent<FVMotherShipLaserControl>().m_mother is FVWeaponMechanicsControl;
                        }
                        if (shell != null && (shell.name == "FVShell" || shell.name == "FVPlaneShell") && shell.activeSelf && shell.GetComponent<FVGunboatShell>().m_isDead && !landed.ContainsKey(shell))
                        {
                            landed[shell] = shell.transform.position;
                        }
                        if (shell != null && shell.name == "FVAirPlane" && shell.activeSelf)
                        {
                            planes.Add(shell);
                        }
                    }
                    lit = litNow;
                }

                // HP eased from the first round's values to the second's, the ship count with it.
                Assert.InRange(atkMidway, 601, 999);
                Assert.InRange(defMidway, 401, 999);
                Assert.Equal(600, atk.m_handle.m_combat.m_hpDisplay);
                Assert.Equal(12, atk.m_countNow);
                Assert.Equal(400, def.m_handle.m_combat.m_hpDisplay);
                Assert.Equal(8, def.m_countNow);
                // The troop counts its gunboats, its carriers and its main ship: 1800 of 3000.
                Assert.Equal(1800, attacker.combat.m_hpDisplay);
                Assert.Equal(0.6f, attacker.troopInfoBar.curHpBar.fillAmount, 3);

                // The attackers sailed to their slot; both sides' shells landed where they aimed and
                // the early ones are back in the pool.
                Assert.Equal(1, atk.GetShipMoveState());
                Assert.Contains(landed.Values, p => GameUtils.GetVector3NoHeight(p - atkAim).magnitude < 0.1f);
                Assert.Contains(landed.Values, p => GameUtils.GetVector3NoHeight(p - defAim).magnitude < 0.1f);
                Assert.Contains(landed.Keys, shell => !shell.activeSelf);
                Assert.True(beams >= 4);
                Assert.True(turretFired);

                // The troop's carriers launched their planes, whose shells came down on the
                // defenders' group.
                Assert.NotEmpty(planes);
                Assert.Contains(landed, p => p.Key.name == "FVPlaneShell" && GameUtils.GetVector3NoHeight(p.Value - atkAim).magnitude < 0.1f);
            });
        }

        [Fact]
        public void ChapterBattleReportsHpToLuaAsItEasesAndLuaEndsIt()
        {
            InStartedGame("chapterbattle.lua", () =>
            {
                XLua.LuaEnv lua = swf2D.xLuaEnv;
                Assert.True(Example.Program.RunUntil(() => lua.Global.GetInPath<bool>("chapter.ended"), 200));

                // The chapter's troop 100 and the defenders both report while their HP eases from
                // the first round's 1000 toward the second's; the defenders' last report is 300.
                System.Collections.Generic.List<long> fleet = new System.Collections.Generic.List<long>();
                System.Collections.Generic.List<long> defenders = new System.Collections.Generic.List<long>();
                object[] all = lua.DoString("local t = {} for i, r in ipairs(hpReports) do t[#t + 1] = (r.isAttack and 1 or 0) .. ':' .. r.hp .. ':' .. r.maxHp end return table.concat(t, ',')");
                foreach (string report in ((string)all[0]).Split(','))
                {
                    string[] f = report.Split(':');
                    Assert.Equal("1000", f[2]);
                    (f[0] == "1" ? fleet : defenders).Add(long.Parse(f[1]));
                }
                Assert.NotEmpty(fleet);
                Assert.All(fleet, hp => Assert.InRange(hp, 700, 999));
                Assert.Equal(fleet.OrderByDescending(hp => hp), fleet);
                Assert.Equal(300, defenders[defenders.Count - 1]);
                Assert.Equal(defenders.OrderByDescending(hp => hp), defenders);

                // Lua ended the battle at the point: its layout and troops are gone.
                FVChapterBattleField field = Singleton<BattleChapterSceneMgr>.Instance.GetCurPointBattleField();
                Assert.True(field.BattlePostion == null);
                Assert.True(field.DefendTroop == null);
                Assert.Empty(field.AttackTroopList);
            });
        }

        [Fact]
        public void OlderBattleFleetsSailInTurningAndFightToTheEnd()
        {
            InStartedGame("fleetbattle.lua", () =>
            {
                XLua.LuaTable fleet = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("fleet");

                // The creator made nine boats for the raiding fleet, each with its own shooter,
                // mover and facing picker.
                Assert.Equal(9, fleet.Get<int>("armed"));

                // The raider turned toward its slot (the sheet for its new facing), sailed there
                // and turned back to face the point.
                System.Collections.Generic.List<string> facings = fleet.Get<System.Collections.Generic.List<string>>("facings");
                Assert.Equal(new[] { "gunboat_dir6", "gunboat_dir7", "gunboat_dir6" }, facings);
                Assert.InRange(fleet.Get<int>("sailFrames"), 30, 600);

                // The defenders' HP eased to nothing: their boats went down over the next seconds,
                // while the raiders kept 7 of 9 at 700 of 1000 HP.
                System.Collections.Generic.List<int> left = fleet.Get<System.Collections.Generic.List<int>>("shipsLeft");
                Assert.Contains(left, n => n > 0 && n < 9);
                Assert.Equal(left.OrderByDescending(n => n), left);
                Assert.Equal(0, left[left.Count - 1]);
                Assert.Equal(7, fleet.Get<int>("raidersLeft"));

                // The boats fired on their sheets' attack frame: shells came out of the pool, flew
                // across the 3 units between the fleets, burst at (or just beside) a boat and went
                // back to the pool.
                XLua.LuaTable shots = fleet.Get<XLua.LuaTable>("shots");
                int fired = shots.Get<int>("fired");
                Assert.True(fired > 0);
                Assert.Equal(fired, shots.Get<int>("landed"));
                Assert.Equal(fired, shots.Get<int>("besideBoat"));
                Assert.True(shots.Get<float>("shortest") > 2.5f);
                Assert.Equal(fired, shots.Get<int>("back"));

                // The point's battle ended: the creator let go of its layout and fleets.
                BattleObjCreatorMap creator = fleet.Get<BattleObjCreatorMap>("creator");
                Assert.True(creator.BattlePostion == null);
                Assert.Empty(creator.AttackList);
                Assert.Empty(creator.DefendList);
            });
        }

        [Fact]
        public void OlderBattleShipRetreatsWithItsWakePlaying()
        {
            EngineLoop.Reset();
            GameObject point = new GameObject("AtkRetreat");
            point.transform.position = new Vector3(-10, 0, 4);
            GameObject creatorObj = new GameObject("Creator");
            creatorObj.SetActive(false);
            BattleObjCreator creator = creatorObj.AddComponent<BattleObjCreator>();
            creator.AtkRetreatPos = new[] { point.transform };
            GameObject wake = new GameObject("Wake");
            wake.AddComponent<ParticleSystem>();
            foreach (System.Type mover in new[] { typeof(BattleMoveComponent), typeof(MoveComponent), typeof(MoveComponent_out) })
            {
                GameObject ship = new GameObject(mover.Name);
                ship.SetActive(false);
                Component move = ship.AddComponent(mover);
                mover.GetField("move_p_prefab").SetValue(move, wake);
                mover.GetField("shipCreator").SetValue(move, creator);
                ship.SetActive(true);

                // The ship curves off toward its side's retreat point (at smaller x) with its wake
                // playing (the later mover has none), facing the way it moves.
                mover.GetMethod("InitRetreat").Invoke(move, new object[] { 0f, 4f, true });
                EngineLoop.Run(10);
                Vector3 before = ship.transform.position;
                EngineLoop.Run(1);
                Assert.True(mover == typeof(MoveComponent_out) || ship.GetComponentInChildren<ParticleSystem>().isPlaying, mover.Name);
                Assert.True(Vector3.Dot(ship.transform.forward, ship.transform.position - before) > 0, mover.Name);
            }
        }

        [Fact]
        public void OlderCreatorFleetsOfEveryBoatTypeFireTheirShotsAndItsSkillsBombersFlyOut()
        {
            InStartedGame("fleetskill.lua", () =>
            {
                XLua.LuaTable skill = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("skill");
                BattleObjCreatorMap creator = skill.Get<BattleObjCreatorMap>("creator");

                // Each attacking fleet is of its soldier type's boats at the tier of its level; the
                // defenders' flagship is the octopus.
                Assert.Equal("spine_destroyerT1", creator.AttackPosObj[0].GetComponent<ShipGroupZoom>().m_ships[0].name);
                Assert.Equal("spine_submarineT3", creator.AttackPosObj[1].GetComponent<ShipGroupZoom>().m_ships[0].name);
                Assert.Equal("spine_aircraftT5", creator.AttackPosObj[3].GetComponent<ShipGroupZoom>().m_ships[0].name);
                Assert.IsType<UVShootOctopusBullets>(creator.DefBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>().m_MonsterBig.GetComponent<UVShootBase>());

                // Each type's shooter fired its own shots, which came down on the other side: the
                // destroyers' missiles, the submarines' torpedoes, the shells of the carriers'
                // planes and of the gunboats.
                XLua.LuaTable fired = skill.Get<XLua.LuaTable>("fired");
                XLua.LuaTable landed = skill.Get<XLua.LuaTable>("landed");
                foreach (string shot in new[] { "missile", "torpedo", "planeshell", "shell" })
                {
                    Assert.True(landed.Get<int>(shot) > 0, shot);
                }
                Assert.True(fired.Get<int>("spine_aircraftplane_battle") > 0);

                // The skill's bombers (one a slot) flew from the casting halo over the defenders'
                // flagship and on past it.
                BomberGroup bombers = creator.AtkHalos[0].GetComponentInChildren<BomberGroup>();
                Assert.Equal(bombers.m_slot.Length, bombers.GetComponentsInChildren<BomberDirComponent>().Length);
                System.Collections.Generic.List<float> far = skill.Get<System.Collections.Generic.List<float>>("bombers");
                Assert.True(far[0] > 2f);
                Assert.True(far.Min() < 0.3f);
                Assert.True(far[far.Count - 1] > 1.5f);
            });
        }

        [Fact]
        public void TutorialMapBattleRunsRoundsOneToFiveAndTellsLuaEachStep()
        {
            InStartedGame("tutorial.lua", () =>
            {
                try
                {
                    // The tutorial battle's creator is the older one beside its battle field; the
                    // server's first round on the point told Lua the step was done (round 0).
                    FVMapBattleField field = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(11);
                    Assert.Same(field.GetComponent<BattleObjCreatorMap>(), TutorialMgr.getInstance().m_shipCreator);
                    XLua.LuaTable tutorial = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("tutorial");
                    Assert.Equal(new[] { 1, 2, 3, 4, 5 }, tutorial.Get<System.Collections.Generic.List<int>>("rounds"));
                    Assert.Equal(new[] { 0, 1, 2, 5 }, tutorial.Get<System.Collections.Generic.List<int>>("steps"));

                    // Round 1 laid out the scripted troops: the player's own (4) with its two main
                    // ships and its shield up, and the hydra defending.
                    FVTroopGroupHandle player = field.AttackTroopList[4];
                    Assert.NotNull(player.GetMSByMSID(61010001));
                    Assert.NotNull(player.GetMSByMSID(61010002));
                    Assert.NotNull(player.buffHandle.showProCover);
                    Assert.NotNull(field.DefendTroop.GetShipGroupByPos(0));
                }
                finally
                {
                    // The tutorial's state is the manager's, which outlives the scene.
                    typeof(TutorialMgr).GetField("m_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                }
            });
        }

        [Fact]
        public void MapBattlesAtSpecialPointsRunTheirRoundsAndLuaReadsTheHp()
        {
            InStartedGame("battlepoints.lua", () =>
            {
                XLua.LuaTable city = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("city");

                // The rival city's battle stands on its own ring; a tower turret stands on each of
                // the island's two foundations and beamed the raiders, and the carrier standing in
                // for the raiders launched its planes.
                FVMapBattleField field = city.Get<FVMapBattleField>("field");
                Island_1P island = ((ForDemoFakeHeadQuaters)field.m_myBase).island.GetComponent<Island_1P>();
                for (int i = 0; i < 2; i++)
                {
                    FVMotherShipHandle tower = field.DefendTroop.cityTowerDefends[i];
                    Assert.IsType<FVCityTowerDefendShoot1>(tower.m_shoot);
                    Assert.Same(field.DefendTroop, tower.m_troopHandle);
                    Assert.Equal(island.foundations[i].transform.position, tower.transform.position);
                }
                XLua.LuaTable shots = city.Get<XLua.LuaTable>("shots");
                Assert.True(shots.Get<int>("MSLaser") >= 4);
                Assert.True(shots.Get<int>("FVAirPlane") >= 2);

                // At the relic centre and its guardian the relic defence, the guardian's firing from
                // its own gun, beamed the raiders; the guardian that woke was told at the centre.
                XLua.LuaTable relic = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("relic");
                XLua.LuaTable guardian = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("guardian");
                Assert.False(relic.Get<FVMapBattleField>("field").DefendTroop.relicDefend.m_relicsShoot.m_isNpc);
                FVRelicsDefendShoot guard = guardian.Get<FVMapBattleField>("field").DefendTroop.relicDefend.m_relicsShoot;
                Assert.Equal(1, guard.m_NpcIndex);
                Assert.True(relic.Get<XLua.LuaTable>("shots").Get<int>("MSLaser") >= 2);
                Assert.True(guardian.Get<XLua.LuaTable>("shots").Get<int>("MSLaser") >= 2);
                Assert.Equal("Guardian 2 wakes", relic.Get<string>("woke"));

                // The world boss's battle stands on the small boss's ring, the model Lua named
                // defending it.
                XLua.LuaTable boss = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("boss");
                Assert.Equal("BattlePoint_WorldbossSmall", boss.Get<string>("layout"));
                Assert.True(boss.Get<bool>("bossDefends"));

                // Lua read both sides' HP each second: full after the first round, easing down to
                // the second round's values.
                foreach (XLua.LuaTable b in new[] { city, relic, guardian, boss })
                {
                    System.Collections.Generic.List<XLua.LuaTable> hp = b.Get<System.Collections.Generic.List<XLua.LuaTable>>("hp");
                    Assert.Equal(1000, hp[2].Get<long>("def"));
                    Assert.Contains(hp, r => r.Get<long>("def") > 400 && r.Get<long>("def") < 1000);
                    Assert.Equal(600, hp[hp.Count - 1].Get<long>("atk"));
                    Assert.Equal(400, hp[hp.Count - 1].Get<long>("def"));
                }
            });
        }

        [Fact]
        public void WorldBossesDefendTheirMapBattlesWithTheirOwnShotAndSkills()
        {
            InStartedGame("battlepoints.lua", () =>
            {
                // The small boss's battle model (type 1) fired its volleys of lasers, told the quarter
                // its target (the raiders' ship group) is in, and cast its two skills' missiles.
                XLua.LuaTable small = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("boss");
                FVMotherShipHandle smallBoss = small.Get<FVMotherShipHandle>("defend");
                FVWorldBossDefendShoot lasers = Assert.IsType<FVWorldBossDefendShoot>(smallBoss.m_shoot);
                Assert.Same(lasers, smallBoss.m_worldBossShoot);
                Assert.Equal(BossType.Small, smallBoss.m_worldBossHandle.m_BossModleType);
                FVMapBattleField field = small.Get<FVMapBattleField>("field");
                Assert.Equal(field.GetOpenFireAreaID(small.Get<float>("raidersX"), small.Get<float>("raidersZ")), lasers.m_atkArea);
                XLua.LuaTable from = small.Get<XLua.LuaTable>("from");
                Assert.True(from.Get<int>("FVWorldBossDefendShoot") >= 6);
                Assert.True(from.Get<int>("FVWorldBossDefendSkill1") >= 2);
                Assert.True(from.Get<int>("FVWorldBossDefendSkill2") >= 1);

                // The big boss (type 2) fired its missiles and cast its lasers and its second and
                // third skills' missiles from the points on its model.
                XLua.LuaTable big = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("bigBoss");
                Assert.Equal("BattlePoint_WorldbossBig", big.Get<string>("layout"));
                Assert.True(big.Get<bool>("bossDefends"));
                Assert.IsType<FVWorldBossBigDefendShoot>(big.Get<FVMotherShipHandle>("defend").m_shoot);
                from = big.Get<XLua.LuaTable>("from");
                Assert.True(from.Get<int>("FVWorldBossBigDefendShoot") >= 2);
                Assert.True(from.Get<int>("FVWorldBossBigDefendSkill2") >= 1);
                Assert.True(from.Get<int>("FVWorldBossBigDefendSkill3") >= 1);
                Assert.True(big.Get<XLua.LuaTable>("shots").Get<int>("WorldBossLaser") >= 2);

                // The other big boss (type 3) fired its bullets and cast its first and third skills'
                // missiles when its model's clips reached their events.
                XLua.LuaTable spider = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("spiderBoss");
                Assert.IsType<FVWorldBossBig2DefendShoot>(spider.Get<FVMotherShipHandle>("defend").m_shoot);
                from = spider.Get<XLua.LuaTable>("from");
                Assert.True(from.Get<int>("FVWorldBossBig2DefendShoot") >= 2);
                Assert.True(from.Get<int>("FVWorldBossBig2DefendSkill1") >= 1);
                Assert.True(from.Get<int>("FVWorldBossBig2DefendSkill3") >= 1);

                // Lua read the big bosses' battles' HP easing down to the second round's values.
                foreach (XLua.LuaTable b in new[] { big, spider })
                {
                    System.Collections.Generic.List<XLua.LuaTable> hp = b.Get<System.Collections.Generic.List<XLua.LuaTable>>("hp");
                    Assert.Contains(hp, r => r.Get<long>("def") > 400 && r.Get<long>("def") < 1000);
                    Assert.Equal(600, hp[hp.Count - 1].Get<long>("atk"));
                    Assert.Equal(400, hp[hp.Count - 1].Get<long>("def"));
                }
            });
        }

        [Fact]
        public void MonsterShipsOfEveryKindFireTheirShotAndCastTheirSkillFromLua()
        {
            InStartedGame("monsterships.lua", () =>
            {
                // Each monster ship (kinds 1 to 3: attack, control, defence) carries the monster's
                // control, its kind's shot, and its skill under its skills' control at cast 1 (its
                // skill id's); its shot and skill fired their shots, or showed their burst or glow
                // (*), a second skill taking kind 3's cast on.
                string[] rows =
                {
                    "4 1AtkSkill 1Shoot 1AtkSkill", "5 1CotSkill 1Shoot 1CotSkill", "6 1DefSkill 1Shoot *1DefSkill",
                    "10 2AtkSkill *2Shoot 2AtkSkill", "11 2CotSkill *2Shoot 2CotSkill", "12 2DefSkill *2Shoot",
                    "16 3AtkSkill1 3Shoot 3AtkSkill2", "17 3CotSkill1 3Shoot 3CotSkill1 3CotSkill2", "18 3DefSkill1 3Shoot *3DefSkill1",
                };
                System.Collections.Generic.List<XLua.LuaTable> ships = swf2D.xLuaEnv.Global.Get<System.Collections.Generic.List<XLua.LuaTable>>("ships");
                Assert.Equal(rows.Length, ships.Count);
                for (int i = 0; i < rows.Length; i++)
                {
                    string[] row = rows[i].Split(' ');
                    XLua.LuaTable ship = ships[i];
                    Assert.Equal(int.Parse(row[0]), ship.Get<int>("id"));
                    FVMotherShipHandle handle = ship.Get<FVMotherShipHandle>("handle");
                    Assert.Same(handle.m_pool, handle.GetComponent<FVMonsterMotherShipControl>().m_pool);
                    Assert.Equal("FVMonsterMotherShip" + row[1][0] + "Shoot", handle.m_shoot.GetType().Name);
                    Assert.Equal("FVMonsterMotherShip" + row[1], Assert.IsType<FVMotherShipSkillsControl>(handle.m_skill).m_skills[1].GetType().Name);
                    foreach (string weapon in row.Skip(2))
                    {
                        string name = "FVMonsterMotherShip" + weapon.TrimStart('*');
                        Assert.True(weapon[0] == '*' ? ship.Get<XLua.LuaTable>("shown").Get<bool>(name) : ship.Get<XLua.LuaTable>("from").Get<int>(name) > 0, row[0] + ": " + name);
                    }

                    // Lua read both sides' HP each second, easing to the second round's.
                    System.Collections.Generic.List<XLua.LuaTable> hp = ship.Get<System.Collections.Generic.List<XLua.LuaTable>>("hp");
                    Assert.Contains(hp, r => r.Get<long>("atk") > 600 && r.Get<long>("atk") < 1000);
                    Assert.Equal(600, hp[hp.Count - 1].Get<long>("atk"));
                    Assert.Equal(400, hp[hp.Count - 1].Get<long>("def"));
                }
            });
        }

        [Fact]
        public void MainShipsOfEveryTypeFireTheirShotAndCastTheirSkillsAtTheirTargetsInMapAndChapterBattles()
        {
            InStartedGame("mainships.lua", () =>
            {
                // Each id's ship carries its type's shot and skills: ids 2 to 22 the types of that
                // number, the shared skills on 11, 15 and 18, the generic missiles on 20, type 1's
                // own on 21; type 12's skills sit under the skills control, type 16 has no shot of
                // its own.
                System.Collections.Generic.Dictionary<int, string> special = new System.Collections.Generic.Dictionary<int, string>
                {
                    { 11, "FVMSShootNormalLaser FVMotherShipScylla3Skill" },
                    { 12, "FVMotherShip12Shoot FVMotherShipSkillsControl FVMotherShip12Skill FVMotherShip12Skill_2" },
                    { 15, "FVMSShootNormalLaser FVMotherShipScylla5Skill" },
                    { 16, "FVMSShootNormalLaser FVMotherShip16Skill" },
                    { 18, "FVMSShootNormalLaser FVMotherShipEmptySkill" },
                    { 20, "FVMSShootNormalMissile FVMSSkillNormalMissile" },
                    { 21, "FVMotherShip1Shoot FVMotherShip1Skill FVMotherShip1Skill_2" },
                };
                System.Collections.Generic.List<XLua.LuaTable> ships = swf2D.xLuaEnv.Global.Get<System.Collections.Generic.List<XLua.LuaTable>>("ships");
                Assert.Equal(Enumerable.Range(2, 21), ships.Select(s => s.Get<int>("id")));
                foreach (XLua.LuaTable ship in ships)
                {
                    int id = ship.Get<int>("id");
                    string own = "FVMotherShip" + id + "Shoot FVMotherShip" + id + "Skill" + (ship.Get<bool>("second") ? " FVMotherShip" + id + "Skill_2" : "");
                    foreach (string battle in new[] { "map", "chapter" })
                    {
                        XLua.LuaTable r = ship.Get<XLua.LuaTable>(battle);
                        System.Collections.Generic.List<string> classes = r.Get<System.Collections.Generic.List<string>>("classes");
                        Assert.Equal(special.ContainsKey(id) ? special[id] : own, string.Join(" ", classes));

                        // Each weapon's shots (or its burst, trail or mark) reached its target; the
                        // skills control casts through its skills, a ship without a skill casts
                        // nothing, and type 5's skill does nothing on its cast.
                        XLua.LuaTable hits = r.Get<XLua.LuaTable>("hits");
                        foreach (string weapon in classes.Except(new[] { "FVMotherShipSkillsControl", "FVMotherShipEmptySkill", "FVMotherShip5Skill" }))
                        {
                            Assert.True(hits.Get<int>(weapon) > 0, battle + " " + id + ": " + weapon);
                        }
                        // The missile salvos kicked their ships back.
                        Assert.True((id == 2 || id == 5 || id == 20) == r.Get<bool>("recoiled"), battle + " " + id + ": recoil");
                        // The kick follows its track round where the ship stood (a 0.004 shove
                        // astern), not drifting further each frame.
                        if (r.Get<bool>("recoiled"))
                        {
                            Assert.InRange(r.Get<float>("recoilDrift"), 0.001f, 0.0045f);
                        }
                        // Type 22's skill missiles showed the skill's damage (150; the beams deal 120)
                        // where they landed.
                        if (id == 22)
                        {
                            Assert.Contains("-150", r.Get<System.Collections.Generic.List<string>>("numbers"));
                        }
                        // Type 19's shot, given two groups in the map battle, reached each of them.
                        if (id == 19 && battle == "map")
                        {
                            Assert.True(r.Get<XLua.LuaTable>("shotAt").Get<int, bool>(1) && r.Get<XLua.LuaTable>("shotAt").Get<int, bool>(2), "19: both targets");
                        }
                    }

                    // Lua read the map troop's HP each second, eased from 1000 to the last round's,
                    // and was told the chapter troop's as it eased from 1000.
                    System.Collections.Generic.List<long> hp = ship.Get<XLua.LuaTable>("map").Get<System.Collections.Generic.List<long>>("hp");
                    Assert.Equal(1000, hp[0]);
                    Assert.Contains(hp, h => h > 600 && h < 1000);
                    Assert.Equal(ship.Get<bool>("second") ? 500 : 600, hp[hp.Count - 1]);
                    Assert.InRange(ship.Get<XLua.LuaTable>("chapter").Get<System.Collections.Generic.List<long>>("hp")[0], 601, 999);
                }
            });
        }

        [Fact]
        public void CityTowersOfEveryKindDefendWithTheirOwnShootersOverTheRounds()
        {
            InStartedGame("citytowers.lua", () =>
            {
                XLua.LuaTable city = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("city");
                FVMapBattleField field = city.Get<FVMapBattleField>("field");
                Island_1P island = ((ForDemoFakeHeadQuaters)field.m_myBase).island.GetComponent<Island_1P>();

                // Each foundation raised its kind's building, on its kind's attack clip, and its
                // turret carries the kind's shooter.
                System.Type[] shooters = { typeof(FVCityTowerDefendShoot1), typeof(FVCityTowerDefendShoot2), typeof(FVCityTowerDefendShoot3), typeof(FVCityTowerDefendShoot4) };
                UVAnimStruct[] attacks = { UVAnimConfig.Building_CityTowerAttackTesla, UVAnimConfig.Building_CityTowerAttackEnergy,
                    UVAnimConfig.Building_CityTowerAttackGun, UVAnimConfig.Building_CityTowerAttackCannon };
                for (int i = 0; i < 4; i++)
                {
                    Assert.Equal(attacks[i], island.foundations[i].GetComponent<CityTowerInfo>().m_towerAttack);
                    FVMotherShipHandle tower = field.DefendTroop.cityTowerDefends[i];
                    Assert.IsType(shooters[i], tower.m_shoot);
                    Assert.Same(field.DefendTroop, tower.m_troopHandle);
                }

                // Their shots flew: beams, missiles, salvoes of bullets from both barrels, shells.
                XLua.LuaTable shots = city.Get<XLua.LuaTable>("shots");
                Assert.True(shots.Get<int>("MSLaser") >= 2);
                Assert.True(shots.Get<int>("FVCityTowerDefendShoot2Missile") >= 4);
                Assert.True(shots.Get<int>("FVCityTowerBullet") >= 4);
                Assert.True(shots.Get<int>("FVCityTowerShell") >= 2);
                // The bombard fires a shell at each of its four sub-intervals, not only one per target.
                Assert.True(shots.Get<int>("FVCityTowerShell") >= 4);
                System.Collections.Generic.List<XLua.LuaTable> hp = city.Get<System.Collections.Generic.List<XLua.LuaTable>>("hp");
                Assert.Equal(400, hp[hp.Count - 1].Get<long>("def"));
            });
        }

        [Fact]
        public void EachBoatTypeFiresItsOwnShotsAtItsTargetTheBarsScaleAndTheBannerHides()
        {
            InStartedGame("boattypes.lua", () =>
            {
                XLua.LuaTable battle = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("battle");
                FVMapBattleField field = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(9);
                FVTroopGroupHandle attacker = field.AttackTroopList[101];
                FVShipGroupDisplay destroyers = attacker.GetShipGroupByPos(0).m_display;
                FVShipGroupDisplay octopus = field.DefendTroop.GetShipGroupByPos(2).m_display;

                // Each type's ships carry its shooter; its shots landed where it aimed (the other
                // side's group as it stood when the round was read).
                FVNormalShipShootBase[] shooters =
                {
                    destroyers.m_ships[8].GetComponent<FVNormalShipHandle>().m_shoot,
                    attacker.GetShipGroupByPos(1).m_display.m_ships[8].GetComponent<FVNormalShipHandle>().m_shoot,
                    octopus.m_ships[8].GetComponent<FVNormalShipHandle>().m_shoot,
                };
                Assert.IsType<FVShootMissiles>(shooters[0]);
                Assert.IsType<FVShootTorpedos>(shooters[1]);
                Assert.IsType<FVShootOctopusBullets>(shooters[2]);
                Assert.Equal(octopus.m_centerObj.position, shooters[0].m_targetPosition);
                // The octopus's 8 boats left (2 a slot, 20 at the start) fill the last four slots.
                Assert.Equal(5, octopus.m_aliveStart);
                XLua.LuaTable landed = battle.Get<XLua.LuaTable>("landed");
                string[] shots = { "FVDestroyerMissile", "FVSubmarineTorpedo", "FVOctopusShell" };
                for (int i = 0; i < shots.Length; i++)
                {
                    System.Collections.Generic.List<Vector3> spots = landed.Get<System.Collections.Generic.List<Vector3>>(shots[i]);
                    Assert.NotEmpty(spots);
                    Assert.All(spots, p => Assert.True(GameUtils.GetVector3NoHeight(p - shooters[i].m_targetPosition).magnitude < 0.1f, shots[i] + " landed at " + p));
                }

                // The troops' bars are scaled to the camera's height; the main ship's skill banner
                // was shown and hid itself when its clip ended.
                float scale = attacker.troopInfoBar.transform.localScale.x;
                Assert.InRange(scale, 0.1f, 0.5f);
                Assert.Equal(scale * 1.5f, attacker.hpInfoAnim.transform.localScale.x, 3);
                Assert.True(battle.Get<bool>("bannerShown"));
            });
        }

        [Fact]
        public void RelicAndBossDefendersOpenFireIntoTheQuarterTheirTargetIsIn()
        {
            EngineLoop.Reset();
            GameObject point = new GameObject("Point");
            GameObject baseObj = new GameObject("Base");
            baseObj.transform.parent = point.transform;
            FVMapBattleField field = baseObj.AddComponent<FVMapBattleField>();

            // The diagonals split the sea round the point: east 0, south 1, west 2, north 3.
            Assert.Equal(0, field.GetOpenFireAreaID(2, 0));
            Assert.Equal(1, field.GetOpenFireAreaID(0, -2));
            Assert.Equal(2, field.GetOpenFireAreaID(-2, 0));
            Assert.Equal(3, field.GetOpenFireAreaID(0, 2));
            // The north-east diagonal belongs to the north quarter.
            Assert.Equal(3, field.GetOpenFireAreaID(2, 2));
            EngineLoop.Reset();
        }

        [Fact]
        public void EveryEquipmentPieceFromLuaFiresAndItsShotsReachTheirTarget()
        {
            InStartedGame("equipment.lua", () =>
            {
                // Each piece Lua named stands as a pair (left and right) on its main ship's middle
                // part, carrying the class its model is for; its shots (or the piece diving, or
                // its shield) reached the target the round gave it, as Lua watched the battles.
                System.Collections.Generic.List<XLua.LuaTable> pieces = swf2D.xLuaEnv.Global.Get<System.Collections.Generic.List<XLua.LuaTable>>("pieces");
                XLua.LuaTable tempPiece = swf2D.xLuaEnv.Global.Get<XLua.LuaTable>("chapter").Get<XLua.LuaTable>("piece");
                Assert.Equal(22, pieces.Count);
                foreach (XLua.LuaTable p in pieces.Append(tempPiece))
                {
                    string name = p.Get<int, string>(4);
                    FVMothershipWeaponBase[] pair = p.Get<FVMothershipWeaponBase[]>("weapons");
                    Assert.Equal(2, pair.Length);
                    Assert.All(pair, w => Assert.Equal("FV" + name, w.GetType().Name));
                    Assert.NotEmpty(p.Get<System.Collections.Generic.List<Vector3>>("targets"));
                    Assert.True(p.Get<bool>("hit"), name + " did not reach its target");
                }

                // The chapter ship's temporary pieces are its transformed mount's, reporting to its own mount.
                FVMotherShipHandle ship = tempPiece.Get<FVMotherShipHandle>("ms");
                Assert.Same(ship.m_weaponTemp.m_weapon, tempPiece.Get<FVMothershipWeaponBase[]>("weapons"));
                Assert.All(ship.m_weaponTemp.m_weapon, w => Assert.True(w.m_isTemp && w.m_shipWeapon == ship.m_weapon));

                // A raider's transformed piece on its front part (one place) leaves its own pair room to fire.
                FVMotherShipHandle raider = pieces[0].Get<FVMotherShipHandle>("ms");
                raider.CreatShipTempWeapon(new MainShipEquData(tempPiece.Get<int, int>(1), tempPiece.Get<int, int>(2), 1, tempPiece.Get<int, int>(3)));
                Assert.Single(raider.m_weaponTemp.m_weapon);
                raider.m_weapon.StartAttack();
            });
        }
    }
}
