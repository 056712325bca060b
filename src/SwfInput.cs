/*
 * Gives the game one place to read axes, touches and mouse buttons. Until Init runs, every getter
 * forwards straight to Unity's Input; after Init, getters return a snapshot instead. Each frame
 * Update reads Unity's Input into temp buffers and EndUpdate copies them into the published
 * fields, so readers see what the last EndUpdate published. SwfTouch is a mutable copy of a Touch,
 * which lets EndUpdateTouch rewrite deltaPosition. ResetInput clears the temp buffers, so an
 * EndUpdate with no Update in between publishes idle input.
 */
using UnityEngine;

using System.Collections.Generic;
public struct SwfTouch{
    private Vector2 m_PositionDelta;
    private float m_TimeDelta;
    private int m_FingerId;
    private TouchPhase m_Phase;
    private Vector2 m_Position;
    private Vector2 m_RawPosition;
    private int m_TapCount;

    public Vector2 deltaPosition{
        get { return m_PositionDelta; }
        set { m_PositionDelta = value; }
    }

    public float deltaTime{
        get { return m_TimeDelta; }
        set { m_TimeDelta = value; }
    }

    public int fingerId{
        get { return m_FingerId; }
        set { m_FingerId = value; }
    }

    public TouchPhase phase {
        get { return m_Phase; }
        set { m_Phase = value; }
    }

    public Vector2 position {
        get { return m_Position; }
        set { m_Position = value; }
    }

    public Vector2 rawPosition {
        get { return m_RawPosition; }
        set { m_RawPosition = value; }
    }

    public int tapCount {
        get { return m_TapCount; }
        set { m_TapCount = value; }
    }

    /// <summary>
    /// Copies every Touch field into a new value, so later changes to Unity's input do not affect
    /// it.
    /// </summary>
    public static SwfTouch GetSwfTouch(Touch t){
        SwfTouch st = new SwfTouch();
        st.deltaPosition = t.deltaPosition;
        st.deltaTime = t.deltaTime;
        st.fingerId=t.fingerId;
        st.phase=t.phase;
        st.position = t.position;
        st.rawPosition = t.rawPosition;
        st.tapCount=t.tapCount;
        return st;
    }

    /// <summary>
    /// Converts element by element, keeping length and order; an empty array gives an empty array.
    /// </summary>
    public static SwfTouch[] GetSwfTouchs(Touch[] ts){
        SwfTouch[] sts = new SwfTouch[ts.Length];
        for(int i=0;i<ts.Length;i++){
            sts[i] = GetSwfTouch(ts[i]);
        }
        return sts;
    }
}

public class SwfInput
{
    #region common value

    public const int k_None = 0;
    public const int k_PressOn = 1;

    /// <summary>
    /// True until Init, and checked by every getter to choose live Unity input over the snapshot.
    /// </summary>
    private static bool m_isUseUnityInput = true;

    private static bool m_isKeyOnFlash = false;

    /// <summary>
    /// Only stored here; Init sets it back to false.
    /// </summary>
    public static bool isKeyOnFlash
    {
        set { m_isKeyOnFlash = value; }
        get { return m_isKeyOnFlash; }
    }

    private static int m_keyState;

    public static int keyState
    {
        set { m_keyState = value; }
        get { return m_keyState; }
    }

    #endregion
    #region update

    /// <summary>
    /// Call Update and then EndUpdate once per frame, in that order; EndUpdate publishes whatever
    /// Update last captured.
    /// </summary>
    public static void Update()
    {
        UpdateGetAxis();
        UpdateTouch();
        UpdateMouse();
    }

    public static void EndUpdate()
    {
        EndUpdateGetAxis();
        EndUpdateTouch();
        EndUpdateMouse();
    }
    #endregion

    #region getAxis / 1 frame

    private static Dictionary<string, float> m_axis = new Dictionary<string, float>();

    /// <summary>
    /// In snapshot mode only the five axes registered in InitAxis exist; any other name logs an
    /// error and returns 0 rather than throwing.
    /// </summary>
    public static float GetAxis(string axisName)
    {
        if (m_isUseUnityInput == false) {
            if (m_axis.ContainsKey(axisName)) {
                return m_axis[axisName];
            } else {
                Debug.LogError("Unregist axis name: " + axisName);
                return 0;
            }
        } else {
            return Input.GetAxis(axisName);
        }
    }

    private static Dictionary<string, float> m_temp_axis = new Dictionary<string, float>();

