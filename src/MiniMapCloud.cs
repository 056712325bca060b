/*
 * Controls the world minimap's cloud, background and resource-map renderers, plus a resource-level
 * popup UI. SetMiniMapResLevel must run before SetMiniMapResLevelShow or SetMiniMapResLevelHide,
 * because both of those dereference ResMapLevel. SetResMapShow protects itself with a null check.
 */
using UnityEngine;

public class MiniMapCloud : MonoBehaviour {

    // 相关组件
    public MeshRenderer     Cloud;
    public MeshRenderer     MapBG;
    public MeshRenderer     ResMap;
    public UIMiniMapResLevel ResMapLevel;

    private GameObject m_canvas_root;

    // UI资源
    private string      m_ui_resource_path_prefix = "UI/";
    private string      m_canvas_root_path = "/Canvas";

    public void SetResMapShow(bool show)
    {
        ResMap.gameObject.SetActive(show);

        if (ResMapLevel != null)
        {
            if (show)
            {
                SetMiniMapResLevelShow();
            }
            else
            {
                SetMiniMapResLevelHide();
            }
        }
    }

    public void SetAlpha(float alpha) {



        // Writes go to shared materials, so every renderer using these materials fades together.
        foreach (Material material in Cloud.sharedMaterials)
        {
            material.SetFloat(PropertyToId.Property_ID_ALPHA, alpha);
        }
        MapBG.sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, alpha);
        ResMap.sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, alpha);
       }

    /// <summary>
    /// Looks up the object at m_canvas_root_path once and caches it. A failed lookup stays null and
    /// is retried on the next call.
    /// </summary>
    public GameObject GetCanvasRoot()
    {
        if (m_canvas_root == null)
        {
            m_canvas_root = GameObject.Find(m_canvas_root_path);
        }
        return m_canvas_root;
    }

    public void SetMiniMapResLevel()
    {
        string uiBundleName = "ResMap";


        GameObject go = Instantiate(BundleManager.Instance.GetObject("WorldMapUI", uiBundleName, true)) as GameObject;
        go.transform.SetParent(GetCanvasRoot().transform);

        ResMapLevel = go.GetComponent<UIMiniMapResLevel>();

        ResMapLevel.InitAllLevelPop();

        // If the Lua function is not registered, an empty name array and empty text are passed on.
        string textResMapText = string.Empty;
        string[] objName = new string[0];
        LuaGetResMapText luaFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetResMapText>(LuaMessageID.GetResMapText);
        if (luaFunction != null)
        {
            luaFunction.Invoke(out objName, out textResMapText);
        }


        ResMapLevel.SetLevelPopPosAndText(objName, textResMapText);

    }

    public void SetMiniMapResLevelShow()
    {
        ResMapLevel.SetLevelPopShow();
    }

    public void SetMiniMapResLevelHide()
    {
        ResMapLevel.SetLevelPopHide();
    }

}
