// What the home city's send-troop formation and shipyard prefabs carry (the project ships no art),
// as the host registers them with the engine stand-in's PrefabContents, and the send-troop clips the
// world map scene's SeaMapConfig holds.
using UnityEngine;

namespace Example
{
    public static class SendTroopPrefabs
    {
        // The ship types of SA_Asset (main ids 4001..4004), one formation and one shipyard matrix each.
        public static readonly int[] k_shipMains = { 4001, 4002, 4003, 4004 };

        // Slots of one formation: a 3 x 3 block, 0.4 apart.
        public const int k_formationSlots = 9;
        public const float k_slotSpace = 0.4f;

        // Clip lengths of the formation's animations (seconds); each ends with OnAnimEnd(name).
        public const float k_fallLength = 0.5f;
        public const float k_shakeLength = 0.3f;

        public static void Register()
        {
            PrefabContents.Register("SendTroopShowStage", root => root.AddComponent<SendTroopShowStage>());
            PrefabContents.Register("SendTroopPoint", FillSendTroopPoint);
            foreach (int main in k_shipMains)
            {
                PrefabContents.Register("ShipGroup" + main, FillFormation);
            }
            foreach (UVAnimBoatType type in new[] { UVAnimBoatType.gunboat, UVAnimBoatType.submarine, UVAnimBoatType.destroyer, UVAnimBoatType.aircraft })
            {
                for (int tier = 1; tier <= 5; tier++)
                {
                    PrefabContents.Register("spine_" + type + "T" + tier, root => FillBoat(root, type));
                }
            }
            PrefabContents.Register("ship_fall", FillWave);
            PrefabContents.Register(k_marchMainShip, FillMarchMainShip);
            PrefabContents.Register("ShipyardPoint", FillShipyardPoint);
            for (int i = 0; i < k_shipMains.Length; i++)
            {
                UVAnimBoatType type = k_yardBoatTypes[i];
                PrefabContents.Register("Shipyard" + k_shipMains[i], root => FillYardGroup(root, type, k_yardGroupShips));
                PrefabContents.Register("ShipyardMove" + k_shipMains[i], root => FillYardGroup(root, type, 1));
            }
            PrefabContents.Register("BusinessShip", FillMerchant);
            PrefabContents.Register("MerchantBoard", FillMerchant);
        }

        // The main ship as it sails on the map (the name Lua gives for a main ship's march model).
        public const string k_marchMainShip = "MarchMainShip_1";

        static void FillMarchMainShip(GameObject root)
        {
            root.AddComponent<PoolObject>();
            GameObject hull = PrefabContents.AddChild(root, "Hull");
            hull.AddComponent<MeshFilter>();
            hull.AddComponent<MeshRenderer>();
            root.AddComponent<LodMainShip>();
        }

        // The boat type of each shipyard group prefab (Shipyard4001 .. 4004), as UVAnimConfig names them.
        static readonly UVAnimBoatType[] k_yardBoatTypes = { UVAnimBoatType.destroyer, UVAnimBoatType.submarine, UVAnimBoatType.gunboat, UVAnimBoatType.aircraft };

        // Boats of one standing group in a shipyard matrix; groups of a matrix, 1.2 apart.
        public const int k_yardGroupShips = 5;
        public const int k_yardGroups = 3;

        // The city's shipyard: per ship type a launch point and a standing matrix of groups, each
        // group reached by a path of two waypoints; the merchant ship's and board's places.
        static void FillShipyardPoint(GameObject root)
        {
            ShipyardControl yard = root.AddComponent<ShipyardControl>();
            yard.soldierRoot = PrefabContents.AddChild(root, "Soldiers").transform;
            yard.bigObject = PrefabContents.AddChild(root, "Big");
            yard.speed = 4f;
            yard.delayTime = 1f;
            yard.startPoint = new Transform[k_shipMains.Length];
            yard.matrixTroop = new ShipyardMatrix[k_shipMains.Length];
            for (int i = 0; i < k_shipMains.Length; i++)
            {
                yard.startPoint[i] = PrefabContents.AddChild(yard.soldierRoot.gameObject, "Start_" + k_shipMains[i]).transform;
                yard.startPoint[i].localPosition = new Vector3(i * 2f, 0, -2f);
                GameObject matrix = PrefabContents.AddChild(yard.soldierRoot.gameObject, k_shipMains[i].ToString());
                matrix.transform.localPosition = new Vector3(i * 2f, 0, 2f);
                for (int g = 0; g < k_yardGroups; g++)
                {
                    GameObject point = PrefabContents.AddChild(matrix, "Group" + g);
                    point.transform.localPosition = new Vector3(0, 0, g * 1.2f);
                    // Out of the launch point, then in line with the group.
                    point.AddComponent<PathPoint>().points = new Vector3[] { new Vector3(0, 0, -3.5f - g * 1.2f), new Vector3(0.5f, 0, -1f) };
                }
                yard.matrixTroop[i] = matrix.AddComponent<ShipyardMatrix>();
            }
            yard.merchantShipPoint = PrefabContents.AddChild(root, "MerchantShip").transform;
            yard.merchantShipLeavePoint = PrefabContents.AddChild(root, "MerchantShipLeave").transform;
            yard.merchantBoardPoint = PrefabContents.AddChild(root, "MerchantBoard").transform;
        }