    private static void UpdateGetAxis()
    {
        string str;

        str = "Mouse X";
        m_temp_axis[str] = Input.GetAxis(str);

        str = "Mouse Y";
        m_temp_axis[str] = Input.GetAxis(str);

        str = "Horizontal";
        m_temp_axis[str] = Input.GetAxis(str);

        str = "Vertical";
        m_temp_axis[str] = Input.GetAxis(str);

        str = "Mouse ScrollWheel";
        m_temp_axis[str] = Input.GetAxis(str);
    }

    /// <summary>
    /// Reads m_temp_axis with the indexer, so all five keys must already exist, which InitAxis or
    /// UpdateGetAxis ensures.
    /// </summary>
    private static void EndUpdateGetAxis()
    {
        string str;

        str = "Mouse X";
        m_axis[str] = m_temp_axis[str];

        str = "Mouse Y";
        m_axis[str] = m_temp_axis[str];

        str = "Horizontal";
        m_axis[str] = m_temp_axis[str];

        str = "Vertical";
        m_axis[str] = m_temp_axis[str];

        str = "Mouse ScrollWheel";
        m_axis[str] = m_temp_axis[str];
    }

    private static void ResetAxis()
    {
        string str;

        str = "Mouse X";
        m_temp_axis[str] = 0;

        str = "Mouse Y";
        m_temp_axis[str] = 0;

        str = "Horizontal";
        m_temp_axis[str] = 0;

        str = "Vertical";
        m_temp_axis[str] = 0;

        str = "Mouse ScrollWheel";
        m_temp_axis[str] = 0;
    }

    /// <summary>
    /// Uses Add, which throws on a key that already exists, so Init can run only once.
    /// </summary>
    private static void InitAxis()
    {
        string str;

        str = "Mouse X";
        m_axis.Add(str, 0);

        str = "Mouse Y";
        m_axis.Add(str, 0);

        str = "Horizontal";
        m_axis.Add(str, 0);

        str = "Vertical";
        m_axis.Add(str, 0);

        str = "Mouse ScrollWheel";
        m_axis.Add(str, 0);


        str = "Mouse X";
        m_temp_axis.Add(str, 0);

        str = "Mouse Y";
        m_temp_axis.Add(str, 0);

        str = "Horizontal";
        m_temp_axis.Add(str, 0);

        str = "Vertical";
        m_temp_axis.Add(str, 0);

        str = "Mouse ScrollWheel";
        m_temp_axis.Add(str, 0);
    }
    #endregion

    #region touch / 1 frame

    private static int m_touchCount;

    public static int touchCount
    {
        get {
            if (m_isUseUnityInput == false) {
                return m_touchCount;
            } else {
                return Input.touchCount;
            }
        }
    }

    private static SwfTouch[] m_touches;

    /// <summary>
    /// In live mode each read builds a new array from Input.touches.
    /// </summary>
    public static SwfTouch[] touches
    {
        get {
            if (m_isUseUnityInput == false) {
                return m_touches;
            } else {
                return SwfTouch.GetSwfTouchs(Input.touches);
            }
        }
    }

    /// <summary>
    /// In snapshot mode i must be below the published count, or the array access throws.
    /// </summary>
    public static SwfTouch GetTouch(int i)
    {
        if (m_isUseUnityInput == false) {
            return m_touches[i];
        } else {
            return SwfTouch.GetSwfTouch(Input.GetTouch(i));
        }
    }

    private static int m_temp_touchCount;

    private static SwfTouch[] m_temp_touches;

    /// <summary>
    /// Allocates a new array each frame, sized to the current touch count.
    /// </summary>
    private static void UpdateTouch()
    {
        m_temp_touchCount = Input.touchCount;

        m_temp_touches = new SwfTouch[m_temp_touchCount];

        for (int i = 0; i < m_temp_touchCount; i++) {
            m_temp_touches[i] = SwfTouch.GetSwfTouch(Input.GetTouch(i));
        }
    }

    private static void EndUpdateTouch()
    {
        // Keeps the previously published array before replacing it, so this frame's touches can be
        // compared with last frame's.
        SwfTouch[] touches = m_touches;

        m_touchCount = m_temp_touchCount;

        m_touches = new SwfTouch[m_touchCount];

        for (int i = 0; i < m_touchCount; i++) {
            m_touches[i] = m_temp_touches[i];
        }

        // m_touches must already be an array here; ResetTouch sets it to an empty one, so
        // EndUpdate before Init throws.
        int s_touchCount = touches.Length;
        int cur_touchCount = m_touches.Length;

        // A single touch appearing where none was published gets a zero delta, so first contact
        // does not jump.
        if (s_touchCount == 0 && cur_touchCount == 1) {
            m_touches[0].deltaPosition = Vector2.zero;
        }

        // With exactly one touch in both frames, the delta is recomputed from the two published
        // positions: previous (100,200) and current (110,195) give (10,-5). Any other combination
        // of counts keeps the delta Unity reported.
        if (s_touchCount == 1 && cur_touchCount == 1) {
            m_touches[0].deltaPosition = m_temp_touches[0].position - touches[0].position;
        }
    }

