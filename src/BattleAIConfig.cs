/*
 * Integer constants for AI behaviour states and animation states. Both sets use -1 for no state
 * and count up from 0, so the same number means different things in each set.
 */
using UnityEngine;

public static class BattleAIConfig
{
    //状态配置
    public class AIState
    {
        public const int None = -1;
        //刚出生
        public const int WaitAndSelect = 0;
        //慢速接近敌人
        public const int SlowMove = 1;
        //快速接近敌人
        public const int FastMove = 2;
        //旋转移动接近敌人
        public const int RotateMove = 3;
        //开火攻击
        public const int Fire = 4;
        //死亡
        public const int Dead = 5;
    }

    //动画状态配置
    public class AnimState
    {
        public const int None = -1;
        //移动动画
        public const int Move = 0;
        //攻击动画
        public const int Attack = 1;
        //死亡
        public const int Dead = 2;
    }
}
