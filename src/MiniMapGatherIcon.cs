/*
 * Holds the resource marker's material renderer, plus the renderers that MiniMapBaseIcon registers
 * for alpha control.
 */
using UnityEngine;

public class MiniMapGatherIcon : MonoBehaviour 
{
    public MeshRenderer resMaterial;

    // 所有占有矿点的透明度要求相同
    public Renderer[] m_needSetAlphaObjects;

}
