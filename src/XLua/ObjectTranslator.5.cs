using System;

namespace XLua
{
    /// <summary>
    /// What ObjectTranslator.4.cs's initer calls: the register methods, and the push/update pairs
    /// of the game's records (a boxed copy per push, so Lua holds a value; Update replaces it).
    /// </summary>
    public partial class ObjectTranslator
    {
        // A typed Get of src becomes the reader GetObject uses for T; the generic Get<T> of the
        // stand-in is the general conversion already, so it is not registered.
        public void RegisterCaster<T>(GetFunc<T> caster)
        {
            if (caster.Method.IsGenericMethod)
            {
                return;
            }
            AddCustomCaster(typeof(T), (L, idx, target) =>
            {
                T val;
                caster(L, idx, out val);
                return val;
            });
        }

        public void RegisterPushAndGetAndUpdate<T>(Action<IntPtr, T> push, GetFunc<T> get, Action<IntPtr, int, T> update)
        {
            AddCustomPushAndUpdate(typeof(T), (L, o) => push(L, (T)o), (L, idx, o) => update(L, idx, (T)o));
            RegisterCaster(get);
        }

        public void PushLuaBattleDispatcherUtilsLuaTroopRemoveData(IntPtr L, LuaBattleDispatcherUtils.LuaTroopRemoveData val)
        {
            PushObject(L, val, typeof(LuaBattleDispatcherUtils.LuaTroopRemoveData));
        }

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
