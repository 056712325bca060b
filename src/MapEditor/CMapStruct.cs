/*
 * Serializable records of the points an island slot or a tower uses, and the bit layout of a
 * packed island flags word.
 */
using System;

using System.Xml.Serialization;
using UnityEngine;

namespace MapEditor
{
    [Serializable]
    public class SlotAtt
    {
        public IslandSlotType type;
        public IslandSlotDir dir;
        public int level;
        public int subType;
        public IslandPortType portType;

        public Vector3 marchPoint0;
        public Vector3 marchPoint;
        public Vector3 showPoint;
        public Vector3 portPoint;       // 副本 星球 玩法
        public Vector3 petPoint;        // 副本 宠物
        public Vector3 flagPoint;
    }

    [Serializable]
    public class TowerAtt
    {
        // 只有 进攻点和行军点，用来与港口点区分
        public IslandSlotDir dir;
        public Vector3 marchPoint0;
        public Vector3 marchPoint;
        public Vector3 showPoint;

    }

    [Serializable]
    public class TowerSlot
    {
        public Vector3 pos;
    }

    public class IsLandFlags
    {
        /// <summary>
        /// Packed layout: island in bits 16 to 31, area type in 10 to 15, slot type in 4 to 9,
        /// physics type in 0 to 1. Island 3, area 2, slot 5 and physics 1 pack to 196608 + 2048 +
        /// 80 + 1 = 198737, and each field reads back as (word &gt;&gt; shift) &amp; mask.
        /// </summary>
        public const int k_islandShift = 16;
        public const int k_areaTypeShift = 10;
        public const int k_slotTypeShift = 4;
        public const int k_physicsShift = 0;

        public const int k_islandMask = 0xFFFF;
        public const int k_areaTypeMask = 0x3F;
        public const int k_slotTypeMask = 0x3F;
        public const int k_physicsTypeMask = 0x3;

        /// <summary>
        /// 0xFFFF shifted left by 16 sets the sign bit, so this constant is negative (-65536).
        /// </summary>
        public const int k_islandMaskShifted = k_islandMask << k_islandShift;
        public const int k_areaTypeMaskShifted = k_areaTypeMask << k_areaTypeShift;
        public const int k_slotTypeMaskShifted = k_slotTypeMask << k_slotTypeShift;
        public const int k_physicsTypeMaskShifted = k_physicsTypeMask << k_physicsShift;
    }
}
