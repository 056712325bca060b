// Stand-in for Unity's LayerMask: a 32-bit layer mask, and the layer name table.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's builtin layers, then the project's own user layers (its TagManager settings are not in
        // the repository: these are the names the code asks for, numbered in the user range from 8).
        static readonly string[] s_LayerNames = BuildTable();

        static string[] BuildTable()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            string[] user =
            {
                "BigObject", "CityBigObject", "NPCObject", "MiniMap", "MiniMapIcon", "MapAndMiniMap", "RealMiniMap",
                "TroopLine", "SendTroop", "SkillBoat", "HeroStage", "PetShowStage", "PRODUCEDEPTH", "Distort",
                "ReflectInWater", "RefractInWater", "Cloud"
            };
            for (int i = 0; i < user.Length; i++)
            {
                // Seventeen names fill layers 8 to 24. A user layer named only in the project's
                // layer settings is unknown here, so NameToLayer gives -1 for it where Unity would
                // give its number.
                names[8 + i] = user[i];
            }
            return names;
        }

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask result;
            result.m_Mask = intVal;
            return result;
        }

        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= 32)
            {
                return string.Empty;
            }
            return s_LayerNames[layer] ?? string.Empty;
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            for (int i = 0; i < 32; i++)
            {
                if (s_LayerNames[i] == layerName)
                {
                    return i;
                }
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
