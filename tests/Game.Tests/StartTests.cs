using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start (swf2D through the preload queue), the bundle catalogue, the Lua bridge and the
    /// pools, run through the example's scene and the real Lua state.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// Builds the example's scene on the given data folder and runs frames until loading is
        /// done or the frame budget ends; returns what was written to stdout and stderr.
        /// </summary>
        static bool RunStart(string root, out string stdout, out string stderr)
        {
            // Console is process-wide, so both writers are saved here and put back in the finally
            // even when a frame throws; otherwise later tests would write into a discarded
            // StringWriter.
            TextWriter oldOut = Console.Out;
            TextWriter oldErr = Console.Error;
            StringWriter o = new StringWriter();
            StringWriter e = new StringWriter();
            Console.SetOut(o);
            Console.SetError(e);
            bool done;
            try
            {
                Example.Program.SetPaths(root);
                Example.Program.BuildScene();
                // Runs at most 600 frames; false means the budget ran out before
                // Loading.isLoadingDataDone became true.
                done = Example.Program.RunUntil(() => Loading.isLoadingDataDone, 600);
            }
            finally
            {
                Console.SetOut(oldOut);
                Console.SetError(oldErr);
            }
            // Read only after the real writers are back, so nothing the restore does ends up in
            // the captured text.
            stdout = o.ToString();
            stderr = e.ToString();
            return done;
        }

        /// <summary>
        /// Starts from the repository data, fails with stderr as the message if loading never
        /// finishes, and always stops the game after the check so the next test builds its own
        /// scene.
        /// </summary>
        static void WithStartedGame(Action check)
        {
            string stdout, stderr;
            Assert.True(RunStart(Example.Program.FindRepoRoot(), out stdout, out stderr), stderr);
            try
            {
                check();
            }
            finally
            {
                Example.Program.Stop();
            }
        }

        [Fact]
        public void StartRunsThroughTheQueueToDataLoadingDone()
        {
            string stdout, stderr;
            bool done = RunStart(Example.Program.FindRepoRoot(), out stdout, out stderr);
            try
            {
                Assert.True(done, stderr);
                Assert.True(swf2D.xLuaEnv.Global.Get<bool>("dataLoadingDone"));
                Assert.Equal("1000003", swf2D.xLuaEnv.Global.GetInPath<string>("received.OnPetLoadEnd"));
                Assert.StartsWith("MapData\u0001", swf2D.xLuaEnv.Global.GetInPath<string>("received.LoadBundle_MapData"));
                Assert.Equal(BundleManager.k_StateDoEnd, BundleManager.Instance.GetBundleState(BundleManager.k_MapData));
                Assert.NotNull(TerrainManager.getInstance().sData.flags);
                Assert.Equal("SoundMain2", SoundManager.getInstance().m_soundInfo["sfx_map_teleport"]);
                Assert.Equal("Pet_1000002", SoundManager.getInstance().m_soundInfo["sfx_pet_1000002_idle"]);
            }
            finally
            {
                Example.Program.Stop();
            }
        }

        [Fact]
        public void MissingMapDataBundleIsReported()
        {
            // A fresh folder per run, so repeated or parallel runs never copy into one another's
            // files and CopyDir never meets a file that already exists.
            string root = Path.Combine(Path.GetTempPath(), "start-missing-" + Guid.NewGuid().ToString("N"));
            string repo = Example.Program.FindRepoRoot();
            CopyDir(Path.Combine(repo, "data"), Path.Combine(root, "data"));
            Directory.CreateDirectory(Path.Combine(root, "example"));
            File.Copy(Path.Combine(repo, "example", "main.lua"), Path.Combine(root, "example", "main.lua"));
            // The bundle is a folder, so it is removed recursively; the rest of the data stays
            // intact.
            Directory.Delete(Path.Combine(root, "data", "StreamingAssets", "AssetsBundle", "WorldMapData.tfb"), true);
            try
            {
                string stdout, stderr;
                // The result is ignored because loading is expected to fail; only the reported
                // error matters.
                RunStart(root, out stdout, out stderr);
                Example.Program.Stop();
                // The map data group loads its objects, so the missing bundle shows there.
                Assert.Contains("FXXX LoadObjectFromBundle:WorldMapData asset:Terrain_1", stderr);
            }
            finally
            {
                // SetPaths is global, so the repository paths are put back before the copy is
                // deleted, or later tests would load from a missing folder.
                Example.Program.SetPaths(repo);
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void StandalonePlayerStartLoadsTheMapData()
        {
            Example.Program.SetPaths(Example.Program.FindRepoRoot());
            Example.Program.BuildScene();
            // A fresh game process, and the login answer gives map type 0 (standalone).
            RoleMgr.CurrentRole = new RoleMgr();
            // Cleared so the start asks for the role again and reads the loginRole set just below
            // instead of a role already taken.
            BundleConfigManager.Instance.isRoleDone = false;
            swf2D.xLuaEnv.DoString("loginRole = table.concat({ '1001', 'Captain', '100030', '1', '0', '0', '30001', '0', '1' }, '\\1')", "test", null);
            try
            {
                Assert.True(Example.Program.RunUntil(() => Loading.isLoadingDataDone, 600));
                Assert.Equal(0, RoleMgr.CurrentRole.mapType);
                Assert.Equal(BundleManager.k_StateDoEnd, BundleManager.Instance.GetBundleState(BundleManager.k_MapData));
            }
            finally
            {
                // loginRole lives in the shared swf2D.xLuaEnv, so it is cleared here so it does
                // not reach later tests.
                swf2D.xLuaEnv.DoString("loginRole = nil", "test", null);
                Example.Program.Stop();
            }
        }

        /// <summary>
        /// Recursive copy; File.Copy does not overwrite, so the target must be empty.
        /// </summary>
        static void CopyDir(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                CopyDir(dir, Path.Combine(to, Path.GetFileName(dir)));
            }
        }

        [Fact]
        public void CatalogueFindsAssetsThroughTheirGroup()
        {
            WithStartedGame(() =>
            {
                BundleConfigManager bcm = BundleConfigManager.Instance;
                Assert.Equal("WorldMapMotherShip", bcm.GetPrefabGroupName("TroopLine"));
                Assert.Equal("Assets/BundleRes/WorldMap/SoundMain/bgm_map.ogg", bcm.GetPrefabPath("SoundMain", "bgm_map"));
                // Only prefabs, materials and fonts are found by name alone.
                Assert.False(bcm.IsPrefabInBundle("bgm_map"));

                GameObject troopLine = BundleManager.Instance.GetObject("TroopLine") as GameObject;
                Assert.NotNull(troopLine);
                Assert.Equal("TroopLine", troopLine.name);
                // The world map keeps the very object the catalogue hands out, not a copy.
                Assert.Same(troopLine, WorldMapMgr.getInstance().troopLinePrefab);

                // Groups loaded on demand: the clone-officer stage, and the debug panel when Lua's
                // debug config asks for it.
                swf2D.xLuaEnv.DoString(@"
                    function LuaOnCustomBundleLoadEnd(name, arg) stageLoaded = name end
                    function LuaGetDebugConfig(name) return name == 'isDebugUI' end
                    CS.BundleManager.Instance:LoadCloneOfficerStage()
                    CS.BundleManager.Instance:LoadDebug()", "test", null);
                // Gives the on-demand loads up to 30 frames; a timeout is caught by the asserts
                // that follow.
                Example.Program.RunUntil(() => DebugUI.Instance != null, 30);
                Assert.NotNull(DebugUI.Instance);
                Assert.Equal("CloneOfficerStage", swf2D.xLuaEnv.Global.Get<string>("stageLoaded"));
                Assert.NotNull(BundleManager.Instance.GetObject("CloneOfficerStage", "CloneOfficerStage"));
            });
        }

        [Fact]
        public void LuaConstantsTextsAndMessagesCrossBothWays()
        {
            WithStartedGame(() =>
            {
                // Read from Lua rather than written out, so the test follows any change to the Lua
                // constant table.
                int bTower = swf2D.xLuaEnv.Global.GetInPath<int>("SA_PosType.bTower");
                Assert.Equal(bTower, InvokeLua.Instance.GetLuaConst("SA_PosType.bTower"));
                Assert.NotEqual(InvokeLua.Instance.GetLuaConst("SA_PosType.mTower"), InvokeLua.Instance.GetLuaConst("SA_PosType.bTower"));
                Assert.Equal("No alliance", InvokeLua.Instance.GetGameText("LC_MAP_Tower_No_Ally_Name"));
                // An unknown text key comes back unchanged.
                Assert.Equal("LC_NOT_THERE", InvokeLua.Instance.GetGameText("LC_NOT_THERE"));

                swf2D.xLuaEnv.DoString("function LuaOnMapPointAddOK(pos) lastAddedPos = pos end", "test", null);
                LuaOnMapPointAddOK addOK = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnMapPointAddOK>(LuaMessageID.OnMapPointAddOK);
                addOK(1200060);
                Assert.Equal(1200060, swf2D.xLuaEnv.Global.Get<int>("lastAddedPos"));
                // Lua defines no handler for this message, so no delegate is made.
                Assert.Null(LuaMessageWrapper.Instance.GetLuaFunction<LuaGachaAniEnd>(LuaMessageID.GachaAniEnd));

                LuaMessageMgr.SendMessage("SelectCity", "1\u00012");
                Assert.Equal("1\u00012", swf2D.xLuaEnv.Global.GetInPath<string>("received.SelectCity"));
            });
        }

        [Fact]
        public void PoolSpawnsDespawnsAndSpawnsAgainFromThePool()
        {
            WithStartedGame(() =>
            {
                // The handlers are attached after the first spawn, so the counters see only the
                // despawn and the reuse.
                GameObject first = PoolManager.Spawn("TroopLine");
                PoolObject po = first.GetComponent<PoolObject>();
                int spawned = 0, despawned = 0;
                po.Spawned += (s, e) => spawned++;
                po.Despawned += (s, e) => despawned++;

                PoolManager.Despawn(first);
                Assert.False(first.activeSelf);
                Assert.Equal(1, despawned);

                GameObject again = PoolManager.Spawn("TroopLine");
                // A despawned object is reused instead of a new one being made.
                Assert.Same(first, again);
                Assert.True(again.activeSelf);
                Assert.Equal(1, spawned);
                Assert.Contains(again, PoolManager.GetObjects());

                // With the pooled object already out, the pool has to make a second instance.
                GameObject second = PoolManager.Spawn("TroopLine");
                Assert.NotSame(first, second);

                PoolManager.ReleasePoolObject("TroopLine");
                Assert.False(PoolManager.PoolExists("TroopLine"));
            });
        }
    }
}
