// What the world map's event, boss and NPC point prefabs carry (the project ships no art), as the host registers
// them with the engine stand-in's PrefabContents: each point's class with its mesh and the children and fields
// its point helper and LOD read.
using UnityEngine;

namespace Example
{
    public static class WorldPointPrefabs
    {
        public static void Register()
        {
            PrefabContents.Register("NPC", root => Point<NPCPoint, LodNPCPoint>(root));
            PrefabContents.Register("TreasureMap", FillTreasureMap);
            PrefabContents.Register("GveBoss", root => Point<GveBossPoint, LodGveBossPoint>(root));
            PrefabContents.Register("IslandRes", root => OverlayPrefabs.Art(root, "Mesh"));
            PrefabContents.Register("PetTrade", FillPetTrade);
            PrefabContents.Register("Swirl", FillSwirl);
            PrefabContents.Register("SwirlMonster", FillSwirlMonster);
            PrefabContents.Register("Unknow", FillUnknow);
            PrefabContents.Register("PumpkinMonster", FillPumpkinMonster);
        }

        /// <summary>
        /// A point of class P with its LOD L and its mesh (the node the model hangs under).
        /// </summary>
        static P Point<P, L>(GameObject root) where P : ForDemoFakeBase where L : LodControlBase
        {
            P point = root.AddComponent<P>();
            point.mesh = PrefabContents.AddChild(root, "Mesh");
            root.AddComponent<L>();
            return point;
        }

        /// <summary>
        /// A treasure map's dig site: its reward shows from the mesh when the point goes.
        /// </summary>
        static void FillTreasureMap(GameObject root)
        {
            TreasurePoint point = Point<TreasurePoint, LodNPCPoint>(root);
            point.mesh.AddComponent<MapGetReward>();
            OverlayPrefabs.Art(point.mesh, "Box");
        }

        /// <summary>
        /// The pet trader's building: its name text and alliance emblem, each turned to the camera.
        /// </summary>
        static void FillPetTrade(GameObject root)
        {
            ForDemoFakePetTrade point = Point<ForDemoFakePetTrade, LodPetTrade>(root);
            OverlayPrefabs.Art(point.mesh, "Building");
            point.txt = PrefabContents.AddChild(root, "Txt");
            point.txt.AddComponent<TextMesh>();
            point.txtFace = point.txt.AddComponent<CameraFacingBillboard>();
            point.icon = MiniMapPrefabs.Emblem(root);
            point.iconFace = point.icon.gameObject.AddComponent<CameraFacingBillboard>();
        }

        /// <summary>
        /// A swirl: its two kinds (the mesh's first and second child), each a particle system. The minimap's swirl
        /// icon spawns it too and shows its kinds through its SwirlControl.
        /// </summary>
        static void FillSwirl(GameObject root)
        {
            SwirlPoint point = Point<SwirlPoint, LodSwirlPoint>(root);
            SwirlControl control = root.AddComponent<SwirlControl>();
            control.m_ObjSwirl1 = PrefabContents.AddChild(point.mesh, "Swirl1");
            control.m_ObjSwirl1.AddComponent<ParticleSystem>();
            control.m_ObjSwirl2 = PrefabContents.AddChild(point.mesh, "Swirl2");
            control.m_ObjSwirl2.AddComponent<ParticleSystem>();
        }

        /// <summary>
        /// A swirl monster: its model (the mesh's first child) with its idle clips.
        /// </summary>
        static void FillSwirlMonster(GameObject root)
        {
            SwirlMonsterPoint point = Point<SwirlMonsterPoint, LodSwirlMonsterPoint>(root);
            GameObject model = OverlayPrefabs.Art(point.mesh, "Model");
            Clips(model.AddComponent<Animation>(), "idle1", "idle2");
        }

        /// <summary>
        /// An unknown area: its footprints of size 1, 3 and 5 (the mesh's children in that order).
        /// </summary>
        static void FillUnknow(GameObject root)
        {
            UnknowPoint point = Point<UnknowPoint, LodUnknowPoint>(root);
            foreach (string size in new[] { "Size1", "Size3", "Size5" })
            {
                OverlayPrefabs.Art(point.mesh, size);
            }
        }

        /// <summary>
        /// The pumpkin monster: its model with the idle and attack clips it plays while a battle is on.
        /// </summary>
        static void FillPumpkinMonster(GameObject root)
        {
            PumpkinMonsterPoint point = Point<PumpkinMonsterPoint, LodPumpkinMonster>(root);
            point.txt = PrefabContents.AddChild(root, "Txt");
            PumpkinMonster monster = point.mesh.AddComponent<PumpkinMonster>();
            GameObject model = OverlayPrefabs.Art(point.mesh, "Model");
            monster.m_anims = model.AddComponent<Animation>();
            Clips(monster.m_anims, "idle", "attach");
        }

        // Looping clips of 1 s, under their names.
        static void Clips(Animation animation, params string[] names)
        {
            foreach (string name in names)
            {
                animation.AddClip(new AnimationClip { name = name, length = 1f, wrapMode = WrapMode.Loop }, name);
            }
        }
    }
}
