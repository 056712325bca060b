// Stand-in for Unity's Application: the data folders (settable, under the current directory by default) and run state.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string s_DataPath;
        private static string s_StreamingAssetsPath;
        private static string s_PersistentDataPath;

        public static string dataPath
        {
            get { return s_DataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets"); }
            set { s_DataPath = value; }
        }

        public static string streamingAssetsPath
        {
            get { return s_StreamingAssetsPath ?? dataPath + "/StreamingAssets"; }
            set { s_StreamingAssetsPath = value; }
        }

        public static string persistentDataPath
        {
            get { return s_PersistentDataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData"); }
            set { s_PersistentDataPath = value; }
        }

        public static bool isPlaying
        {
            // Fixed true here; Unity's is false in edit mode.
            get { return true; }
        }

        public static bool isLoadingLevel
        {
            // Fixed false here; Unity's is true while a level loads.
            get { return false; }
        }
    }
}
