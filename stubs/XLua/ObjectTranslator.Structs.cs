// The push/update pairs that XLua generates for value types and that src's ObjectTranslator pieces
// register but do not hold for Unity's types: the vectors, colour and quaternion go by value as packed struct
// userdata (like Ray, Bounds and Ray2D in src).
using System;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class ObjectTranslator
    {
        // Also registered by ObjectTranslator.TypeRegistrations.cs's initer; done here too so the vectors go by value
        // whether or not that generated file is in the build.
        void RegisterUnityStructs()
        {
            AddCustomPushAndUpdate(typeof(UnityEngine.Vector2), (L, o) => PushUnityEngineVector2(L, (UnityEngine.Vector2)o), (L, i, o) => UpdateUnityEngineVector2(L, i, (UnityEngine.Vector2)o));
            AddCustomPushAndUpdate(typeof(UnityEngine.Vector3), (L, o) => PushUnityEngineVector3(L, (UnityEngine.Vector3)o), (L, i, o) => UpdateUnityEngineVector3(L, i, (UnityEngine.Vector3)o));
            AddCustomPushAndUpdate(typeof(UnityEngine.Vector4), (L, o) => PushUnityEngineVector4(L, (UnityEngine.Vector4)o), (L, i, o) => UpdateUnityEngineVector4(L, i, (UnityEngine.Vector4)o));
            AddCustomPushAndUpdate(typeof(UnityEngine.Color), (L, o) => PushUnityEngineColor(L, (UnityEngine.Color)o), (L, i, o) => UpdateUnityEngineColor(L, i, (UnityEngine.Color)o));
            AddCustomPushAndUpdate(typeof(UnityEngine.Quaternion), (L, o) => PushUnityEngineQuaternion(L, (UnityEngine.Quaternion)o), (L, i, o) => UpdateQuaternion(L, i, (UnityEngine.Quaternion)o));
        }

        // UpdateUnityEngineQuaternion is in src's ObjectTranslator.cs; the same, for when it is not built.
        void UpdateQuaternion(IntPtr L, int index, UnityEngine.Quaternion val)
        {
            // The result of CopyByValue.Pack is not checked here or in any push or update below,
            // so a failed pack goes unnoticed; XLua's generated pushers and updaters throw a "pack
            // fail" exception when Pack returns false.
            CopyByValue.Pack(StructBuffer(L, index, UnityEngineQuaternion_TypeID, typeof(UnityEngine.Quaternion)), 0, val);
        }

        IntPtr PushStruct(IntPtr L, ref int typeIdField, Type type, uint size)
        {
            if (typeIdField == -1)
            {
                typeIdField = GetTypeId(L, type);
            }
            return LuaAPI.xlua_pushstruct(L, size, typeIdField);
        }

        IntPtr StructBuffer(IntPtr L, int index, int typeId, Type type)
        {
            if (LuaAPI.lua_type(L, index) != LuaTypes.LUA_TUSERDATA)
            {
                throw new Exception("try to update a data with lua type:" + LuaAPI.lua_type(L, index));
            }
            if (LuaAPI.xlua_gettypeid(L, index) != typeId)
            {
                throw new Exception("invalid userdata for " + type);
            }
            return LuaAPI.lua_touserdata(L, index);
        }

        public void PushUnityEngineVector2(IntPtr L, UnityEngine.Vector2 val)
        {
            CopyByValue.Pack(PushStruct(L, ref UnityEngineVector2_TypeID, typeof(UnityEngine.Vector2), 8), 0, val);
        }

        public void UpdateUnityEngineVector2(IntPtr L, int index, UnityEngine.Vector2 val)
        {
            CopyByValue.Pack(StructBuffer(L, index, UnityEngineVector2_TypeID, typeof(UnityEngine.Vector2)), 0, val);
        }

        public void PushUnityEngineVector3(IntPtr L, UnityEngine.Vector3 val)
        {
            CopyByValue.Pack(PushStruct(L, ref UnityEngineVector3_TypeID, typeof(UnityEngine.Vector3), 12), 0, val);
        }

        public void UpdateUnityEngineVector3(IntPtr L, int index, UnityEngine.Vector3 val)
        {
            CopyByValue.Pack(StructBuffer(L, index, UnityEngineVector3_TypeID, typeof(UnityEngine.Vector3)), 0, val);
        }

        public void PushUnityEngineVector4(IntPtr L, UnityEngine.Vector4 val)
        {
            CopyByValue.Pack(PushStruct(L, ref UnityEngineVector4_TypeID, typeof(UnityEngine.Vector4), 16), 0, val);
        }

        public void UpdateUnityEngineVector4(IntPtr L, int index, UnityEngine.Vector4 val)
        {
            CopyByValue.Pack(StructBuffer(L, index, UnityEngineVector4_TypeID, typeof(UnityEngine.Vector4)), 0, val);
        }

        public void PushUnityEngineColor(IntPtr L, UnityEngine.Color val)
        {
            CopyByValue.Pack(PushStruct(L, ref UnityEngineColor_TypeID, typeof(UnityEngine.Color), 16), 0, val);
        }

        public void UpdateUnityEngineColor(IntPtr L, int index, UnityEngine.Color val)
        {
            CopyByValue.Pack(StructBuffer(L, index, UnityEngineColor_TypeID, typeof(UnityEngine.Color)), 0, val);
        }

        public void PushUnityEngineQuaternion(IntPtr L, UnityEngine.Quaternion val)
        {
            CopyByValue.Pack(PushStruct(L, ref UnityEngineQuaternion_TypeID, typeof(UnityEngine.Quaternion), 16), 0, val);
        }
    }
}
