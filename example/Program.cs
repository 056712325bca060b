// The host's part: what Unity's first scene and player loop would do.
using System;
using System.IO;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        // Frames the start may take to preload everything (30 frames a second).
        public const int k_maxStartFrames = 3000;

        // Frames run after the Lua file (3 s at 30 frames a second).
        public const int k_afterScriptFrames = 90;

        public static int Main(string[] args)
        {
            string root = FindRepoRoot();
            SetPaths(root);

            BuildScene();
            bool done = RunUntil(() => Loading.isLoadingDataDone, k_maxStartFrames);
            if (!done)
            {
                Console.WriteLine("example: the start did not finish loading within " + k_maxStartFrames + " frames");
                Stop();
                return 1;
            }

            // The world map scene's ocean follows the camera from here on; its settings (SeaMapConfig, the minimap's
            // colours) and its area/tower minimap are there for the minimap.
            MiniMapPrefabs.BuildOcean();
            MiniMapPrefabs.BuildMapSettings();
            MiniMapPrefabs.BuildMiniMap();
            // The scene's new parts wake and start.
            EngineLoop.Step();

            // After the start, the given Lua file runs as the game's Lua side, in the game's LuaEnv.
            int rc = 0;
            if (args.Length > 0)
            {
                rc = LuaRunner.RunLua(swf2D.xLuaEnv, args[0]);
                // What the script started (bundle loads, moves, battles) runs on for a few seconds.
                EngineLoop.Run(k_afterScriptFrames);
            }

            Stop();
            return rc;
        }

        /// <summary>
        /// The folder holding data/ and example/, found upwards from the program's folder (the
        /// program runs from example/bin/... or from the tests' bin folder).
        /// </summary>
        public static string FindRepoRoot()
        {
            string dir = AppContext.BaseDirectory;
            while (dir != null)
            {
                if (Directory.Exists(Path.Combine(dir, "data", "StreamingAssets")) && Directory.Exists(Path.Combine(dir, "example")))
                {
                    return dir;
                }
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return Directory.GetCurrentDirectory();
        }

        /// <summary>
        /// The engine's folders point at the repository's data; the game's Lua side (main.lua) is
        /// found in example/.
        /// </summary>
        public static void SetPaths(string root)
        {
            Application.dataPath = Path.Combine(root, "data");
            Application.streamingAssetsPath = Path.Combine(root, "data", "StreamingAssets");
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "GameDoc");
            string exampleDir = Path.Combine(root, "example");
            if (!swf2D.luaSearchPaths.Contains(exampleDir))
            {
                swf2D.luaSearchPaths.Add(exampleDir);
            }
        }

        /// <summary>
        /// The first scene: the start object (swf2D), the shared helpers, the bundle loader and
        /// the main camera, in the order Unity would wake them.
        /// </summary>
        public static void BuildScene()
        {
            CityPrefabs.Register();
            ChapterPrefabs.Register();
            MiniMapPrefabs.Register();
            BattlePrefabs.Register();
            EquipmentPrefabs.Register();
            OverlayPrefabs.Register();
            PurposePrefabs.Register();
            CityStatePrefabs.Register();
            PointPrefabs.Register();
            WorldPointPrefabs.Register();
            GameObject start = new GameObject("swf2D");
            start.AddComponent<swf2D>();

            GameObject utils = new GameObject("GameUtils");
            utils.AddComponent<GameUtils>();

            GameObject sound = new GameObject("SoundNTF");
            sound.AddComponent<SoundNTF>();

            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<MainCameraController>();
            // The cloud layer's camera follows the main one (the map's entry switches it on).
            camera.AddComponent<CameraCloud>();
            // The sea's depth and colour masks; its pre-cull pass lets the dark sea count what the camera sees of it.
            camera.AddComponent<BGFXSea>();

            GameObject loader = new GameObject("BundleLoader");
            loader.AddComponent<BundleLoaderComponent>();
        }

        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done())
                {
                    return true;
                }
                EngineLoop.Step();
            }
            return done();
        }

        /// <summary>
        /// Unloads the scene the way the game restarts, so the next run starts afresh.
        /// </summary>
        public static void Stop()
        {
            BundleManager.Instance.RestartGame();
            EngineLoop.Step();
            EngineLoop.Reset();
        }
    }
}
