// What the chapter part's prefabs carry (the project ships no art): the MS chapter area and its
// scrolls, as the host registers them with the engine stand-in's PrefabContents.
using UnityEngine;

namespace Example
{
    public static class ChapterPrefabs
    {
        // Islands on the area, items on a scroll, scrolls Lua may load.
        public const int k_areaCount = 3;
        public const int k_scrollItemCount = 3;
        public const int k_scrollCount = 3;

        public static void Register()
        {
            PrefabContents.Register("MSChapterArea", FillArea);
            for (int i = 1; i <= k_scrollCount; i++)
            {
                PrefabContents.Register("MSChapterScroll_" + i, FillScroll);
            }
            PrefabContents.Register("BattleChapterShips", FillChapterShips);
            PrefabContents.Register("ChapterIsland", FillChapterPoint);
            PrefabContents.Register("ChapterSaleShip", FillChapterPoint);
            PrefabContents.Register("OctBattleScene", FillOctBattleScene);
            PrefabContents.Register("OctCannon_1", FillOctCannon);
            PrefabContents.Register("OctShell", FillOctShell);
        }

        // The chapter's fleet: two ship mounts, moved apart when two main ships sail.
        static void FillChapterShips(GameObject root)
        {
            BattleChapterShips ships = root.AddComponent<BattleChapterShips>();
            ships.shipPos1 = PrefabContents.AddChild(root, "ShipPos1").transform;
            ships.shipPos2 = PrefabContents.AddChild(root, "ShipPos2").transform;
            ships.deltaPos = new Vector3(0.8f, 0, 0);
            ships.speed = 2f;
        }

        // A chapter point (island, merchant ship): its model and its pool hook.
        static void FillChapterPoint(GameObject root)
        {
            ChapterPointBase point = root.AddComponent<ChapterPointBase>();
            point.m_pool = root.AddComponent<PoolObject>();
            GameObject mesh = PrefabContents.AddChild(root, "Mesh");
            point.m_mesh = mesh.transform;
            point.m_meshRender = mesh.AddComponent<MeshRenderer>();
            mesh.AddComponent<BoxCollider>();
        }

        // The octopus battle: the weapon stand, the octopus (its animator and the point its
        // shells aim at), the skybox it shows.
        static void FillOctBattleScene(GameObject root)
        {
            OctBattleScene scene = root.AddComponent<OctBattleScene>();
            scene.skybox = new Material((Shader)null) { name = "OctSkybox" };
            scene.weaponRoot = PrefabContents.AddChild(root, "WeaponRoot").transform;
            GameObject octopus = PrefabContents.AddChild(root, "Octopus");
            octopus.transform.localPosition = new Vector3(0, 0, 40f);
            octopus.AddComponent<Animator>();
            OctMonster monster = octopus.AddComponent<OctMonster>();
            GameObject hitPoint = PrefabContents.AddChild(octopus, "HitPoint");
            hitPoint.transform.localPosition = new Vector3(0, 3f, 0);
            monster.hitPoints = new GameObject[] { hitPoint };
            scene.monster = monster;
        }

        // A cannon with two muzzles firing "OctShell".
        static void FillOctCannon(GameObject root)
        {
            OctCannon cannon = root.AddComponent<OctCannon>();
            cannon.randomOffset = 0.5f;
            cannon.muzzles = new OctMuzzle[2];
            for (int i = 0; i < cannon.muzzles.Length; i++)
            {
                GameObject barrel = PrefabContents.AddChild(root, "Muzzle_" + i);
                barrel.transform.localPosition = new Vector3(i * 2f - 1f, 1f, 0);
                OctMuzzle muzzle = barrel.AddComponent<OctMuzzle>();
                muzzle.bulletName = "OctShell";
                cannon.muzzles[i] = muzzle;
            }
        }

        // A shell flying its effect "OctShellFly" (blank art) to the target.
        static void FillOctShell(GameObject root)
        {
            OctHitShell shell = root.AddComponent<OctHitShell>();
            shell.flyEffect = new AssetRef { assetPath = "Assets/BundleRes/WorldMap/OctBattle/OctShellFly.prefab" };
        }

        static void FillArea(GameObject root)
        {
            MSChapterArea area = root.AddComponent<MSChapterArea>();
            area.areas = new MSChapterItem[k_areaCount];
            for (int i = 0; i < k_areaCount; i++)
            {
                GameObject island = PrefabContents.AddChild(root, "Area_" + (i + 1));
                island.transform.localPosition = new Vector3(i * 6f, 0, 0);
                island.AddComponent<BoxCollider>();
                MSChapterItem item = island.AddComponent<MSChapterItem>();
                item.type = "Area";
                item.id = i + 1;
                area.areas[i] = item;
            }
            area.selectEFX = PrefabContents.AddChild(root, "selectEFX");
            area.tempLeftEFX = PrefabContents.AddChild(root, "tempLeftEFX");
        }

        // A scroll: its items (a name, one flag per item type with locked/can-unlock/other
        // materials), the locks over the closed columns and the fog cover.
        static void FillScroll(GameObject root)
        {
            MSChapterScroll scroll = root.AddComponent<MSChapterScroll>();
            scroll.w = 2f;
            scroll.h = 2f;
            scroll.itemRoot = PrefabContents.AddChild(root, "Items").transform;
            for (int i = 0; i < k_scrollItemCount; i++)
            {
                GameObject obj = PrefabContents.AddChild(scroll.itemRoot.gameObject, "Item_" + (i + 1));
                obj.transform.localPosition = new Vector3((i - 1) * scroll.w, 0, 0);
                obj.AddComponent<BoxCollider>();
                MSChapterItemScroll item = obj.AddComponent<MSChapterItemScroll>();
                item.type = "Scroll";
                item.txt = PrefabContents.AddChild(obj, "Name").AddComponent<TextMesh>();
                item.flags = new Transform[3];
                item.flagMats = new Material[item.flags.Length * 3];
                for (int f = 0; f < item.flags.Length; f++)
                {
                    GameObject flag = PrefabContents.AddChild(obj, "Flag_" + f);
                    flag.AddComponent<MeshRenderer>();
                    item.flags[f] = flag.transform;
                    item.flagMats[f * 3] = new Material((Shader)null) { name = "flag" + f + "_locked" };
                    item.flagMats[f * 3 + 1] = new Material((Shader)null) { name = "flag" + f + "_canUnlock" };
                    item.flagMats[f * 3 + 2] = new Material((Shader)null) { name = "flag" + f + "_open" };
                }
            }
            scroll.locks = new GameObject[k_scrollItemCount];
            for (int i = 0; i < scroll.locks.Length; i++)
            {
                scroll.locks[i] = PrefabContents.AddChild(root, "Lock_" + (i + 1));
            }
            GameObject cover = PrefabContents.AddChild(root, "Cover");
            MapCover mapCover = cover.AddComponent<MapCover>();
            mapCover.raduis = 32;
            mapCover.render = cover.AddComponent<MeshRenderer>();
            mapCover.render.sharedMaterial = new Material((Shader)null) { name = "ChapterCover" };
            scroll.m_layerCover = mapCover;
        }
    }
}
