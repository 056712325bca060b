/*
 * Scrolls a chapter-map camera rig along its local z axis from one-finger drags, with inertia
 * after release, a soft overshoot zone that springs back inside limits, field-of-view zooms and a
 * scripted auto-move. Update either steps a zoom, which blocks input, or runs touch, inertia and
 * rebound in that order. FixedUpdate samples the z velocity while a finger is down, and LateUpdate
 * runs the auto-move. m_curFrame is one frame counter shared by the zoom and rebound lerps, and
 * each start or release resets it. The limits stay 0 until SetCameraLimit is called.
 */
using UnityEngine;

public class BattleChapterCameraCtrl : MonoBehaviour {

    /// <summary>
    /// Turns a drag's screen y delta into a z step: a 100 pixel drag moves 0.2 units, opposite to
    /// the drag's y sign.
    /// </summary>
    const float speed = 0.002f;
    /// <summary>
    /// Compared with the squared length of the whole drag, so a touch counts as a tap only while
    /// its total movement is at most about 3.16 pixels.
    /// </summary>
    const float moveValue = 10;

    bool m_isPressed;

    public Camera camera;
    public Transform trans;

    /// <summary>
    /// Amount subtracted from the inertia speed each frame, so a speed of 0.05 dies out in about 10
    /// frames.
    /// </summary>
    public float deSpeed = 0.005f;
    /// <summary>
    /// Frame count for the zoom and rebound lerps; it is a float, so m_curFrame / backFrame is a
    /// fractional t rather than integer division.
    /// </summary>
    public float backFrame = 15;
    float limitUp = 0;
    float limitDown = 0;

    private int m_curFrame = 1;

    public bool isAutoMoving;
    public float moveTime;
    float movingTime = 0;
    Vector3 src;
    Vector3 target;

    /// <summary>
    /// Overshoot allowed past the limits while dragging or coasting; CheckRebound clamps at limit
    /// plus or minus this value, and UpdateRebound then pulls back to the limit itself.
    /// </summary>
    public float reboundOff;
    bool isBack = false;
    int movingDir = 1;
    float movingSpeed;
    float lastPosZ;
    float reboundUp;
    float reboundDown;

    float markFov;
    bool m_isZooming;
    float startFov;
    float destFov;

    /// <summary>
    /// SmoothDamp keeps its running velocity here between frames.
    /// </summary>
    Vector3 velocity=Vector3.zero;
    public float smoothTime=0.3f;

    Vector2 deltaPos;

    void Awake()
    {
        // Kept so OnEnable and StartZoomIn always work from the fov the camera had at startup.
        markFov = camera.fov;
        m_isPressed = false;
        m_curFrame = 1;
        movingSpeed = 0;
        lastPosZ = trans.localPosition.z;
    }

    void OnEnable()
    {
        camera.fov = markFov;
        m_isZooming = false;
    }

    void Update()
    {
        if(m_isZooming)
        {
            // Checked before the lerp, so the last frame still applies t = 1 and lands exactly on
            // destFov; with backFrame 15 this runs frames 1 to 15.
            if(backFrame <= m_curFrame)
            {
                m_isZooming = false;
            }

            camera.fov = Mathf.Lerp(startFov,destFov,m_curFrame / backFrame);
            m_curFrame++;
        }
        else
        {
            UpdateTouch();
            UpdateInertia();
            UpdateRebound();
        }
    }
    /// <summary>
    /// Mouse version of the touch flow: press clears the drag total and stops auto-move, holding
    /// drags by the mouse axes, and release starts the rebound and tests for a click.
    /// </summary>
    void UpdateMouse()
    {
        if (!Common.g_b3DTouch)
            return;
        if(m_isPressed)
        {
            if(Input.GetMouseButtonUp(0))
            {
                m_isPressed = false;
                isBack = true;
                m_curFrame = 1;
                CheckClick(SwfInput.mousePosition);
            }
            else
            {
                float deltaX = SwfInput.GetAxis("Mouse X");
                float deltaY = SwfInput.GetAxis("Mouse Y");
                Vector2 delta = new Vector2(deltaX,deltaY);
                deltaPos += delta;
                UpdateCamPos(delta);
            }
        }
        else
        {
            if(Input.GetMouseButton(0))
            {
                isBack = false;
                m_isPressed = true;
                deltaPos = Vector2.zero;
                StopAutoMove();
            }
        }
    }

