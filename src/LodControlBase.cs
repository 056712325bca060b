/*
 * Abstract MonoBehaviour that decides, on each LodUpdateCallback, whether its object is in the
 * main camera's view, and then drives the subclass's LodUpdate. Start adds the component to
 * CameraUtils.lodUpdateTmpBuffer and OnDestroy takes it out of either buffer; pooled subclasses do
 * the same on spawn and despawn. The view test combines a viewport bounds check with an
 * intersection of the lod circle and the view polygon, unless m_alwaysUpdateLod bypasses it.
 * Subclasses report their own lod visibility through m_isInLodView. The callback ends by
 * activating the GameObject only when both the camera-view flag and the lod-view flag are true.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class LodControlBase : MonoBehaviour
{
    public const float k_Inbattle = 310.0f;
    public const float k_HQfactor_Monster = 4.0f;

    /// <summary>
    /// Set on enable, on spawn or on re-entry into view, so the next in-view callback runs
    /// LodUpdate even if flod did not change; LodUpdateCallback and most subclasses clear it after
    /// an update.
    /// </summary>
    [SerializeField]
    private bool m_isNeedUpdateOnce = false;//强制更新一次
    protected bool m_isHaveSendReq = false;
    public bool m_alwaysUpdateLod;//这个对象一直处于视野中
    protected bool m_isInCameraView = true;
    protected bool m_isInLodView = true;
    public Vector2 m_updateInViewPortRangeX = new Vector2(-0.1f, 1.1f);//在视野内的范围
    public Vector2 m_updateInViewPortRangeY = new Vector2(-0.1f, 1.1f);//在视野内的范围
    protected Transform m_cachedTransform;
    /// <summary>
    /// The lod last passed through while the object was in view; LodUpdate receives it as the old
    /// lod, so changes made while out of view are still seen on return.
    /// </summary>
    private LodInfo m_lastLod = new LodInfo();
    private bool m_isFirstUpdateLod = true;
    private Vector3 m_lastGameObjectViewPoint = Vector3.zero;
    public Vector4 m_lodCircle = new Vector4(0, 0, 0, 1);//lod圆形的园心偏移，半径

    /// <summary>
    /// Keeps this component from being added to the update buffers more than once.
    /// </summary>
    private bool m_callbackAdded = false;

    public bool isNeedUpdateOnce { get { return m_isNeedUpdateOnce; } set { m_isNeedUpdateOnce = value; } }

    private GameObject m_baseObject = null;

    private GameObject m_meshObject = null;

    private GameObject m_fbxObject = null;

    private GameObject m_PlayerInfo = null;        //UGUI Panel

    private PlayerInfo m_PlayerInfoCommponet = null;

    public override string ToString()
    {
        return GetType().Name;
    }

    public abstract void LodUpdate(LodInfo oldInfo, LodInfo newInfo);

    public virtual Vector4 lodCircle
    {
        get { return m_lodCircle; }
    }

    public virtual bool skipLODIntersect
    {
        get { return false; }
    }

    public virtual bool m_needIgnoreInCameraView
    {
        get
        {
            return false;
        }
    }

    public void init()
    {
    }

    public void AddLodUpdateCallback()
    {
        if (!m_callbackAdded)
        {
            // Registration goes to the temporary buffer only; removal below checks both buffers,
            // so it works wherever the component currently sits.
            CameraUtils.Instance.lodUpdateTmpBuffer.AddLast(this);
            m_callbackAdded = true;
        }
    }

    public void RemoveLodUpdateCallback()
    {
        if (m_callbackAdded)
        {
            if (CameraUtils.Instance.lodUpdateBuffer.Contains(this))
            {
                CameraUtils.Instance.lodUpdateBuffer.Remove(this);
            }
            if (CameraUtils.Instance.lodUpdateTmpBuffer.Contains(this))
            {
                CameraUtils.Instance.lodUpdateTmpBuffer.Remove(this);
            }
            m_callbackAdded = false;
        }
    }

    protected void Start()
    {
        AddLodUpdateCallback();
        m_cachedTransform = gameObject.transform;
    }

    public void OnDestroy()
    {
        RemoveLodUpdateCallback();
    }

    public void SetInCameraView(bool inView)
    {
        // A subclass that ignores camera view is always treated as in view.
        inView = inView || m_needIgnoreInCameraView;
        // A pending forced update counts as a change, so OnCameraViewChanged still fires when the
        // flag itself stays the same.
        bool hasChanged = inView != m_isInCameraView || isNeedUpdateOnce;//强制刷一次
        m_isInCameraView = inView;
        if (hasChanged)
        {
            OnCameraViewChanged();
        }
    }

    public bool IsInCameraView()
    {
        return m_isInCameraView;
    }

    protected virtual void OnCameraViewChanged()
    {

    }

    public void SetInLodView(bool inView)
    {
        m_isInLodView = inView;
    }

    public bool IsInLodView()
    {
        return m_isInLodView;
    }

    public void LodUpdateCallback(LodInfo oldInfo, LodInfo newInfo)
    {
        // Until Start has cached the transform the view tests cannot be computed, so nothing
        // happens, not even the visibility toggle at the end.
        if (!m_cachedTransform)
        {
            return;
        }

        if (this.m_alwaysUpdateLod)
        {
            LodUpdate(oldInfo, newInfo);
        }
        else
        {
            //检查是否处于主相机视野内
            //1. 是否在主相机视野内
            Vector3 viewPoint = GetGameObjectViewPoint();
            // The viewport range is widened outside [0,1] by the camera's multiplier: with an x
            // range of (-0.1, 1.1) and a multiplier of 2, x must lie in [-0.2, 1.2]; z > 0 rejects
            // points behind the camera.
            bool isInMainCameraView = viewPoint.z > 0 &&
                        viewPoint.x >= m_updateInViewPortRangeX.x * MainCameraController.Instance.m_lod_view_port_multiplier &&
                        viewPoint.x <= (m_updateInViewPortRangeX.y - 1)* MainCameraController.Instance.m_lod_view_port_multiplier + 1 &&
                        viewPoint.y >= m_updateInViewPortRangeY.x * MainCameraController.Instance.m_lod_view_port_multiplier &&
                        viewPoint.y <= (m_updateInViewPortRangeY.y - 1) * MainCameraController.Instance.m_lod_view_port_multiplier + 1;

            //2. 是否与lod circle相交
            float realLodCircleY = m_cachedTransform.position.y + lodCircle.y;
            // The view polygon is computed at the height of the circle's centre, which is the
            // object's y plus the lodCircle y offset; lodCircle.w is the radius.
            CPolygon viewPolygon = CameraUtils.Instance.CalculateViewPolygon(realLodCircleY);
            Vector3 c = new Vector3(m_cachedTransform.position.x + lodCircle.x, realLodCircleY, m_cachedTransform.position.z + lodCircle.z);
            bool skipIntersect = skipLODIntersect;
            // When skipLODIntersect is true, only the viewport test decides.
            bool isLodCircleInView = skipIntersect ? isInMainCameraView : (isInMainCameraView && GameUtils.Intersect(viewPolygon, c, lodCircle.w));

            if (isLodCircleInView)
            {
                // LodUpdate is not called while the object is out of view, so coming back into
                // view forces one update to catch up.
                if (!m_isInCameraView)
                {
                    isNeedUpdateOnce = true;
                }
                SetInCameraView(true);
                // On the first in-view callback m_lastLod is seeded from the caller's old lod
                // instead of the default LodInfo.
                if (m_isFirstUpdateLod)
                {
                    m_isFirstUpdateLod = false;
                    m_lastLod = oldInfo;
                }

                if (oldInfo.flod != newInfo.flod || isNeedUpdateOnce)
                {
                    // Passing m_lastLod rather than oldInfo lets the threshold checks in
                    // subclasses see the whole jump since the last in-view update.
                    LodUpdate(m_lastLod, newInfo);
                    isNeedUpdateOnce = false;
                }
                m_lastLod = newInfo;
            }
            else
            {
                SetInCameraView(false);
            }
        }

        // The m_alwaysUpdateLod path never touches m_isInCameraView, so on that path it keeps its
        // last value, which is true initially.
        bool isVisible = m_isInCameraView && m_isInLodView;
        GameUtils.TrySetAcitve(gameObject, isVisible);
    }
    /// <summary>
    /// A re-enabled object forces a full update and clears m_isHaveSendReq.
    /// </summary>
    void OnEnable()
    {
        isNeedUpdateOnce = true;
        m_isHaveSendReq = false;
    }
    public Vector3 GetGameObjectViewPoint()
    {
        // The viewport point is reprojected only when the camera or this object has moved. Only
        // this object's hasChanged flag is cleared; the camera's flag is left set, so every
        // registered object reprojects while it stays set.
        if (CameraUtils.Instance.mainCameraTrans.hasChanged || m_cachedTransform.hasChanged)
        {
            m_lastGameObjectViewPoint = CameraUtils.Instance.mainCamera.WorldToViewportPoint(m_cachedTransform.position);
            m_cachedTransform.hasChanged = false;
        }
        return m_lastGameObjectViewPoint;
    }

    public GameObject BaseObject
    {
        get
        {
            if (m_baseObject == null)
            {
                // Looked up lazily and cached; expects a child named Base.
                m_baseObject = transform.FindChild("Base").gameObject;
            }

            return m_baseObject;
        }
    }

    public GameObject MeshObject
    {
        get
        {
            if (m_meshObject == null)
            {
                m_meshObject = BaseObject.transform.FindChild("Mesh").gameObject;
            }

            return m_meshObject;
        }
    }

    public GameObject FBXObject
    {
        get
        {
            if (m_fbxObject == null)
            {
                // Each child overwrites the field, so it ends up holding the last child of Mesh;
                // with no children it stays null and is searched again on the next access.
                foreach (Transform child in MeshObject.transform)
                {
                    m_fbxObject = child.gameObject;
                }
            }

            return m_fbxObject;
        }
    }


    /// <summary>
    /// UGUI数值栏。 播放动画前 先激活 魔法帽
    /// </summary>
    public GameObject PlayerInfo
    {
        get
        {
            if (m_PlayerInfo == null)
            {
                // Yields null when there is no PlayerInfo child, and the search is repeated on
                // each access until one is found.
                Transform Tr = transform.FindChild("PlayerInfo");
                if (Tr != null)
                {
                    m_PlayerInfo = Tr.gameObject;
                }                
            }

            return m_PlayerInfo;
        }
    }

    public PlayerInfo PlayerInfoCommponet
    {
        get
        {
            if (m_PlayerInfoCommponet == null && PlayerInfo != null)
            {
                m_PlayerInfoCommponet = PlayerInfo.GetComponent<PlayerInfo>();
            }

            return m_PlayerInfoCommponet;
        }
    }
}
