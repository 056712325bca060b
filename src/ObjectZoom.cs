/*
 * Scales an object between smallscale and bigscale in response to zoom notifications, and relays
 * each notification to child ObjectZoom components with the direction flipped. Start subscribes
 * StartZoom to the camera's MapCityZoom and to the parent ObjectZoom's SonTransObjects event, and
 * OnDestroy removes both. StartZoom updates the zoom state and calls UpdateZoom, which completes a
 * running zoom at once by setting the end scale, position and visibility and returning to stop.
 */
using UnityEngine;


public class ObjectZoom : MonoBehaviour
{
    public Transform MainCamera;
    public Transform Parent;

    public zoomdir zdir;
    public zoomstate zstate = zoomstate.stop;
    public bool isVisible;

    public float visiblescale;
    public float smallscale;
    public float bigscale;
    public float scalenow;
    private float ztime;
    private float zdeltat;
    public Vector3 m_originalPos = Vector3.zero;
    public bool m_needLocalMove = false;

    /// <summary>
    /// Signature of the relay event; stop is sent with zoom_none and -1 for both times.
    /// </summary>
    public delegate void SonObjectZoom(zoomdir zoom_dir, zoomstate zoom_state, float tstart, float tdelta);
    public event SonObjectZoom SonTransObjects;

    /// <summary>
    /// False until the first SetVisible call, so that call is applied even when isVisible already
    /// matches.
    /// </summary>
    private bool inVisibleInit = false;

    private void SonStartZoom(zoomdir zoom_dir, zoomstate zoom_state, float tstart, float tdelta)
    {
        // Raising is guarded because the event is null while nothing has subscribed.
        if (SonTransObjects != null)
            SonTransObjects(zoom_dir, zoom_state, tstart, tdelta);
    }

    private void SonStopZoom()
    {
        if (SonTransObjects != null)
            SonTransObjects(zoomdir.zoom_none, zoomstate.stop, -1f, -1f);
    }

    void Start()
    {
        // Scale is tracked through the X axis only and written back uniformly.
        scalenow = transform.localScale.x;

        if (MainCamera != null)
        {
            MapCityZoom command = MainCamera.GetComponent<MapCityZoom>();
            if (command != null)
                command.transObjects += StartZoom;
        }

        if (Parent != null)
        {
            ObjectZoom command = Parent.GetComponent<ObjectZoom>();
            command.SonTransObjects += StartZoom;
        }

        // Saved so zooming in can put the object back after zooming out moved it onto the parent's
        // origin.
        m_originalPos = transform.localPosition;
    }
    /// <summary>
    /// Unsubscribes from the same two sources Start used, checking each component for null.
    /// </summary>
    void OnDestroy()
    {
        if (MainCamera != null)
        {
            MapCityZoom command = MainCamera.GetComponent<MapCityZoom>();
            if (command != null)
                command.transObjects -= StartZoom;
        }

        if (Parent != null)
        {
            ObjectZoom command = Parent.GetComponent<ObjectZoom>();
            if (command != null)
                command.SonTransObjects -= StartZoom;
        }
    }

    public void SetParent(Transform parent)
    {
        Parent = parent;
        if (Parent != null)
        {
            ObjectZoom command = Parent.GetComponent<ObjectZoom>();
            command.SonTransObjects += StartZoom;
        }
    }

    public void SetVisible(bool b, bool force = false)
    {
        // Repeated requests for the same state are skipped unless force is set or no request has
        // been applied yet.
        if (isVisible == b && !force && inVisibleInit) { return; }
        Common.SetObjectVisible(transform, b);
        isVisible = b;
        inVisibleInit = true;

        // When an object named Base becomes visible and its parent's ForDemoFakeBase mesh has a
        // MapCityZoomOverView, that overview's m_base is hidden.
        if (b == true && this.transform.name == "Base" && this.transform.parent.GetComponent<ForDemoFakeBase>().mesh.GetComponent<MapCityZoomOverView>() != null)
        {
            ForDemoFakeBase templateCom = this.transform.parent.GetComponent<ForDemoFakeBase>();

            Common.SetObjectVisible(templateCom.mesh.GetComponent<MapCityZoomOverView>().m_base.transform, false);
            //以前只设置半透，现在不显示了
        }
    }

    void Update()
    {
        UpdateZoom();
    }