    void UpdateTouch()
    {
        // Only the first touch is read; multi-touch gestures are not handled.
        if(SwfInput.touchCount > 0 && Common.g_b3DTouch)
        {
            SwfTouch touch = SwfInput.GetTouch(0);
            if(touch.phase == TouchPhase.Moved)
            {
                isBack = false;
                deltaPos += SwfInput.GetTouch(0).deltaPosition;
                UpdateCamPos(SwfInput.GetTouch(0).deltaPosition);
            }
            else if( SwfInput.GetTouch(0).phase == TouchPhase.Ended)
            {
                // Release starts the rebound from frame 1 and tests for a tap at the release
                // point.
                isBack = true;
                m_curFrame = 1;
                CheckClick(SwfInput.GetTouch(0).position);
            }
            else if (SwfInput.GetTouch(0).phase == TouchPhase.Began)
            {
                deltaPos = Vector2.zero;
                StopAutoMove();
            }
        }
    }

    void UpdateInertia()
    {
        // Inertia waits while auto-move owns the position or a finger is still down, because
        // FixedUpdate is still sampling the speed then.
        if(isAutoMoving)
            return;
        if(0 < SwfInput.touchCount)
            return;

        if(movingSpeed <= 0)
        {
            movingSpeed = 0;
            return;
        }

        movingSpeed -= deSpeed;

        Vector3 pos = trans.localPosition;

        // movingDir carries the sign of the last sampled step, so coasting continues in the
        // direction of the drag.
        pos.z -= movingSpeed * movingDir;

        trans.localPosition = pos;

        CheckRebound();
    }

    void UpdateRebound()
    {
        if(isBack)
        {
            if(backFrame <= m_curFrame)
            {
                isBack = false;
            }
            
            // Each frame lerps from the current z with a growing t, so the motion eases and
            // reaches the limit exactly when t reaches 1; once z is back inside the limits the
            // rebound stops early.
            Vector3 pos = trans.localPosition;
            
            
            if(pos.z < limitDown)
            {
                pos.z = Mathf.Lerp(pos.z,limitDown,m_curFrame / backFrame);
                trans.localPosition = pos;
            }
            else if(pos.z > limitUp)
            {
                pos.z = Mathf.Lerp(pos.z,limitUp,m_curFrame / backFrame);
                trans.localPosition = pos;
            }
            else
            {
                isBack = false;
            }
            
            m_curFrame++;
        }
    }

    void FixedUpdate()
    {
        if(0 < SwfInput.touchCount)
        {
            UpdateMovingSpeed();
        }
    }

    void UpdateMovingSpeed()
    {
        float curPosZ = trans.localPosition.z;
        // Speed is the z change over one fixed step; going from z 5 to z 5.3 gives -0.3, so
        // movingDir becomes -1 and the stored speed 0.3.
        movingSpeed = lastPosZ - curPosZ;
        lastPosZ = curPosZ;

        if(movingSpeed < 0)
        {
            movingDir = -1;
        }
        else
        {
            movingDir = 1;
        }

        movingSpeed = Mathf.Abs(movingSpeed);
    }

    void CheckRebound()
    {
        // Hard clamp at the rebound bounds, which lie reboundOff outside the soft limits.
        Vector3 pos = trans.localPosition;

        if(pos.z < reboundDown)
        {
            pos.z = reboundDown;
            trans.localPosition = pos;
        }
        else if(trans.localPosition.z > reboundUp)
        {
            pos.z = reboundUp;
            trans.localPosition = pos;
        }   
    }

    void UpdateCamPos(Vector2 deltaPos)
    {
        // Translate works in trans's own space by default, so the move follows the rig's local
        // forward axis.
        trans.Translate(new Vector3(0, 0, -deltaPos.y * speed));
        CheckRebound();
    }

    void CheckClick(Vector2 touchPos)
    {
        // A drag is not a click; e.g. an accumulated drag of (3,1) has a squared length of 10,
        // which passes, and (3,2) has 13, which returns here.
        if(moveValue < deltaPos.SqrMagnitude())
            return;

        // A tap also cancels any leftover inertia.
        if(0 < movingSpeed)
        {
            movingSpeed = 0;
        }
        if(BattleChapterMgr.IsMainShipMoving())
            return;
        
        Ray ray = camera.ScreenPointToRay(touchPos);
        
        RaycastHit hitData;
        // Hits farther than 1000 units along the ray are ignored.
        if(Physics.Raycast(ray, out hitData, 1000))
        {
            GameObject hitObj = hitData.collider.gameObject;
            
            ClickChapterItem(hitObj);
        }
    }

