/*
 * A value type that carries one pet's movement tuning (turning speeds, speed bounds,
 * acceleration), its collision radius and its name. It is tagged with XLua attributes so Lua code
 * can reach it. The constructor copies each argument into the field of the same name and does
 * nothing else.
 */
using UnityEngine;

namespace LuaPetUtils
{
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.GCOptimize]
    public struct PetCommon
    {
        public float rotateAngleSpeed;
        public float rotateMoveSpeed;
        public float moveSpeedMax;
        public float moveSpeedMin;
        public float moveAcc;
        public float collideRadius;
        public string name;

        public PetCommon(float rotateAngleSpeed, float rotateMoveSpeed, float moveSpeedMax, float moveSpeedMin,
            float moveAcc, float collideRadius, string name)
        {
            this.rotateAngleSpeed = rotateAngleSpeed;
            this.rotateMoveSpeed = rotateMoveSpeed;
            this.moveSpeedMax = moveSpeedMax;
            this.moveSpeedMin = moveSpeedMin;
            this.moveAcc = moveAcc;
            this.collideRadius = collideRadius;
            this.name = name;
        }
    } 
}
