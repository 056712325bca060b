// What the older map battle's prefabs carry (BattleObjCreatorMap with its ShipGroupZoom fleets):
// the point, its slot layout, the gunboat fleets and their sprite boats (eight facings each), the
// flagship, the halos and the player plates. Pooled ones are blank files in data/Resources; the
// fleets, the flagship and the halos sit in the WorldMapBattle_Boat bundle.
using System.Reflection;
using UnityEngine;

namespace Example
{
    public static class FleetPrefabs
    {
        // The sprite boats the fleets and the flagship's escorts are made of (tier 1), in boat type order.
        static readonly string[] k_boats = { "spine_destroyerT1", "spine_submarineT1", "spine_gunboatT1", "spine_aircraftT1" };

        public static void Register()
        {
            PrefabContents.Register("AllianceBossFleet", BattlePrefabs.FillAllianceBossPoint<BattleObjCreatorMap>);
            PrefabContents.Register("AllianceBossTutorial", FillTutorialPoint);
            PrefabContents.Register("Base_Position_New", FillLayout);
            PrefabContents.Register("ShipGroupGunboat", FillFleet);
            for (int i = 0; i < k_boats.Length; i++)
            {
                UVAnimBoatType type = (UVAnimBoatType)i;
                PrefabContents.Register(k_boats[i], root => FillBoat(root, type));
            }
            PrefabContents.Register("shell", FillShell);
            PrefabContents.Register("BattleBoatPrimary", FillPrimary);
            PrefabContents.Register("GroupHaloAtk", FillHalo);
            PrefabContents.Register("GroupHaloDef", FillHalo);
            PrefabContents.Register("BattlePlayerInfoTemplate", FillPlateTemplate);
            PrefabContents.Register("BattlePlayerInfo", FillPlate);
        }

        static GameObject Child(GameObject parent, string name, Vector3 localPos)
        {
            GameObject child = PrefabContents.AddChild(parent, name);
            child.transform.localPosition = localPos;
            return child;
        }

        static GameObject Art(GameObject parent, string name)
        {
            GameObject art = Child(parent, name, Vector3.zero);
            art.AddComponent<MeshFilter>().sharedMesh = new Mesh();
            art.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent")) { name = name };
            return art;
        }

        // Where a halo or a player plate follows its fleet or flagship.
        static Transform Anchor<T>(GameObject root, string name) where T : Component
        {
            GameObject anchor = Child(root, name, Vector3.zero);
            anchor.AddComponent<T>();
            return anchor.transform;
        }