    public void ClickChapterItem(GameObject obj)
    {
        if(obj)
        {
            BattleChapterItem item = obj.GetComponent<BattleChapterItem>();
            if(item)
            {
                // Goes from world to screen through this camera, then from screen to viewport
                // through Camera.main, and flips y so the popup gets a top-left origin.
                Vector3 screen = camera.WorldToScreenPoint(obj.transform.position);
                Vector3 view = Camera.main.ScreenToViewportPoint(screen);
                view.y = 1 - view.y;
                item.OnClick(view.x,view.y);
            }
        }
    }

    public void StartZoomIn()
    {
        // Always starts from the saved fov rather than the current one and ends at 20 degrees
        // after backFrame frames.
        m_isZooming = true;
        startFov = markFov;
        destFov = 20f;
        m_curFrame = 1;
    }

    /// <summary>
    /// Zooms from the current fov back to the fov saved in Awake.
    /// </summary>
    public void StartZoomOut()
    {
        m_isZooming = true;
        startFov = camera.fov;
        destFov = markFov;
        m_curFrame = 1;
    }

    public void StartAutoMove()
    {
        isAutoMoving = true;
    }

    public void StopAutoMove()
    {
        if(isAutoMoving)
        {
            isAutoMoving = false;
        }
    }
    /// <summary>
    /// Finds the rig z that puts itemPos on the camera's view axis: with a height of 10 and a 45
    /// degree pitch, tan is 1, so for an item at z 30 the camera goes to z 20.
    /// </summary>
    float CalcCameraPosZ(Vector3 itemPos)
    {
        float x,y;

        Vector3 euler = camera.transform.localEulerAngles;

        x = euler.x;
        y = trans.position.y / Mathf.Tan(x * Mathf.Deg2Rad);

        return itemPos.z - y;
    }

    public void SetCameraLimit(Vector3 _limitDown,Vector3 _limitUp)
    {
        // The inputs are world points, so they are first converted into this transform's local
        // space before being turned into camera z values.
        Vector3 limitDown = this.transform.InverseTransformPoint(_limitDown);
        Vector3 limitUp = this.transform.InverseTransformPoint(_limitUp);
        this.limitDown = CalcCameraPosZ(limitDown);
        this.limitUp = CalcCameraPosZ(limitUp) - 1;
        // With limits 0 and 50 and reboundOff 2, dragging may reach -2 to 52 before the hard
        // clamp.
        this.reboundUp = this.limitUp + reboundOff;
        this.reboundDown = this.limitDown - reboundOff;
    }

    /// <summary>
    /// Snaps the rig to the start at once and resets the timer; motion only begins after
    /// StartAutoMove sets isAutoMoving.
    /// </summary>
    public void SetMoveParam(float time, Vector3 start, Vector3 end)
    {
        movingTime = 0;
        moveTime = time;
        Vector3 startPos = this.transform.InverseTransformPoint(start);
        Vector3 endPos = this.transform.InverseTransformPoint(end);
        float startZ = CalcCameraPosZ(startPos);
        float endZ = CalcCameraPosZ(endPos);
        src = new Vector3(trans.localPosition.x, trans.localPosition.y, startZ);
        target = new Vector3(trans.localPosition.x, trans.localPosition.y, endZ);
        trans.localPosition = src;
    }

    void LateUpdate()
    {
        UpdateAutoMove();
    }

    void UpdateAutoMove()
    {
        if(!isAutoMoving)
        {
            return;
        }
        // A moveTime of 0 ends the move here before any division by it.
        if(moveTime <= movingTime)
        {
            isAutoMoving = false;
            return;
        }

        // SmoothDamp chases a waypoint that lerps from src to target over moveTime, so the rig
        // trails the waypoint by roughly smoothTime.
        this.trans.localPosition = Vector3.SmoothDamp(this.trans.localPosition, Vector3.Lerp(src, target, movingTime / moveTime),ref velocity,smoothTime);
        movingTime += Time.deltaTime;
    }
}