    //这个函数为收到可以开始变焦的通知，但变焦时间还没到,计算一个时间
    //这里加速度不是一个常量，会造成突然变大
    public void StartZoom(zoomdir zoom_dir, zoomstate zoom_state, float tstart, float tdelta)
    {
        switch (zoom_state)
        {
            case zoomstate.start:
                {
                    // A start arriving while already started is ignored.
                    if (zstate == zoomstate.start)
                        return;
                    else if (zstate == zoomstate.stop)
                    {
                        zdir = zoom_dir;
                        zstate = zoomstate.start;
                        ztime = 0;
                        zdeltat = (tdelta) / (1 - tstart);

                        // UpdateZoom finishes the zoom and returns zstate to stop, so a later
                        // start is accepted again.
                        UpdateZoom();
                        
                        // Children receive the opposite direction: when this object zooms in, its
                        // children zoom out.
                        if (zoom_dir == zoomdir.zoom_in)
                            SonStartZoom(zoomdir.zoom_out, zoom_state, tstart, tdelta);
                        else
                            SonStartZoom(zoomdir.zoom_in, zoom_state, tstart, tdelta);
                    }
                    else
                    {
                        Debug.LogError("Unknown zoomstate");
                    }
                }
                break;
            case zoomstate.reverse:
                {
                    zdir = zoom_dir;

                    // Reverse is accepted from either state; when a zoom is running its progress
                    // is mirrored so it continues from the same point.
                    if (zstate == zoomstate.stop)
                    {
                        ztime = 0;
                    }
                    else if (zstate == zoomstate.start)
                    {
                        // For example, 0.3 of the way through becomes 0.7 in the new direction.
                        ztime = 1 - ztime;
                    }
                    zdeltat = (tdelta) / (1 - tstart);


                    UpdateZoom();
                    
                    if (zoom_dir == zoomdir.zoom_in)
                        SonStartZoom(zoomdir.zoom_out, zoomstate.reverse, tstart, tdelta);
                    else
                        SonStartZoom(zoomdir.zoom_in, zoomstate.reverse, tstart, tdelta);

                    zstate = zoomstate.start;
                    UpdateZoom();
                }
                break;
            case zoomstate.stop:
                {

                    // Stop is acted on only while a zoom is running; children are then sent a stop
                    // too.
                    if (zstate == zoomstate.stop)
                        return;
                    else if (zstate == zoomstate.start)
                    {
                        zdir = zoom_dir;
                        zstate = zoomstate.stop;
                        ztime = 0;
                        SonStopZoom();
                    }
                    else
                    {
                        Debug.LogError("Unknown zoomstate");
                    }
                }
                break;
            default:
                {
                    Debug.LogError("Unknown zoomstate");
                }
                break;
        }
    }

    //每帧计算变焦
    private void UpdateZoom()
    {
        if (zstate == zoomstate.stop)
            return;

        // ztime is set to 1 before the check, so every call that finds a zoom running applies the
        // end state at once.
        ztime = 1f;
        if (ztime >= 1)
        {
            ztime = 0;
            // Zooming in ends at bigscale, restores the saved local position when m_needLocalMove
            // is set and there is a parent, and shows the object; zooming out ends at smallscale,
            // moves to the parent's origin under the same condition and hides it.
            if (zdir == zoomdir.zoom_in)
            {
                scalenow = bigscale;
                if (Parent != null && m_needLocalMove)
                {
                    transform.localPosition = m_originalPos;
                }
                SetVisible(true);
            }
            else if (zdir == zoomdir.zoom_out)
            {
                scalenow = smallscale;
                if (Parent != null && m_needLocalMove)
                {
                    transform.localPosition = Vector3.zero;
                }

                SetVisible(false);
            }
            else
            {
                Debug.LogError("Unknown zoomdir");
            }
            transform.localScale = Vector3.one * scalenow;
            // Returning to stop with zoom_none makes the later UpdateZoom calls from Update return
            // immediately.
            zstate = zoomstate.stop;
            zdir = zoomdir.zoom_none;
            return;
        }


        switch (zdir)
        {
            case zoomdir.zoom_in:
                {
                    scalenow = smallscale + (bigscale - smallscale) * ztime;
                    if (Parent != null && m_needLocalMove)
                    {
                        transform.localPosition = ztime * m_originalPos;
                    }
                }
                break;
            case zoomdir.zoom_out:
                {
                    scalenow = bigscale - (bigscale - smallscale) * ztime;
                    if (Parent != null && m_needLocalMove)
                    {
                        transform.localPosition = (1 - ztime) * m_originalPos;
                    }
                }
                break;
            case zoomdir.zoom_none:
            default:
                Debug.LogError("wrong zdir:" + zdir);
                break;
        }

        transform.localScale = Vector3.one * scalenow;
        if (isVisible && scalenow < visiblescale)
        {
            SetVisible(false);
        }
        else if ((isVisible == false) && scalenow >= visiblescale)
        {
            SetVisible(true);
        }
    }
}