    /// <summary>
    /// The touches property returns an empty array at once in snapshot mode, while touchCount keeps
    /// its old value until the next EndUpdate.
    /// </summary>
    private static void ResetTouch()
    {
        m_temp_touchCount = 0;
        m_temp_touches = new SwfTouch[m_temp_touchCount];

        m_touches = new SwfTouch[m_temp_touchCount];
    }

    private static void InitTouch()
    {
        ResetTouch();
    }
    #endregion

    #region mouse

    /// <summary>
    /// Covers buttons 0 to 2; in snapshot mode any other index throws from the array access.
    /// </summary>
    private static int m_mouseKeyCount = 3;
    private static bool[] m_mouseButton = new bool[m_mouseKeyCount];
    private static bool[] m_mouseButtonDown = new bool[m_mouseKeyCount];
    private static bool[] m_mouseButtonUp = new bool[m_mouseKeyCount];
    private static Vector3 m_mousePosition;

    public static Vector3 mousePosition
    {
        get {
            if (m_isUseUnityInput == false) {
                return m_mousePosition;
            } else {
                return Input.mousePosition;
            }
        }
    }

    private static bool[] m_temp_mouseButton = new bool[m_mouseKeyCount];
    private static bool[] m_temp_mouseButtonDown = new bool[m_mouseKeyCount];
    private static bool[] m_temp_mouseButtonUp = new bool[m_mouseKeyCount];
    private static Vector3 m_temp_mousePosition;

    public static bool GetMouseButton(int b)
    {
        if (m_isUseUnityInput == false) {
            return m_mouseButton[b];
        } else {
            return Input.GetMouseButton(b);
        }
    }

    public static bool GetMouseButtonDown(int b)
    {
        if (m_isUseUnityInput == false) {
            return m_mouseButtonDown[b];
        } else {
            return Input.GetMouseButtonDown(b);
        }
    }

    public static bool GetMouseButtonUp(int b)
    {
        if (m_isUseUnityInput == false) {
            return m_mouseButtonUp[b];
        } else {
            return Input.GetMouseButtonUp(b);
        }
    }

    /// <summary>
    /// Down and Up are Unity's per-frame values, so each is true in only one captured frame per
    /// press or release.
    /// </summary>
    private static void UpdateMouse()
    {
        m_temp_mousePosition = Input.mousePosition;
        for (int bi = 0; bi < m_mouseKeyCount; bi++) {
            m_temp_mouseButton[bi] = Input.GetMouseButton(bi);
            m_temp_mouseButtonDown[bi] = Input.GetMouseButtonDown(bi);
            m_temp_mouseButtonUp[bi] = Input.GetMouseButtonUp(bi);
        }
    }

    private static void EndUpdateMouse()
    {
        m_mousePosition = m_temp_mousePosition;
        for (int bi = 0; bi < m_mouseKeyCount; bi++) {
            m_mouseButton[bi] = m_temp_mouseButton[bi];
            m_mouseButtonDown[bi] = m_temp_mouseButtonDown[bi];
            m_mouseButtonUp[bi] = m_temp_mouseButtonUp[bi];
        }
    }

    private static void ResetMouse()
    {
        m_temp_mousePosition = Vector3.zero;
        for (int b = 0; b < m_mouseKeyCount; b++) {
            m_temp_mouseButton[b] = false;
            m_temp_mouseButtonDown[b] = false;
            m_temp_mouseButtonUp[b] = false;
        }
    }

    private static void InitMouse()
    {
        ResetMouse();
    }
    #endregion

    #region reset, init

    /// <summary>
    /// Clears only the temp buffers and the published touches; the other published values change at
    /// the next EndUpdate.
    /// </summary>
    public static void ResetInput()
    {
        ResetAxis();
        ResetTouch();
        ResetMouse();
    }

    /// <summary>
    /// Order matters: snapshot mode is switched on, the buffers are filled with zeros and empty
    /// arrays, and EndUpdate publishes them so getters return idle input before the first Update.
    /// </summary>
    public static void Init(){
        m_isUseUnityInput = false;
        InitAxis();
        InitTouch();
        InitMouse();

        EndUpdate();

        m_isKeyOnFlash = false;
    }
    #endregion
}
