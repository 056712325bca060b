/*
 * String keys that template attributes are matched against by typeName (Prefab is the one
 * ObjectManager reads to pick a prefab), and island layer indices, where k_layerCount is one past
 * the last index.
 */
namespace MapEditor
{
    public class TemplateKeyWord
    {
        //group
        public static string k_prefab = "Prefab";
        public static string k_background = "Background";
        public static string k_rect = "Rect";
        public static string k_rect45 = "Rect45";
        public static string k_originPointRect = "OriginPointRect";
        public static string k_originPointRect45 = "OriginPointRect45";
        public static string k_tileRect45 = "TileRect45";
    }

    public class IslandLayerType
    {
        public const int k_layerMesh = 0;
        public const int k_layerPhy = 1;
        public const int k_layerWater = 2;
        public const int k_layerCount = 3;
    }
}
