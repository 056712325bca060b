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