        // A group of boats of one type (shipyard matrix group, the group a new ship sails in, an elite
        // boss's fleet): its slots in a row, one scale band for every zoom, its boats shown in slot order.
        internal static void FillYardGroup(GameObject root, UVAnimBoatType type, int ships)
        {
            ShipGroupZoom group = root.AddComponent<ShipGroupZoom>();
            group.m_boatType = type;
            group.m_shipLocalPos = new Vector3[ships];
            group.m_shipPos = new Transform[ships];
            group.m_deadSeqIndex = new int[ships];
            for (int i = 0; i < ships; i++)
            {
                group.m_shipLocalPos[i] = new Vector3((i - (ships - 1) / 2f) * 0.3f, 0, 0);
                group.m_shipPos[i] = PrefabContents.AddChild(root, "Pos" + i).transform;
                group.m_shipPos[i].localPosition = group.m_shipLocalPos[i];
                group.m_deadSeqIndex[i] = i;
            }
            group.m_lodList = new int[] { 1000, 0 };
            int[] all = new int[ships];
            for (int i = 0; i < ships; i++)
            {
                all[i] = i;
            }
            group.m_scaleControl = new System.Collections.Generic.List<ShipGroupControl> { new ShipGroupControl { smallScale = 1f, bigScale = 1f, displayIndexs = all } };
        }

        /// <summary>
        /// The clips SendTroopAnimation plays (SeaMapConfig.m_sendTroopAnims): each calls OnAnimEnd with its
        /// name when it ends, as the clips' animation events do.
        /// </summary>
        public static AnimationClip[] SendTroopClips()
        {
            string[] names = { "Fall", "Fall2", "Shake", "ShipyardFall", "ShipyardShow" };
            float[] lengths = { k_fallLength, k_fallLength, k_shakeLength, k_fallLength, k_fallLength };
            AnimationClip[] clips = new AnimationClip[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                clips[i] = new AnimationClip { name = names[i], length = lengths[i], wrapMode = WrapMode.Once };
                clips[i].AddEvent(new UnityEngine.AnimationEvent { time = lengths[i], functionName = "OnAnimEnd", stringParameter = names[i] });
            }
            return clips;
        }

        // The city's send-troop point: one formation root per ship type, where the groups fly in
        // from, the two flagship mounts with their light columns.
        static void FillSendTroopPoint(GameObject root)
        {
            SendTroopControl control = root.AddComponent<SendTroopControl>();
            control.soldierRoot = PrefabContents.AddChild(root, "Soldiers").transform;
            control.startPoint = new Transform[k_shipMains.Length];
            for (int i = 0; i < k_shipMains.Length; i++)
            {
                GameObject groupRoot = PrefabContents.AddChild(control.soldierRoot.gameObject, k_shipMains[i].ToString());
                groupRoot.transform.localPosition = new Vector3(i * 1.5f, 0, 0);
                control.startPoint[i] = PrefabContents.AddChild(root, "Start_" + k_shipMains[i]).transform;
                control.startPoint[i].localPosition = new Vector3(i * 1.5f, 0, -3f);
            }
            control.mainShipRoot = PrefabContents.AddChild(root, "MainShips").transform;
            control.MainShipPos = new GameObject[2];
            control.LightAddObjs = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                control.MainShipPos[i] = PrefabContents.AddChild(control.mainShipRoot.gameObject, "MainShipPos" + i);
                control.MainShipPos[i].transform.localPosition = new Vector3(i * 2f - 1f, 0, 2f);
                control.MainShipPos[i].AddComponent<SendMainShip>();
                control.LightAddObjs[i] = PrefabContents.AddChild(control.MainShipPos[i], "LightColumn");
                control.LightAddObjs[i].AddComponent<ParticleSystem>();
            }
        }

