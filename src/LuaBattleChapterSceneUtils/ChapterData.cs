/*
 * Field-only structs that xLua passes between Lua and C# to describe chapter maps: a chapter's
 * ship model, its items and its placed environment objects, plus a scroll of chapter items. Each
 * namespace has its own ChapterItemData with different fields, so code that imports both must
 * qualify the name.
 */
namespace LuaBattleChapterSceneUtils
{
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.GCOptimize]
    public struct ChapterSceneData
    {
        private int[] pos;
        private int[] pointType;
    }
}

namespace LuaBattleChapterUtils
{
    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct ChapterData
    {
        public int mainShipModel;
        public int current;
        public string shipPrefix;
        public ChapterItemData[] items;
        public ChapterEnvData[] reefs;
        public ChapterEnvData[] clouds;
        public ChapterEnvData[] env;
        public ChapterEnvData[] dots;
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.GCOptimize]
    public struct ChapterEnvData
    {
        public string name;
        /// <summary>
        /// Position, rotation and scale are bare float arrays, and nothing here fixes their length.
        /// </summary>
        public float[] position;
        public float[] rotation;
        public float[] scale;
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct ChapterItemData
    {
        public int index;
        public int id;
        public int starCnt;
        public int state;
        public int level;
        public string color;
        public string colorShadow;
        /// <summary>
        /// env is a struct, so assigning an item copies its environment data, but the arrays inside
        /// it stay shared.
        /// </summary>
        public ChapterEnvData env;
    }
}

namespace LuaMSChapterUtils
{
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.GCOptimize]
    public struct ChapterItemData
    {
        public int index;
        public int id;
        public string txt;
        public int type;
        public int state;
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct ChapterScrollData
    {
        public int id;
        public int unlock;
        public ChapterItemData[] items;
    }
}