        // A serialized private field, as the prefab file would fill it.
        static void Serialized(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>
        /// The tutorial battle's point: its battle field, and beside it on "Base" the older
        /// creator, which hands the server's rounds on to the tutorial battle.
        /// </summary>
        static void FillTutorialPoint(GameObject root)
        {
            BattlePrefabs.FillAllianceBossPoint<FVMapBattleField>(root);
            root.transform.FindChild("Base").gameObject.AddComponent<BattleObjCreatorMap>();
        }

        /// <summary>
        /// Five slots a side: attackers south of the point facing north, defenders north facing
        /// south; each side's reinforcements come in from 3 units further out.
        /// </summary>
        static void FillLayout(GameObject root)
        {
            BasePointPostion layout = root.AddComponent<BasePointPostion>();
            Vector3[] atk = new Vector3[5];
            Vector3[] def = new Vector3[5];
            for (int i = 0; i < 5; i++)
            {
                atk[i] = new Vector3((i - 2) * 0.6f, 0, -1.5f);
                def[i] = new Vector3((i - 2) * 0.6f, 0, 1.5f);
            }
            Serialized(layout, "AttackPos", atk);
            Serialized(layout, "DefendPos", def);
            Serialized(layout, "AttackPosRotion", Quaternion.identity);
            Serialized(layout, "DefendPosRotion", Quaternion.Euler(0, 180, 0));
            Serialized(layout, "atkPosReinforce", new Vector3(3f, 0, -4.5f));
            Serialized(layout, "defPosReinforce", new Vector3(-3f, 0, 4.5f));
            layout.atkTrans = Child(root, "AtkTrans", Vector3.zero).transform;
            layout.defTrans = Child(root, "DefTrans", Vector3.zero).transform;
        }

        /// <summary>
        /// A fleet of up to nine gunboats in a 3x3 block, its centre (halo anchor) and plate
        /// anchor, one LOD band showing all nine, and its HP.
        /// </summary>
        static void FillFleet(GameObject root)
        {
            ShipGroupZoom fleet = root.AddComponent<ShipGroupZoom>();
            fleet.m_boatType = UVAnimBoatType.gunboat;
            fleet.m_shipLocalPos = new Vector3[9];
            fleet.m_shipPos = new Transform[9];
            fleet.m_deadSeqIndex = new int[9];
            for (int i = 0; i < 9; i++)
            {
                fleet.m_shipLocalPos[i] = new Vector3((i % 3 - 1) * 0.15f, 0, (i / 3 - 1) * 0.15f);
                fleet.m_shipPos[i] = Child(root, "ShipPos" + i, fleet.m_shipLocalPos[i]).transform;
                fleet.m_deadSeqIndex[i] = i;
            }
            fleet.m_centerObj = Anchor<HaloPosUpdate>(root, "Center");
            fleet.m_playerInfoObj = Anchor<PlayerInfoUpdate>(root, "PlayerInfo");
            fleet.m_deadParticle = Resources.Load("FVShipDead") as GameObject;
            ShipGroupControl all = new ShipGroupControl();
            all.smallScale = 1f;
            all.bigScale = 1f;
            all.displayIndexs = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            fleet.m_scaleControl = new System.Collections.Generic.List<ShipGroupControl> { all };
            fleet.m_lodList = new int[] { 100000, -100000 };
            root.AddComponent<ShipGroupCombatComponent>();
        }

        /// <summary>
        /// One sprite boat: its shell launcher (on, as the prefab sets it), mover, and the facing picker with one sheet per
        /// facing (eight); the sheet's quad two levels down.
        /// </summary>
        static void FillBoat(GameObject root, UVAnimBoatType type)
        {
            root.AddComponent<PoolObject>();
            GameObject model = Child(root, "Model", Vector3.zero);
            GameObject sheet = Art(model, "UV");
            MapBattleBoatUVAnim anim = sheet.AddComponent<MapBattleBoatUVAnim>();
            anim.m_boatType = type;
            P_MapMonsterChangeMat facing = root.AddComponent<P_MapMonsterChangeMat>();
            facing.m_changeMaterial = new Material[8];
            for (int i = 0; i < 8; i++)
            {
                facing.m_changeMaterial[i] = new Material(Shader.Find("Unlit/Transparent")) { name = type + "_dir" + i };
            }
            facing.p_Obj = sheet;
            facing.m_Boat = model;
            facing.m_anim = anim;
            UVShootShells shoot = root.AddComponent<UVShootShells>();
            shoot.shootPoints = new Transform[]
            {
                Child(root, "ShootPoint1", new Vector3(-0.02f, 0.05f, 0.05f)).transform,
                Child(root, "ShootPoint2", new Vector3(0.02f, 0.05f, 0.05f)).transform,
            };
            shoot.Shootparticleprefab = Resources.Load("FVShellMuzzle") as GameObject;
            shoot.m_enable = true;
            root.AddComponent<UVMoveComponent>();
            SendTroopPrefabs.AddFormationParts(root, sheet, anim);
        }

        // The shell a boat's launcher fires on its attack frame: its quad, hit, miss and trail bursts.
        static void FillShell(GameObject root)
        {
            root.AddComponent<PoolObject>();
            Art(root, "UVShell");
            Shell shell = root.AddComponent<Shell>();
            shell.miss_p_prefab = Resources.Load("FVShellMiss") as GameObject;
            shell.hit_p_prefab = Resources.Load("FVShellHit") as GameObject;
            shell.follow_p_prefab = Resources.Load("FVShellTrail") as GameObject;
            shell.specialEffectPrefabs = new GameObject[0];
        }

        // The side's flagship: halo and plate anchors; its big ship and escorts are made by Lua's
        // first troop of the side.
        static void FillPrimary(GameObject root)
        {
            BattleCreateBoatPrimary primary = root.AddComponent<BattleCreateBoatPrimary>();
            primary.m_HaloParent = Anchor<HaloPosUpdate>(root, "Halo");
            primary.m_PlayerInfoParent = Anchor<PlayerInfoUpdate>(root, "PlayerInfo");
        }

        // A side's ring under a fleet: normal and rally rings, five rally numbers, the cast flash.
        static void FillHalo(GameObject root)
        {
            BattleHaloShowControl halo = root.AddComponent<BattleHaloShowControl>();
            halo.m_normalR = Art(root, "Normal");
            halo.m_normalR.SetActive(false);
            halo.m_rallyR = Art(root, "Rally");
            halo.m_rallyR.SetActive(false);
            halo.m_rallyNumObj = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                halo.m_rallyNumObj[i] = Child(root, "Rally" + (i + 1), Vector3.zero);
                halo.m_rallyNumObj[i].SetActive(false);
            }
            halo.m_castSkillBigPrefab = Resources.Load("FVShellMuzzle") as GameObject;
            halo.m_castSkillSmallPrefab = halo.m_castSkillBigPrefab;
        }

        static void FillPlateTemplate(GameObject root)
        {
            BattlePlayerInfoTemplate template = root.AddComponent<BattlePlayerInfoTemplate>();
            template.playerTxt = Child(root, "Name", Vector3.zero);
            template.playerTxt.AddComponent<TxtBtn>();
            template.unionIconBase = Child(root, "UnionIcon", Vector3.zero);
        }

        // A player's plate over a fleet: its HP bar (attacker and defender fills, low-HP marker).
        static void FillPlate(GameObject root)
        {
            BattlePlayerInfo plate = root.AddComponent<BattlePlayerInfo>();
            GameObject barObj = Child(root, "HPBar", Vector3.zero);
            HpBarComponent bar = barObj.AddComponent<HpBarComponent>();
            bar.m_atkHpBar = Child(barObj, "Atk", Vector3.zero);
            bar.m_defHpBar = Child(barObj, "Def", Vector3.zero);
            bar.m_lowHPBar = Child(barObj, "Low", Vector3.zero);
            plate.playerHPBar = barObj;
        }
    }
}
