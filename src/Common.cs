using UnityEngine;

/// <summary>
/// Small helpers shared by the scene code: visibility and layers over a hierarchy, asset-ID parts
/// and the 3D touch switch.
/// </summary>
public static class Common
{
    //是否使用3D场景的触摸（否则由2D界面处理触摸）
    public static bool g_b3DTouch = true;

    /// <summary>
    /// Shows or hides an object by its renderers, the object and its children alike; the objects
    /// stay active, so their scripts keep running.
    /// </summary>
    public static void SetObjectVisible(Transform trans, bool visible)
    {
        if (trans == null)
        {
            return;
        }

        Renderer[] renderers = trans.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = visible;
        }
    }

    public static void SetObjectLayer(GameObject obj, string layerName)
    {
        TraverseSetLayer(obj, LayerMask.NameToLayer(layerName));
    }

    public static void TraverseSetLayer(this GameObject obj, int layer)
    {
        if (obj == null)
        {
            return;
        }

        obj.layer = layer;
        Transform trans = obj.transform;
        for (int i = 0; i < trans.childCount; i++)
        {
            TraverseSetLayer(trans.GetChild(i).gameObject, layer);
        }
    }

    /// <summary>
    /// The 1-based type within an asset's kind: the last three digits of the asset's main part,
    /// e.g. 102003007 gives 3.
    /// </summary>
    public static int GetSubID(int assetID)
    {
        return GameUtils.GetAssetMain(assetID) % 1000;
    }
}
