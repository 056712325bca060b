// Stand-in for XLua's CopyByValue: packs the Unity value types into (and out of) the bytes of a
// struct userdata as consecutive floats, and reads them from Lua tables ({x=..,y=..}).
using System;
using UnityEngine;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public static unsafe class CopyByValue
    {
        // ---- floats ----
        static void Put(IntPtr buff, int offset, float v)
        {
            *(float*)((byte*)buff + offset) = v;
        }

        /// <summary>
        /// Reads with no size check, and every Pack and UnPack here returns true. In XLua, buff
        /// points at the struct userdata itself, and the pack and unpack helpers return false when
        /// the fields at offset do not fit in its stored length.
        /// </summary>
        static float Take(IntPtr buff, int offset)
        {
            return *(float*)((byte*)buff + offset);
        }

        // ---- Vector2 / Vector3 / Vector4 / Color / Quaternion ----
        public static bool Pack(IntPtr buff, int offset, Vector2 field)
        {
            Put(buff, offset, field.x);
            Put(buff, offset + 4, field.y);
            // Always true in this stub, even if the buffer is too short for the floats written.
            // XLua returns false when the struct userdata is too small or is not a packed struct.
            return true;
        }

        public static bool UnPack(IntPtr buff, int offset, out Vector2 field)
        {
            field = new Vector2(Take(buff, offset), Take(buff, offset + 4));
            return true;
        }

        public static bool Pack(IntPtr buff, int offset, Vector3 field)
        {
            Put(buff, offset, field.x);
            Put(buff, offset + 4, field.y);
            Put(buff, offset + 8, field.z);
            return true;
        }

        public static bool UnPack(IntPtr buff, int offset, out Vector3 field)
        {
            field = new Vector3(Take(buff, offset), Take(buff, offset + 4), Take(buff, offset + 8));
            return true;
        }

        public static bool Pack(IntPtr buff, int offset, Vector4 field)
        {
            Put(buff, offset, field.x);
            Put(buff, offset + 4, field.y);
            Put(buff, offset + 8, field.z);
            Put(buff, offset + 12, field.w);
            return true;
        }

        public static bool UnPack(IntPtr buff, int offset, out Vector4 field)
        {
            field = new Vector4(Take(buff, offset), Take(buff, offset + 4), Take(buff, offset + 8), Take(buff, offset + 12));
            return true;
        }

        public static bool Pack(IntPtr buff, int offset, Color field)
        {
            Put(buff, offset, field.r);
            Put(buff, offset + 4, field.g);
            Put(buff, offset + 8, field.b);
            Put(buff, offset + 12, field.a);
            return true;
        }

        public static bool UnPack(IntPtr buff, int offset, out Color field)
        {
            field = new Color(Take(buff, offset), Take(buff, offset + 4), Take(buff, offset + 8), Take(buff, offset + 12));
            return true;
        }

        public static bool Pack(IntPtr buff, int offset, Quaternion field)
        {
            Put(buff, offset, field.x);
            Put(buff, offset + 4, field.y);
            Put(buff, offset + 8, field.z);
            Put(buff, offset + 12, field.w);
            return true;
        }

        public static bool UnPack(IntPtr buff, int offset, out Quaternion field)
        {
            field = new Quaternion(Take(buff, offset), Take(buff, offset + 4), Take(buff, offset + 8), Take(buff, offset + 12));
            return true;
        }

        // ---- Ray (origin, direction), Bounds (center, extents), Ray2D (origin, direction) ----
        public static bool Pack(IntPtr buff, int offset, Ray field)
        {
            return Pack(buff, offset, field.origin) && Pack(buff, offset + 12, field.direction);
        }

        public static bool UnPack(IntPtr buff, int offset, out Ray field)
        {
            Vector3 origin, direction;
            UnPack(buff, offset, out origin);
            UnPack(buff, offset + 12, out direction);
            field = new Ray(origin, direction);
            return true;
        }

        public static bool Pack(IntPtr buff, int offset, Bounds field)
        {
            return Pack(buff, offset, field.center) && Pack(buff, offset + 12, field.extents);
        }

        public static bool UnPack(IntPtr buff, int offset, out Bounds field)
        {
            Vector3 center, extents;
            UnPack(buff, offset, out center);
            UnPack(buff, offset + 12, out extents);
            field = new Bounds(center, extents * 2f);
            return true;
        }

        public static bool Pack(IntPtr buff, int offset, Ray2D field)
        {
            return Pack(buff, offset, field.origin) && Pack(buff, offset + 8, field.direction);
        }

        public static bool UnPack(IntPtr buff, int offset, out Ray2D field)
        {
            Vector2 origin, direction;
            UnPack(buff, offset, out origin);
            UnPack(buff, offset + 8, out direction);
            field = new Ray2D(origin, direction);
            return true;
        }

        // A boxed copy of the struct packed in a userdata of that type.
        internal static object UnPackBoxed(Type type, IntPtr buff)
        {
            if (type == typeof(Vector3)) { Vector3 v; UnPack(buff, 0, out v); return v; }
            if (type == typeof(Vector2)) { Vector2 v; UnPack(buff, 0, out v); return v; }
            if (type == typeof(Vector4)) { Vector4 v; UnPack(buff, 0, out v); return v; }
            if (type == typeof(Color)) { Color v; UnPack(buff, 0, out v); return v; }
            if (type == typeof(Quaternion)) { Quaternion v; UnPack(buff, 0, out v); return v; }
            if (type == typeof(Ray)) { Ray v; UnPack(buff, 0, out v); return v; }
            if (type == typeof(Bounds)) { Bounds v; UnPack(buff, 0, out v); return v; }
            if (type == typeof(Ray2D)) { Ray2D v; UnPack(buff, 0, out v); return v; }
            return null;
        }

        // ---- from Lua tables ----
        public static void UnPack(ObjectTranslator translator, IntPtr L, int idx, out Ray val)
        {
            idx = LuaAPI.lua_absindex(L, idx);
            Vector3 origin = Field<Vector3>(translator, L, idx, "origin");
            Vector3 direction = Field<Vector3>(translator, L, idx, "direction");
            val = new Ray(origin, direction);
        }

        public static void UnPack(ObjectTranslator translator, IntPtr L, int idx, out Bounds val)
        {
            idx = LuaAPI.lua_absindex(L, idx);
            Vector3 center = Field<Vector3>(translator, L, idx, "center");
            Vector3 extents = Field<Vector3>(translator, L, idx, "extents");
            val = new Bounds(center, extents * 2f);
        }

        public static void UnPack(ObjectTranslator translator, IntPtr L, int idx, out Ray2D val)
        {
            idx = LuaAPI.lua_absindex(L, idx);
            Vector2 origin = Field<Vector2>(translator, L, idx, "origin");
            Vector2 direction = Field<Vector2>(translator, L, idx, "direction");
            val = new Ray2D(origin, direction);
        }

        static T Field<T>(ObjectTranslator translator, IntPtr L, int idx, string name)
        {
            T val = default(T);
            if (Utils.LoadField(L, idx, name))
            {
                translator.Get(L, -1, out val);
            }
            LuaAPI.lua_pop(L, 1);
            return val;
        }
    }
}
