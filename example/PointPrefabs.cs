// What the world map's point prefabs carry (the project ships no art), as the host registers them with the
// engine stand-in's PrefabContents: each point kind's point class with the children and fields its
// Point<Kind>.UpdatePoint and LOD code read, and the states the points show (owner flag, HP bar).
using UnityEngine;

namespace Example
{
    public static class PointPrefabs
    {
        public static void Register()
        {
            PrefabContents.Register("Res", FillRes);
            PrefabContents.Register("NPCDepotB", FillNPCDepotB);
            PrefabContents.Register("MapFlag", FillMapFlag);
            PrefabContents.Register("MapHpInfo", FillMapHpInfo);
        }

        /// <summary>
        /// A resource site: its mesh (scaled by its LOD) under the point, the base its effects hang under.
        /// </summary>
        static void FillRes(GameObject root)
        {
            ForDemoFakeResources res = root.AddComponent<ForDemoFakeResources>();
            res.mesh = OverlayPrefabs.Art(root, "Mesh");
            res.baseTrans = root.transform;
            root.AddComponent<LodRes>();
        }

        /// <summary>
        /// A large NPC depot: its model three levels below the point (the model's parent turns with the point's
        /// rotation; the model plays the depot's clips and its end hands the point back), its LOD.
        /// </summary>
        static void FillNPCDepotB(GameObject root)
        {
            NPCDepotBPoint point = root.AddComponent<NPCDepotBPoint>();
            GameObject turn = PrefabContents.AddChild(PrefabContents.AddChild(root, "Model"), "Rotate");
            point.mesh = OverlayPrefabs.Art(turn, "Mesh");
            point.mesh.AddComponent<NewNPCDepotBBase>();
            point.baseTrans = root.transform;
            root.AddComponent<LodNPCDepotBPoint>();
        }

        /// <summary>
        /// The owner flag over a point: the flag plate (its material takes the owner's texture), one texture per
        /// owner and camp, the head icons, the garrison icon and the resource icons.
        /// </summary>
        static void FillMapFlag(GameObject root)
        {
            MapFlag flag = root.AddComponent<MapFlag>();
            flag.m_base = OverlayPrefabs.Art(root, "Base");
            flag.m_base.GetComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "MapFlag" };
            flag.m_base.AddComponent<CameraFacingBillboard>();
            flag.myFlag = FlagTexture("MapFlagMine");
            flag.friendFlag = FlagTexture("MapFlagFriend");
            flag.enemyFlag = FlagTexture("MapFlagEnemy");
            flag.blueFlag = FlagTexture("MapFlagBlue");
            flag.redFlag = FlagTexture("MapFlagRed");
            flag.allHeadIcon = new GameObject[10];
            for (int i = 0; i < flag.allHeadIcon.Length; i++)
            {
                flag.allHeadIcon[i] = OverlayPrefabs.Art(flag.m_base, "Head" + (i + 1));
            }
            flag.customPlayerIcon = flag.allHeadIcon[9];
            flag.garrisonIcon = OverlayPrefabs.Art(flag.m_base, "Garrison");
            flag.garrisonIcon.GetComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "MapGarrison" };
            flag.resourceParent = PrefabContents.AddChild(root, "Resource");
            flag.threeResourceIcon = new GameObject[3];
            for (int i = 0; i < flag.threeResourceIcon.Length; i++)
            {
                flag.threeResourceIcon[i] = OverlayPrefabs.Art(flag.resourceParent, "Resource" + (i + 1));
            }
        }

        /// <summary>
        /// The HP bar over a point: the bar (attacker and defender fills, low-HP marker) and the name text with its
        /// background.
        /// </summary>
        static void FillMapHpInfo(GameObject root)
        {
            MapHpInfo info = root.AddComponent<MapHpInfo>();
            GameObject barObj = PrefabContents.AddChild(root, "HPBar");
            HpBarComponent bar = barObj.AddComponent<HpBarComponent>();
            bar.m_atkHpBar = OverlayPrefabs.Art(barObj, "Atk");
            bar.m_defHpBar = OverlayPrefabs.Art(barObj, "Def");
            bar.m_lowHPBar = OverlayPrefabs.Art(barObj, "Low");
            info.HPBar = barObj.transform;
            info.nameBg = PrefabContents.AddChild(root, "NameBg").transform;
            info.playerTxt = PrefabContents.AddChild(root, "Txt");
            info.playerTxt.AddComponent<TextMesh>();
            info.playerTxt.AddComponent<MeshRenderer>();
            info.playerTxt.AddComponent<TxtBtn>().m_txt = info.playerTxt;
            info.Txt = info.playerTxt.transform;
        }

        static Texture2D FlagTexture(string name)
        {
            return new Texture2D(4, 4) { name = name };
        }
    }
}
