/*
 * Moves an ObjectZoom between two states: state 0 zooms in and state 1 zooms out. The first call
 * after Start, or any call with immediate set, jumps straight to the target with a step of 1.
 * Otherwise a resting zoom animates over m_zoomFrame frames, and a running zoom heading the other
 * way is reversed.
 */
using UnityEngine;

/// <summary>
/// 主堡放大（拉近模式）
/// </summary>
public class MapCityZoomOverView : MonoBehaviour
{
    public ObjectZoom m_base;

    public int m_zoomFrame;

    public bool m_forceSet;

    public bool m_isEnable;

    void Awake()
    {
        m_isEnable = true;
    }

    void Start()
    {
        if (m_zoomFrame == 0)
        {
            // A frame count of 0 would make the step 1 / 0, so it defaults to 10, a step of 0.1.
            m_zoomFrame = 10;
        }

        // Forces the next call to jump, even if it passes immediate as false.
        m_forceSet = true;
    }


    public void SetOverViewState(int state, bool immediate = true)
    {
        if (immediate || m_forceSet)
        {
            m_forceSet = false;
            if (state == 0)
            {
                m_base.zstate = zoomstate.stop;
                m_base.StartZoom(zoomdir.zoom_in, zoomstate.start, 0f, 1f);
            }
            else if (state == 1)
            {
                m_base.zstate = zoomstate.stop;
                m_base.StartZoom(zoomdir.zoom_out, zoomstate.start, 0f, 1f);
            }
        }
        else
        {
            if (m_base.zstate == zoomstate.stop)
            {
                // At rest, only a change of visibility starts an animation; asking for the state
                // already shown does nothing.
                if (m_base.isVisible && state == 1)
                {
                    m_base.StartZoom(zoomdir.zoom_out, zoomstate.start, 0f, 1f / m_zoomFrame);
                }
                else if (!m_base.isVisible && state == 0)
                {
                    m_base.StartZoom(zoomdir.zoom_in, zoomstate.start, 0f, 1f / m_zoomFrame);
                }
            }
            else if (m_base.zstate == zoomstate.start)
            {
                // A zoom that is already heading toward the requested state is left running.
                if (m_base.zdir == zoomdir.zoom_in && state == 1)
                {
                    m_base.StartZoom(zoomdir.zoom_out, zoomstate.reverse, 0f, 1f / m_zoomFrame);
                }
                else if (m_base.zdir == zoomdir.zoom_out && state == 0)
                {
                    m_base.StartZoom(zoomdir.zoom_in, zoomstate.reverse, 0f, 1f / m_zoomFrame);
                }
            }
        }
    }
}