        // One ship type's formation: its slots in a 3 x 3 block.
        static void FillFormation(GameObject root)
        {
            SendTroopGroup group = root.AddComponent<SendTroopGroup>();
            group.m_soldierScale = Vector3.one;
            group.m_slot = new Transform[k_formationSlots];
            for (int i = 0; i < k_formationSlots; i++)
            {
                group.m_slot[i] = PrefabContents.AddChild(root, "Slot" + i).transform;
                group.m_slot[i].localPosition = new Vector3((i % 3) * k_slotSpace, 0, (i / 3) * k_slotSpace);
            }
        }

        // A pooled sprite boat (the tiers the fleet battle does not give): its sheet turning
        // with the boat (8 facing materials, the frame animation), its mover, and what the
        // formation and the shipyard play on it.
        static void FillBoat(GameObject root, UVAnimBoatType type)
        {
            root.AddComponent<PoolObject>();
            GameObject boat = PrefabContents.AddChild(root, "Model");
            GameObject sheet = PrefabContents.AddChild(boat, "UV");
            sheet.AddComponent<MeshFilter>();
            sheet.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = root.name + "_0" };
            MapBattleBoatUVAnim uvAnim = sheet.AddComponent<MapBattleBoatUVAnim>();
            uvAnim.m_boatType = type;
            P_MapMonsterChangeMat mat = root.AddComponent<P_MapMonsterChangeMat>();
            mat.p_Obj = sheet;
            mat.m_Boat = boat;
            mat.m_anim = uvAnim;
            mat.m_changeMaterial = new Material[8];
            for (int i = 0; i < mat.m_changeMaterial.Length; i++)
            {
                mat.m_changeMaterial[i] = new Material((Shader)null) { name = root.name + "_" + i };
            }
            root.AddComponent<UVMoveComponent>();
            AddFormationParts(root, sheet, uvAnim);
        }

        /// <summary>
        /// What a sprite boat carries for the home city's formation and shipyard: its spine
        /// animation data, and its send-troop animation with the ship and wake meshes.
        /// </summary>
        public static void AddFormationParts(GameObject root, GameObject sheet, MapBattleBoatUVAnim uvAnim)
        {
            AddSpine(root, sheet, uvAnim);
            GameObject wave = PrefabContents.AddChild(root, "Wave");
            wave.AddComponent<MeshFilter>();
            wave.AddComponent<MeshRenderer>();
            SendTroopAnimation anim = root.AddComponent<SendTroopAnimation>();
            anim.ship = sheet;
            anim.wave = wave;
        }

        /// <summary>
        /// A sprite boat's spine animation data: one skeleton data per facing and action block,
        /// which the frame animation plays by name.
        /// </summary>
        public static void AddSpine(GameObject root, GameObject sheet, MapBattleBoatUVAnim uvAnim)
        {
            SkeletonAnimation skeleton = sheet.AddComponent<SkeletonAnimation>();
            SkeletonDataControl spine = sheet.AddComponent<SkeletonDataControl>();
            spine.m_animationControl = skeleton;
            spine.m_anim = new SkeletonDataAsset[UVAnimConfig.SKAnimDataCount * 3];
            for (int i = 0; i < spine.m_anim.Length; i++)
            {
                spine.m_anim[i] = ScriptableObject.CreateInstance<SkeletonDataAsset>();
                spine.m_anim[i].name = root.name + "_SkeletonData" + i;
                spine.m_anim[i].skeletonJSON = new TextAsset();
            }
            skeleton.skeletonDataAsset = spine.m_anim[0];
            uvAnim.m_spineAnimControl = spine;
        }

        // The shipyard's merchant ship and its notice board: a map point (NPCPoint) with its mesh, each with a collider.
        static void FillMerchant(GameObject root)
        {
            GameObject mesh = PrefabContents.AddChild(root, "Mesh");
            mesh.AddComponent<MeshFilter>();
            mesh.AddComponent<MeshRenderer>();
            mesh.AddComponent<BoxCollider>();
            root.AddComponent<BoxCollider>();
            root.AddComponent<NPCPoint>().mesh = mesh;
        }

        // The splash a boat makes when it drops into the formation.
        static void FillWave(GameObject root)
        {
            root.AddComponent<ParticleSystem>();
            PrefabContents.AddChild(root, "Splash").AddComponent<ParticleSystem>();
        }
    }
}
