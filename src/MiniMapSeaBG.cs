/*
 * Drives the minimap sea background: it fades its two layered sea materials together and finds and
 * caches the scene's /Canvas root object on first request.
 */
using UnityEngine;

public class MiniMapSeaBG : MonoBehaviour
{
    public MeshRenderer MapBG;
    public MeshRenderer BGMap;      //海底
    public MeshRenderer BGMap2;     //海洋
    public float startAlpha;
    public UIMiniMapResLevel ResMapLevel;
    private GameObject m_canvas_root;
    private string m_ui_resource_path_prefix = "UI/";
    private string m_canvas_root_path = "/Canvas";

    public void SetAlpha(float alpha)
    {
        // Maps alpha 0..1 onto startAlpha..(1+startAlpha)/2; e.g. startAlpha 0.2 with alpha 1
        // gives 0.2 + 0.8*1/2 = 0.6.
        var a = startAlpha + (1 - startAlpha) * alpha / 2;
        BGMap.sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
        BGMap2.sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
    }

    public GameObject GetCanvasRoot()
    {
        if (m_canvas_root == null)
        {
            m_canvas_root = GameObject.Find(m_canvas_root_path);
        }
        return m_canvas_root;
    }
}
