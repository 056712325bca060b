/*
 * Gives five record types a typed push and update entry point for xLua. Push passes the value,
 * together with its declared type, to PushObject. Update passes a Lua stack index and the new
 * value to UpdateBoxed. The pairs keep no state of their own and do not call each other, so one
 * pair can be added or removed on its own.
 */
using System;

namespace XLua
{
    /// <summary>
    /// The push/update pairs of the game's records that ObjectTranslator.TypeRegistrations.cs registers and the
    /// wraps call: a boxed copy per push, so Lua holds a value, and Update replaces that copy.
    /// </summary>
    public partial class ObjectTranslator
    {
        /// <summary>
        /// L is the Lua state pointer and is passed through unchanged. The same Push/Update shape
        /// repeats below for each type, and only the type named differs.
        /// </summary>
        public void PushLuaBattleDispatcherUtilsLuaTroopRemoveData(IntPtr L, LuaBattleDispatcherUtils.LuaTroopRemoveData val)
        {
            PushObject(L, val, typeof(LuaBattleDispatcherUtils.LuaTroopRemoveData));
        }

        /// <summary>
        /// index is the stack position of the object to update. It reaches UpdateBoxed unchanged,
        /// together with the new value.
        /// </summary>
        public void UpdateLuaBattleDispatcherUtilsLuaTroopRemoveData(IntPtr L, int index, LuaBattleDispatcherUtils.LuaTroopRemoveData val)
        {
            UpdateBoxed(L, index, val);
        }

        public void PushXLuaStructCoverData(IntPtr L, XLuaStruct.CoverData val)
        {
            PushObject(L, val, typeof(XLuaStruct.CoverData));
        }

        public void UpdateXLuaStructCoverData(IntPtr L, int index, XLuaStruct.CoverData val)
        {
            UpdateBoxed(L, index, val);
        }

        public void PushXLuaStructMapCloudGrid(IntPtr L, XLuaStruct.MapCloudGrid val)
        {
            PushObject(L, val, typeof(XLuaStruct.MapCloudGrid));
        }

        public void UpdateXLuaStructMapCloudGrid(IntPtr L, int index, XLuaStruct.MapCloudGrid val)
        {
            UpdateBoxed(L, index, val);
        }

        public void PushLuaBattleChapterSceneUtilsChapterSceneData(IntPtr L, LuaBattleChapterSceneUtils.ChapterSceneData val)
        {
            PushObject(L, val, typeof(LuaBattleChapterSceneUtils.ChapterSceneData));
        }

        public void UpdateLuaBattleChapterSceneUtilsChapterSceneData(IntPtr L, int index, LuaBattleChapterSceneUtils.ChapterSceneData val)
        {
            UpdateBoxed(L, index, val);
        }

        public void PushXLuaStructMiniMapIcon(IntPtr L, XLuaStruct.MiniMapIcon val)
        {
            PushObject(L, val, typeof(XLuaStruct.MiniMapIcon));
        }

        public void UpdateXLuaStructMiniMapIcon(IntPtr L, int index, XLuaStruct.MiniMapIcon val)
        {
            UpdateBoxed(L, index, val);
        }
    }
}
