/*
 * Static helpers for a Unity game, gathered in one MonoBehaviour that also acts as a persistent
 * singleton: its Awake keeps the first instance across scene loads and hands it to CoroutineMgr.
 * Shared static state links many helpers: the server-time pair set by SetServerTime feeds
 * ServerTimeSec, ServerTimeMSec and the countdown text, while the notch flags and reference
 * resolution set through the setters drive the Flash-style coordinate conversions, aspect
 * detection and minimap rectangles. The rest are independent tools for searching transform trees,
 * geometry on the XZ plane with separating-axis collision tests, a staged polygon inset, file
 * logging, and small string and color conversions.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

public partial class GameUtils : MonoBehaviour
{
    /// <summary>
    /// Server time in seconds as last passed to SetServerTime; paired with localTimesStamp so
    /// ServerTimeSec can advance it by the local time elapsed since then.
    /// </summary>
    private static double serverTimeStamp = 0;
    /// <summary>
    /// Time.realtimeSinceStartup captured at the same moment serverTimeStamp was set; its
    /// difference from the current realtime is the elapsed local time.
    /// </summary>
    private static double localTimesStamp = 0;
    /// <summary>
    /// Static, so once the first instance has run Awake, every later instance takes the destroy
    /// branch.
    /// </summary>
    static bool isFirstInit = true;

    /// <summary>
    /// Notch flags set from outside; together they choose which fixed top fraction
    /// GetRealMiniMapRect uses, and HasNotch alone shortens the main camera rect.
    /// </summary>
    private static bool IsIphoneX = false;
    private static bool HasNotch = false;

    /// <summary>
    /// Reference resolution of the Flash-style 2D space; the TransTo2DFlash and TransFlash
    /// conversions scale by it, and GetCurCamAspect uses its height/width ratio as the 16:9 anchor.
    /// SetRPHeight and SetRPWidth overwrite it.
    /// </summary>
    private static float RPheight = 1136;
    private static float RPwidth = 640;

    /// <summary>
    /// Reference sizes for the 4:3 and 2:1 layouts; GetCurCamAspect uses only their height/width
    /// ratios, as anchors for its thresholds.
    /// </summary>
    private static float RPheight_4X3 = 1024;
    private static float RPwidth_4X3 = 768;

    private static float RPheight_2X1 = 1280;
    private static float RPwidth_2X1 = 640;  
    /// <summary>
    /// Gate for WriteLog(string); Awake sets it from whether config.txt exists, so before Awake
    /// runs the initial true applies.
    /// </summary>
    static bool isDebugLogFile = true;

    private static GameUtils _Instance = null;

    public static void SetIsIphoneX(bool isIphoneX)
    {
        IsIphoneX = isIphoneX;
    }

    public static void SetHasNotch(bool hasNotch)
    {
        HasNotch = hasNotch;
    }

    public static void SetRPHeight(int height)
    {
        RPheight = height;
    }

    public static void SetRPWidth(int width)
    {
        RPwidth = width;
    }

    /// <summary>
    /// Singleton guard: the first instance registers itself as CoroutineMgr's delegateScript,
    /// survives scene changes via DontDestroyOnLoad and initialises PropertyToId; any instance
    /// created later destroys its own GameObject.
    /// </summary>
    void Awake()
    {
        if (isFirstInit)
        {
            isFirstInit = false;
            // Logging through WriteLog(string) is on only when config.txt exists in the directory
            // GetDocPath returns.
            isDebugLogFile = File.Exists(GetDocPath() + "/config.txt");
            DontDestroyOnLoad(gameObject);
            CoroutineMgr.GetInstance().delegateScript = this;
            _Instance = this;
            PropertyToId.Init();
            } else
            {
                Destroy(gameObject);
            }
    }

    /// <summary>
    /// Call with the server time in seconds; both stamps are taken together so ServerTimeSec starts
    /// exactly at timeStamp and then follows real time, which ignores Time.timeScale.
    /// </summary>
    public static void SetServerTime(double timeStamp)
    {
        localTimesStamp = Time.realtimeSinceStartup;
        serverTimeStamp = timeStamp;
    }

    /// <summary>
    /// Extrapolated server time: SetServerTime(1000) at realtime 20 s, read at realtime 25 s, gives
    /// 1005. Before any SetServerTime it equals the realtime since startup.
    /// </summary>
    public static double ServerTimeSec
    {
        get
        {
            return serverTimeStamp + (Time.realtimeSinceStartup - localTimesStamp);
        }
    }

    /// <summary>
    /// Milliseconds, the unit GetLeftTime compares end times against.
    /// </summary>
    public static double ServerTimeMSec
    {
        get
        {
            return ServerTimeSec * 1000;
        }
    }

    /// <summary>
    /// Depth-first over the whole hierarchy: the object's own MeshRenderer, if present, and every
    /// descendant's get both casting and receiving shadows set to hasShadow; objects without one
    /// are skipped but their children are still visited.
    /// </summary>
    public static void SetObjectShadow(GameObject obj, bool hasShadow)
    {
        MeshRenderer mr = obj.GetComponent<MeshRenderer>();
        if (mr)
        {
            mr.castShadows = hasShadow;
            mr.receiveShadows = hasShadow;
        }
        foreach (Transform child in obj.transform)
        {
            SetObjectShadow(child.gameObject, hasShadow);
        }
    }
    /// <summary>
    /// Hides by moving rather than deactivating: the object stays active, and its localPosition is
    /// overwritten with one of two fixed LodConfig positions, so any position it had before is
    /// lost.
    /// </summary>
    public static void SetVisible(GameObject obj, bool isVisible)
    {
        if (isVisible)
        {
            obj.transform.localPosition = GlobalConfig.LodConfig.k_InScreen;
        }
        else
        {
            obj.transform.localPosition = GlobalConfig.LodConfig.k_OutOfScreen;
        }
    }

    /// <summary>
    /// Sets the layer on tran and every descendant, resolving the name through
    /// LayerMask.NameToLayer at each node.
    /// </summary>
    public static void ChangeLayersRecursively(Transform tran, string name)
    {
        tran.gameObject.layer = LayerMask.NameToLayer(name);
        foreach (Transform child in tran)
        {
            ChangeLayersRecursively(child, name);
        }
    }


    /// <summary>
    /// 非目标layer的物体才设置
    /// </summary>
    /// <param name="tran"></param>
    /// <param name="name"></param>
    public static void ChangeLayersRecursively(Transform tran, string name, int ignore)
    {
        // ignore is compared with the current layer index, not a name: with ignore 5, every node
        // already on layer 5 keeps it, while its children are still visited.
        if (ignore != tran.gameObject.layer)
        {
            tran.gameObject.layer = LayerMask.NameToLayer(name);
        }
        foreach (Transform child in tran)
        {
            ChangeLayersRecursively(child, name, ignore);
        }
    }

    /// <summary>
    /// Same walk as SetObjectShadow, but starting from a Transform.
    /// </summary>
    public static void ChangeShadowRecursively(Transform tran, bool enableShadow)
    {
        MeshRenderer mr = tran.GetComponent<MeshRenderer>();
        if (mr)
        {
            mr.castShadows = enableShadow;
            mr.receiveShadows = enableShadow;
        }
        foreach (Transform child in tran)
        {
            ChangeShadowRecursively(child, enableShadow);
        }
    }
    /// <summary>
    /// These vector helpers map between world space and a 2D ground plane: a Vector2's x is world
    /// x, its y is world z, and height is world y.
    /// </summary>
    public static Vector3 GetVector3NoHeight(Vector3 v)
    {
        return new Vector3(v.x, 0, v.z);
    }
    public static Vector3 GetVector3AssinHeight(Vector3 v, float height)
    {
        return new Vector3(v.x, height, v.z);
    }
    public static Vector3 GetVector3AssinHeight(Vector2 v, float height)
    {
        return new Vector3(v.x, height, v.y);
    }
    public static Vector2 GetVector2NoHeight(Vector3 v)
    {
        return new Vector2(v.x, v.z);
    }
    public static Vector3 ParseVector2ToVector3(Vector2 v)
    {
        return new Vector3(v.x, 0, v.y);
    }
    /// <summary>
    /// Signed Y rotation from euler1 to euler2 folded into [-180, 180]: from 350° to 10°, the raw
    /// -340 becomes +20. One fold is enough when both angles lie in [0, 360), as Unity's
    /// eulerAngles do.
    /// </summary>
    public static float CalcRotateAngleToAngle(Vector3 euler1, Vector3 euler2)
    {
        float deltAngle = euler2.y - euler1.y;
        if (deltAngle > 180)
        {
            deltAngle -= 360;
        }else if (deltAngle < - 180)
        {
            deltAngle += 360;
        }
        return deltAngle;

    }
    /// <summary>
    /// Vector2.Angle gives the unsigned angle; the Y of the cross product of the lifted XZ vectors
    /// gives the sign. With Unity's Cross, v1 (1,0) and v2 (0,1) give cross y = -1, so the result
    /// is -90. Parallel vectors have zero cross, so opposite directions return -180.
    /// </summary>
    public static float CalcRotateAngleBetween(Vector2 v1, Vector2 v2)
    {
        float ang = Vector2.Angle(v1, v2);
        Vector3 v3 = Vector3.Cross(ParseVector2ToVector3(v1), ParseVector2ToVector3(v2));
        if (v3.y > 0)
        {
            return ang;
        }
        else
        {
            return -ang;
        }
    }
    /// <summary>
    /// Drops height so only the turn on the ground plane counts.
    /// </summary>
    public static float CalcRotateAngleBetween(Vector3 v1, Vector3 v2)
    {
        return CalcRotateAngleBetween(GetVector2NoHeight(v1), GetVector2NoHeight(v2));
    }
    /// <summary>
    /// Main-camera viewport coordinates with Y flipped, so (0,0) is the top-left corner as in the
    /// Flash layout.
    /// </summary>
    public static Vector3 ScreenTo2DFlashViewportPoint(Vector3 screenPos)
    {
        Vector3 left_upZeroPoint = Camera.main.ScreenToViewportPoint(screenPos);
        left_upZeroPoint.y = 1 - left_upZeroPoint.y;
        return left_upZeroPoint;
    }
    /// <summary>
    /// Scales a screen pixel X into the reference width: on a 1280-pixel-wide screen with RPwidth
    /// 640, x = 640 maps to 320. The cast truncates toward zero.
    /// </summary>
    public static int TransTo2DFlashX(int x)
    {
        int x2 = (int)(x * RPwidth / Screen.width);
        return x2;
    }
    /// <summary>
    /// Flips Y first, because the screen origin is bottom-left and the Flash origin top-left, then
    /// scales: with Screen.height 2272 and RPheight 1136, y = 0 becomes 2272 and then 1136.
    /// </summary>
    public static int TransTo2DFlashY(int y)
    {
        int y2 = Screen.height - y;
        y2 = (int)(y2 * RPheight / Screen.height);
        return y2;
    }

    //将flash的环境坐标转为屏幕坐标
    public static float TransFlashXToScreen(float x)
    {
        // Inverse of TransTo2DFlashX, kept in float so no truncation occurs.
        float screenX = x * Screen.width / RPwidth;
        return screenX;
    }
    public static float TransFlashYToScreen(float y)
    {
        // Inverse of TransTo2DFlashY: scales back to screen pixels, then flips so Flash y = 0 is
        // the top screen row.
        float screenY = Screen.height - y * Screen.height / RPheight;

        return screenY;
    }

    //获取相机真实的屏幕坐标（解决Iphone刘海问题）
    public static Rect GetRealMiniMapRect(bool canChange = false)
    {
        // Left edge is realMapWight: 0.73 in the 4:3 layout or 0.63 otherwise, minus 0.3 when
        // canChange is true and the real minimap is open. Width is one minus that; height is the
        // same pixel length divided by Screen.height, so the map is square in pixels, and y puts
        // its top at the screen top. With the 0.73 branch on 1920×1080: width 0.27 is 518.4 px,
        // height 0.48, y 0.52.
        EScreenAspect curAspect = GetCurCamAspect();
        // With canChange false the || short-circuits, so NewMiniMapMgr.Instance is not read.
        float realMapWight = (curAspect == EScreenAspect.is4X3 ? 0.73f : 0.63f) - ((!canChange || !NewMiniMapMgr.Instance.IsOpenRealMiniMap) ? 0.0f : 0.3f);
        float realMapRealWight = Screen.width * (1 - realMapWight);
        float realMapRealHeight = 1 - realMapWight;
        float x = realMapRealWight / Screen.height;
        float y = 1 - realMapRealWight / Screen.height;
        // On notched screens the map's top is lowered from 1 to a fixed fraction, a different one
        // when IsIphoneX is also set.
        if (IsIphoneX && HasNotch)
        {
            y = 0.9441708f - realMapRealWight / Screen.height;
        }
        else if (HasNotch)
        {
            y = 0.94949496f - realMapRealWight / Screen.height;
        }
        Rect realMap = new Rect(realMapWight, y, realMapRealHeight, x);
        return realMap;
    }
    //获取主相机显示范围
    public static Rect GetMainCameraRect()
    {
        // Full-screen viewport, except that with a notch the height is cut to a fixed fraction
        // while the origin stays at (0, 0).
        float _screenX = 0.0f;
        float _screenY = 0.0f;
        float _screenWidth = 1.0f;
        float _screenHeight = 1.0f;
        if (HasNotch)
        {
            _screenHeight = 0.95310247f;
        }
        Rect mapRect = new Rect(_screenX, _screenY, _screenWidth, _screenHeight);
        return mapRect;
    }

    /// <summary>
    /// Pixel offset of the minimap coordinate system: curPix, a fixed share of screen height,
    /// divided by the ratio of the closed map width to the current one. Closed, the ratio is 1 and
    /// the offset is curPix; open in the 0.63 branch, the ratio is 0.37 / 0.67 ≈ 0.552, giving
    /// about 1.81 × curPix.
    /// </summary>
    public static float GetUiMapArrowOffPos()
    {
        //minimap位于屏幕高度的 1.85% 处
        float curPix = 0.018485915f * Screen.height;
        EScreenAspect curAspect = GetCurCamAspect();
        float realMapWight = curAspect == EScreenAspect.is4X3 ? 0.73f : 0.63f;
        float expendPix = !NewMiniMapMgr.Instance.IsOpenRealMiniMap ? 0.0f : 0.3f;
        float ratio = (1 - realMapWight) / (1 - (realMapWight - expendPix));
        //小地图的坐标系整体偏移
        float totalOffset = curPix / ratio;
        return totalOffset;
    }

    /// <summary>
    /// Minimap size in pixels, always taken with canChange true so it follows the open or closed
    /// state.
    /// </summary>
    public static Vector2 GetRealMiniMapCanvasArrowSize()
    {
        Rect map = GetRealMiniMapRect(true);
        Vector2 size = new Vector2(map.width * Screen.width, map.height * Screen.height);
        return size;
    }

    /// <summary>
    /// Rect.top is yMin, so top + height is the map's top edge, and the result is minus the pixel
    /// gap between that edge and the screen top. Without a notch y is 1 − height, so the offset is
    /// 0.
    /// </summary>
    public static Vector2 GetRealMiniMapCanvasRectPos()
    {
        Rect map = GetRealMiniMapRect(true);
        float offset = -Screen.height * (1 - (map.top + map.height));
        return new Vector2(0, offset);
    }


    //深度遍历寻找子物体
    public static void TraverseFindAllChildObj(Transform root, string name, ref List<Transform> children)
    {
        // Collects matches at every depth: root.Find checks root's children, or a path below root,
        // and then each child is searched the same way. children must be non-null, and results are
        // appended without clearing it.
        Transform ret = root.Find(name);
        if (ret != null)
        {
            children.Add(ret);
        }
        foreach (Transform child in root)
        {
            TraverseFindAllChildObj(child, name, ref children);
        }
    }
    /// <summary>
    /// Walks backwards by index. Destroy takes effect at the end of the frame, so the children are
    /// still present and counted until then.
    /// </summary>
    public static void DeleteAllChildren(GameObject root)
    {
        if (!root)
        {
            return;
        }
        Transform rootTrans = root.transform;
        int num = rootTrans.childCount;
        for (int i = num - 1; i >= 0; i--)
        {
            Transform child = rootTrans.GetChild(i);
            Destroy(child.gameObject);
        }
    }
    /// <summary>
    /// Checks root's direct children through Find before descending, then searches depth-first in
    /// child order and returns the first hit, or null. root itself is never compared.
    /// </summary>
    public static Transform TraverseFindChildObj(Transform root, string name)
    {
        Transform ret = root.Find(name);
        if (ret != null)
        {
            return ret;
        }
        foreach (Transform child in root)
        {
            Transform obj = TraverseFindChildObj(child, name);
            if (obj != null)
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// GameObject wrapper over TraverseFindChildObj; returns null for a null root or when nothing
    /// matches.
    /// </summary>
    public static GameObject TraverseFindInChildObj(GameObject root, string name)
    {
        if (root == null)
            return null;
        Transform subTrans = TraverseFindChildObj(root.transform, name);
        if (subTrans)
            return subTrans.gameObject;
        else
            return null;
    }

    /// <summary>
    /// Substring match, depth-first pre-order: each child is tested before its own subtree, and
    /// root itself is not tested. 'Gun' matches a child named 'Gun_01' or 'BigGun'.
    /// </summary>
    public static Transform TraverseFindChildObjByName(Transform root, string name)
    {
        foreach (Transform child in root)
        {
            if (child.name.Contains(name))
            {
                return child;
            }
            Transform trans = TraverseFindChildObjByName(child, name);
            if (trans)
            {
                return trans;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks only at root's direct children and matches by prefix; the first in child order wins.
    /// </summary>
    public static GameObject FindResRootObject(Transform root, string name)
    {
        foreach (Transform child in root)
        {
            if (child.name.StartsWith(name))
                return child.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Swaps org for newMat on descendants only, skipping trans itself, and compares sharedMaterial
    /// by reference. Objects with a ParticleSystem keep org. Setting sharedMaterial changes the
    /// shared slot, without creating a per-renderer material copy.
    /// </summary>
    public static void ReplaceMaterial(Transform trans, Material org, Material newMat)
    {
        foreach (Transform child in trans)
        {
            if (child.renderer != null && child.renderer.sharedMaterial != null
                    && child.renderer.sharedMaterial == org && child.particleSystem == null)
            {
                child.renderer.sharedMaterial = newMat;
            }
            ReplaceMaterial(child, org, newMat);
        }
    }



    /// <summary>
    /// Walks up the ancestors, not root itself, and returns the first whose name contains name, or
    /// null once the top is reached.
    /// </summary>
    public static Transform TraverseFindInParent(Transform root, string name)
    {
        while (true)
        {
            if (root.parent == null)
            {
                return null;
            }
            if (root.parent.name.Contains(name))
            {
                return root.parent;
            }
            root = root.parent;
        }
    }

    /// <summary>
    /// comp is nulled first so the out parameter is always assigned; the check uses Unity's
    /// overloaded null comparison, so a destroyed component also counts as missing.
    /// </summary>
    public static bool TryGetComponent<T>(Transform trans, out T comp) where T : Component
    {
        comp = null;
        if (trans == null)
        {
            return false;
        }
        comp = trans.GetComponent<T>();
        bool ret = comp != null;
        return ret;
    }

    public static bool TryGetComponent<T>(GameObject go, out T comp) where T : Component
    {
        comp = null;
        if (go == null)
        {
            return false;
        }
        comp = go.GetComponent<T>();
        bool ret = comp != null;
        return ret;
    }
    //通过反射从xml读取字段值到对象
    public static void SimpleSerial(object obj, string dataPath)
    {
        // Fills fields of obj from XML by reflection. The file needs a /Config root whose children
        // each carry name, type and value attributes; a child with name speed, type float and
        // value 2.5 sets obj.speed to 2.5f. Only types float and int are applied, and any other
        // type is skipped. If the file is missing, the method returns without changes. Parsing
        // uses the current culture.
        string path = null;
        path = dataPath;
        FileInfo file = new FileInfo(path);
        if (!file.Exists)
            return;
        XmlDocument doc = new XmlDocument();
        // With no resolver, DTDs or external entities referenced by the file are not fetched
        // during Load.
        doc.XmlResolver = null;
        doc.Load(path);
        XmlNode root = doc.SelectSingleNode("/Config");
        foreach (XmlNode node in root.ChildNodes)
        {
            string name = node.Attributes["name"].Value;
            string typeName = node.Attributes["type"].Value;
            string value = node.Attributes["value"].Value;
            // GetField without binding flags finds public fields only, and the name must match
            // exactly.
            FieldInfo info = obj.GetType().GetField(name);
            if (typeName == "float")
            {
                info.SetValue(obj, float.Parse(value));
            }
            else if (typeName == "int")
            {
                info.SetValue(obj, int.Parse(value));
            }
        }

    }
    /// <summary>
    /// Writes one triangle's indices into triangles[start..start+2]. The order p1, p2, p3 is kept
    /// only when antiClock is requested and the Y of (v1−v2)×(v1−v3) is positive; otherwise p2 and
    /// p3 are swapped, so antiClock false always writes p1, p3, p2.
    /// </summary>
    public static void AddMeshPointByOrder(Vector3[] vertices, int[] triangles, int p1, int p2, int p3, int start, bool antiClock)
    {
        Vector3 dir = Vector3.Cross(vertices[p1] - vertices[p2], vertices[p1] - vertices[p3]);
        antiClock = antiClock && dir.y > 0;
        if (antiClock)
        {
            triangles[start] = p1;
            triangles[start + 1] = p2;
            triangles[start + 2] = p3;
        }
        else
        {
            triangles[start] = p1;
            triangles[start + 1] = p3;
            triangles[start + 2] = p2;
        }
    }
    /// <summary>
    /// Integer division truncates before the float cast: 12345 gives 12. For negative IDs, C#
    /// division rounds toward zero.
    /// </summary>
    public static int GetAssetMain(int assetID)
    {
        return Mathf.FloorToInt((float)(assetID / 1000));
    }
    /// <summary>
    /// Last two decimal digits: 12345 gives 45.
    /// </summary>
    public static int GetBoatLevel(int assetID)
    {
        return assetID % 100;
    }
    /// <summary>
    /// Compares the asset's main number with constants read from the Lua side; a value that matches
    /// none falls back to gunboat.
    /// </summary>
    public static UVAnimBoatType GetBoatType(int assetID)
    {
        int main = GetAssetMain(assetID);
        if (main == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Gunboat"))
        {
            return UVAnimBoatType.destroyer;
        }
        else if (main == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Submarine"))
        {
            return UVAnimBoatType.submarine;
        }
        else if (main == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Destroyer"))
        {
            return UVAnimBoatType.gunboat;
        }
        else if (main == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Hovercraft"))
        {
            return UVAnimBoatType.aircraft;
        }
        else if (main == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Octopus"))
        {
            return UVAnimBoatType.octopus;
        }
        return UVAnimBoatType.gunboat;
    }

    /// <summary>
    /// Does nothing for null, and skips SetActive when activeSelf already matches.
    /// </summary>
    public static void TrySetAcitve(GameObject obj, bool isActive)
    {
        if (obj == null) return;
        if (obj.activeSelf != isActive)
        {
            obj.SetActive(isActive);
        }
    }

    /// <summary>
    /// Per-axis Mathf.Lerp, so t is clamped to [0, 1] as in Vector3.Lerp.
    /// </summary>
    public static Vector3 Lerp(Vector3 from, Vector3 to, float t)
    {
        Vector3 n = Vector3.zero;
        n.x = Mathf.Lerp(from.x, to.x, t);
        n.y = Mathf.Lerp(from.y, to.y, t);
        n.z = Mathf.Lerp(from.z, to.z, t);
        return n;
    }

    //基于期望角的核心数学计算逻辑块
    public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles)
    {
        Vector3 dir = point - pivot; // get point direction relative to pivot

        dir = Quaternion.Euler(angles) * dir; // rotate it
        point = dir + pivot; // calculate rotated point
        return point; // return it
    }
    #region Log

    /// <summary>
    /// Conditional attribute: calls compile away unless DEBU_LOG is defined. When compiled in,
    /// appends lines such as 'load: frame&lt;120&gt;, time&lt;3.5s&gt;' to timeRecord.txt without
    /// checking isDebugLogFile.
    /// </summary>
    [System.Diagnostics.Conditional("DEBU_LOG")]
    public static void TimeRecord(string msg)
    {
        string s = string.Format("{0}: frame<{1}>, time<{2}s>", msg, Time.frameCount, Time.realtimeSinceStartup);
        WriteLog("timeRecord.txt", s);
    }

    /// <summary>
    /// Also removed unless DEBU_LOG is defined; when present, it still writes nothing unless Awake
    /// found config.txt.
    /// </summary>
    [System.Diagnostics.Conditional("DEBU_LOG")]
    public static void WriteLog(string s)
    {
        if (!isDebugLogFile)
        {
            return;
        }
        WriteLog("unityLog.txt", s);
    }

    /// <summary>
    /// Any exception from Delete is swallowed, so a missing file or bad path is ignored.
    /// </summary>
    public static void ClearLog(string fileName)
    {
        try
        {
            string filename = GameUtils.GetDocPath() + "/" + fileName;
            File.Delete(filename);
        }
        catch { }
    }

    /// <summary>
    /// Opens the file on each call, seeks to its end and writes one line, so lines accumulate
    /// across runs. Neither DEBU_LOG nor isDebugLogFile applies here.
    /// </summary>
    public static void WriteLog(string fileName, string s)
    {
        string filename = GameUtils.GetDocPath() + "/" + fileName;
        FileStream fs = new FileStream(filename, FileMode.Create | FileMode.OpenOrCreate, FileAccess.Write);
        StreamWriter sw = new StreamWriter(fs);
        sw.BaseStream.Seek(0, SeekOrigin.End);
        sw.WriteLine(s);
        sw.Flush();
        fs.Close();
    }

    /// <summary>
    /// Wrapper that compiles away without DEBU_LOG, so debug-only writes to a named file cost
    /// nothing in other builds.
    /// </summary>
    [System.Diagnostics.Conditional("DEBU_LOG")]
    public static void WriteLogDebug(string fileName, string s)
    {
        WriteLog(fileName, s);
    }

    /// <summary>
    /// Appends one tab-separated row ending in a newline under the project's MapEditor/Logs folder,
    /// which must already exist. Values 1, "a", 2.5 give 1, tab, a, tab, 2.5, newline. Each value
    /// is written with ToString, and an empty array writes nothing.
    /// </summary>
    public static void WriteCSVLine(string fileName, params object[] value)
    {
        var filename = UnityEngine.Application.dataPath + "/MapEditor/Logs/" + fileName;
        FileStream fs = new FileStream(filename, FileMode.Create | FileMode.OpenOrCreate, FileAccess.Write);
        StreamWriter sw = new StreamWriter(fs);
        sw.BaseStream.Seek(0, SeekOrigin.End);
        for (int i = 0; i < value.Length; i++)
        {
            sw.Write(value[i].ToString());
            if (i < value.Length - 1)
            {
                sw.Write('\t');
            }
            else if (i == value.Length - 1)
            {
                sw.Write('\n');
            }
        }
        sw.Flush();
        fs.Close();
    }
    #endregion



    //Unity数学库相关
    #region Math

    public struct CLuaSaving
    {
        /// <summary>
        /// Settings read from unity.ini; resolution stays 1 when the file or a valid entry is
        /// missing.
        /// </summary>
        public int resolution;
    }

    /// <summary>
    /// Scans unity.ini for 'Resolution: N'. A line must split on ':' into exactly two parts, so
    /// 'Resolution: 2' sets 2, while 'Resolution:2:3' or a non-integer value is ignored. When
    /// several lines match, the last valid one wins.
    /// </summary>
    public static CLuaSaving LoadLuaSaving()
    {
        CLuaSaving saving;
        saving.resolution = 1;
        string filePath = GameUtils.GetDocPath() + "/"+"unity.ini";

        if (File.Exists(filePath))
        {
            FileStream fs = new FileStream(filePath, FileMode.Open);
            using (StreamReader sr = new StreamReader(fs))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Length > 0)
                    {
                        string[] tokens = line.Split(':');
                        if (tokens.Length == 2)
                        {
                            string token0 = tokens[0].Trim();
                            string token1 = tokens[1].Trim();
                            if (token0 == "Resolution")
                            {
                                int res = 0;
                                bool flag = int.TryParse(token1, out res);
                                if (flag)
                                {
                                    saving.resolution = res;
                                }
                            }
                        }
                    }
                }
            }
            fs.Close();
        }
        return saving;
    }

    /// <summary>
    /// Any exception from the native call is logged with Debug.Log, and an empty string is
    /// returned.
    /// </summary>
    public static string GetDocPath()
    {
        string docPath = string.Empty;
        try
        {
            docPath = GetDeviceInfo("getDocPath");
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        return docPath;
    }

    /// <summary>
    /// Calls the static Java method named by key, returning a string, through AndroidJavaClass;
    /// GetDocPath wraps this call in a try/catch.
    /// </summary>
    public static string GetDeviceInfo(string key)
    {
        AndroidJavaClass dClass = new AndroidJavaClass("com.velrozo.engine.utils.system.DeviceInfo");
        return dClass.CallStatic<string>(key);
    }

    /// <summary>
    /// Shortens CLR type names by plain substring replacement: 'Int32' becomes 'Int' and 'Single'
    /// becomes 'Float'. Because matching is by substring, 'UInt32' becomes 'UInt' and
    /// 'List`1[Int64]' becomes 'List`1[Long]'.
    /// </summary>
    public static string GetTypeStr(string typeName)
    {
        string typeStr = typeName;
        typeStr = typeStr.Replace("Int32", "Int");
        typeStr = typeStr.Replace("Int64", "Long");
        typeStr = typeStr.Replace("Boolean", "Bool");
        typeStr = typeStr.Replace("Single", "Float");
        return typeStr;
    }

    public static string ConverCharArrayToUnicode(string str)
    {
        return str;
    }


    /// <summary>
    /// Solves for t in linePoint + t·lineVec on the plane: t = dot(planePoint − linePoint, n) /
    /// dot(lineVec, n), then steps t along the normalized lineVec, so lineVec is expected to be
    /// unit length. Example: linePoint (0,5,0), lineVec (0,−1,0), normal (0,1,0) and planePoint at
    /// the origin give t = −5/−1 = 5 and intersection (0,0,0). A line parallel to the plane returns
    /// false with intersection zero.
    /// </summary>
    public static bool LinePlaneIntersection(out Vector3 intersection, Vector3 linePoint, Vector3 lineVec, Vector3 planeNormal, Vector3 planePoint)
    {
        intersection = Vector3.zero;
        double length;
        double dotNumerator;
        double dotDenominator;
        Vector3 vector;

        //calculate the distance between the linePoint and the line-plane intersection point
        dotNumerator = Vector3.Dot((planePoint - linePoint), planeNormal);
        dotDenominator = Vector3.Dot(lineVec, planeNormal);

        if (dotDenominator != 0.0f)
        {
            length = dotNumerator / dotDenominator;

            vector = SetVectorLength(lineVec, length);

            //calculate the coordinates of the line-plane intersection point
            intersection = linePoint + vector;

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Normalizes and then scales in double; a zero vector normalizes to zero, so the result is
    /// zero.
    /// </summary>
    public static Vector3 SetVectorLength(Vector3 vector, double size)
    {
        var vectorNormalized = Vector3.Normalize(vector);
        double a = vectorNormalized.x * size;
        double b = vectorNormalized.y * size;
        double c = vectorNormalized.z*size;
        return new Vector3((float)a, (float)b,(float)c);
    }

    /// <summary>
    /// Products are formed in double to reduce float rounding.
    /// </summary>
    public static double Dot(Vector3 a, Vector3 b)
    {
        return (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z;
    }

    /// <summary>
    /// The sum of squares is in double, but the square root is taken in float.
    /// </summary>
    public static double Magnitude(Vector3 a)
    {
        return Mathf.Sqrt((float)((double)a.x * a.x + (double)a.y * a.y + (double)a.z * a.z));
    }

    /// <summary>
    /// Divides by Magnitude, so a zero vector gives NaN components.
    /// </summary>
    public static Vector3 Normalize(Vector3 a)
    {
        double magnitude = Magnitude(a);
        return new Vector3((float)(a.x/ magnitude), (float) (a.y / magnitude),
            (float) (a.z / magnitude));
    }

    /// <summary>
    /// NormalX, NormalY and NormalZ each drop one axis's component and turn the remaining pair by
    /// 90° within that plane: NormalY maps (1,0,0) to (0,0,−1). The dot product with the input is
    /// always zero.
    /// </summary>
    public static Vector3 NormalX(Vector3 a)
    {
        return new Vector3(0, a.z, -a.y);
    }
    public static Vector3 NormalY(Vector3 a)
    {
        return new Vector3(a.z, 0, -a.x);
    }
    public static Vector3 NormalZ(Vector3 a)
    {
        return new Vector3(a.y, -a.x, 0);
    }

    /// <summary>
    /// Separating-axis test on one axis: both vertex sets are projected onto axis and their
    /// intervals compared. They are apart when twice the distance between the midpoints exceeds the
    /// sum of the lengths: A on [0,2] and B on [3,4] give |3+4−0−2| = 5 &gt; 2+1 = 3, so they are
    /// separated. Touching intervals count as overlapping.
    /// </summary>
    private static bool AxisSeparatePolygons(Vector3 axis, Vector3[] polygonA, Vector3[] polygonB)
    {
        float minA = float.MaxValue;// infinity;
        float maxA = float.MinValue;//-infinity;
        int i, n;
        for (i = 0, n = polygonA.Length; i < n; i++)
        {
            float p = axis.x * polygonA[i].x + axis.y * polygonA[i].y + axis.z * polygonA[i].z;

            if (minA > p) { minA = p; }
            if (maxA < p) { maxA = p; }
        }

        float minB = float.MaxValue;// infinity;
        float maxB = float.MinValue;//-infinity;
        for (int ii = 0, nn = polygonB.Length; ii < nn; ii++)
        {
            float p = axis.x * polygonB[ii].x + axis.y * polygonB[ii].y + axis.z * polygonB[ii].z;

            if (minB > p) { minB = p; }
            if (maxB < p) { maxB = p; }
        }

        if (Mathf.Abs(minB + maxB - minA - maxA) > ((maxA - minA) + (maxB - minB)))
            return true;

        return false;
    }

    /// <summary>
    /// Uses the XZ perpendicular (z, 0, −x) of the edge from beginPt to endPt, normalized, as the
    /// axis.
    /// </summary>
    private static bool AxisSeparatePolygons(Vector3 beginPt, Vector3 endPt, Vector3[] polygonA, Vector3[] polygonB)
    {
        Vector3 unitVector = endPt - beginPt;
        Vector3 normalized;
        bool isSeparate;

        Vector3 v3 = new Vector3(unitVector.z, 0, -unitVector.x);
        normalized = v3.normalized;
        isSeparate = AxisSeparatePolygons(normalized, polygonA, polygonB);

        return isSeparate;
    }

    /// <summary>
    /// Separating-axis test on the XZ plane: edge normals of both polygons are tried as axes, and
    /// the first separating one returns false; the result is true only when none separates. The
    /// closing edge from the last vertex back to the first is tested only with more than two
    /// vertices, so a two-point array acts as a single segment, and arrays with fewer than two
    /// points contribute no axes.
    /// </summary>
    public static bool Intersect(Vector3[] polygonA, Vector3[] polygonB)
    {
        int len = polygonA.Length;//基石数量
        if (len > 2)
            if (AxisSeparatePolygons(polygonA[0], polygonA[len - 1], polygonA, polygonB))
            {
                return false;
            }
        int i;
        Vector3 unitVector;
        Vector3 v3;
        Vector3 normalized;
        for (i = 0; i < len - 1; i++)
        {
            unitVector = polygonA[i + 1] - polygonA[i];
            
            v3 = new Vector3(unitVector.z, 0, -unitVector.x);
            normalized = v3.normalized;
            if (AxisSeparatePolygons(normalized, polygonA, polygonB))
            {
                return false;
            }
        }
        int len2 = polygonB.Length;
        if (len2 > 2)
            if (AxisSeparatePolygons(polygonB[0], polygonB[len2 - 1], polygonA, polygonB))
            {
                return false;
            }
        int j;
        Vector3 unitVector2;
        Vector3 v32;
        Vector3 normalized2;
        for (j = 0; j < len2 - 1; j++)
        {
            unitVector2 = polygonB[j + 1] - polygonB[j];
            v32= new Vector3(unitVector2.z, 0, -unitVector2.x);
            normalized2 = v32.normalized;
            if (AxisSeparatePolygons(normalized2, polygonA, polygonB))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same test using each CPolygon's precomputed edge normals; a polygon whose edges are null
    /// counts as not intersecting.
    /// </summary>
    public static bool Intersect(CPolygon polygonA, CPolygon polygonB)
    {
        if (polygonA.edges == null || polygonB.edges == null)
        {
            return false;
        }
        for (int i = 0, n = polygonA.edges.Length; i < n; i++)
        {
            if (AxisSeparatePolygons(polygonA.edges[i].normal, polygonA.vertices, polygonB.vertices))
            {
                return false;
            }
        }
        for (int j = 0, m = polygonB.edges.Length; j < m; j++)
        {
            if (AxisSeparatePolygons(polygonB.edges[j].normal, polygonA.vertices, polygonB.vertices))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Compares the polygon's interval with the circle's interval [c − r, c + r] on the axis, using
    /// the midpoint rule of AxisSeparatePolygons; axis should be unit length so the radius is in
    /// the same units as the projections.
    /// </summary>
    public static bool AxisSeparatePolygonAndCircle(Vector3 axis, Vector3[] polygon, Vector3 center, float radius)
    {
        float minA = float.MaxValue;// infinity;
        float maxA = float.MinValue;//-infinity;

        float t = 0;
        for (int i = 0, n = polygon.Length; i < n; i++)
        {
            t = Vector3.Dot(axis, polygon[i]);
            if (minA > t)
            {
                minA = t;
            }
            if (maxA < t)
            {
                maxA = t;
            }
        }

        t = Vector3.Dot(axis, center);
        float minB = t - radius;
        float maxB = t + radius;

        if (Mathf.Abs(minB + maxB - minA - maxA) > ((maxA - minA) + (maxB - minB)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Distance from point to the infinite line through the two points, by Pythagoras: the squared
    /// length of the offset minus the squared length of its projection. Point (3,4,0) against a
    /// line along X gives √(25 − 9) = 4.
    /// </summary>
    public static float DisPoint2Line(Vector3 point, Vector3 linePoint1, Vector3 linePoint2)
    {
        Vector3 startPoint = point - linePoint1;
        Vector3 endPoint = linePoint2 - linePoint1;
        Vector3 projectPoint = Vector3.Project(startPoint, endPoint);
        float dis = Mathf.Sqrt(Mathf.Pow(Vector3.Magnitude(startPoint), 2) - Mathf.Pow(Vector3.Magnitude(projectPoint), 2));
        return dis;
    }

    /// <summary>
    /// A two-point array goes to the segment test; otherwise every edge, including the closing one
    /// through the modulo, supplies an XZ normal from NormalY as a candidate axis.
    /// </summary>
    public static bool Intersect(Vector3[] polygon, Vector3 center, float radius)
    {
        if (polygon.Length==2)
        {
            bool isintersect = Intersect(polygon[0], polygon[1], center,radius);
            return isintersect;
        }
        for (int i = 0, n = polygon.Length; i < n; i++)
        {
            Vector3 unitVector = polygon[(i + 1) % n] - polygon[i];
            Vector3 normalized = NormalY(unitVector).normalized;
            if (AxisSeparatePolygonAndCircle(normalized, polygon, center, radius))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// CPolygon variant using precomputed edge normals; null edges mean no intersection.
    /// </summary>
    public static bool Intersect(CPolygon polygon, Vector3 center, float radius)
    {
        if (polygon.edges == null)
        {
            return false;
        }
        for (int i = 0, n = polygon.edges.Length; i < n; i++)
        {
            if (AxisSeparatePolygonAndCircle(polygon.edges[i].normal, polygon.vertices, center, radius))
            {
                return false;
            }
        }
        return true;
    }

    //是否和圆相交
    public static bool Intersect(Vector3 begin, Vector3 end, Vector3 center, float radius)
    {
        // Works with squared distances, so no square roots are needed. An endpoint inside the
        // circle is a hit; otherwise the centre is projected to begin + alpha·(end − begin), which
        // hits only if that foot lies within the radius and strictly between the ends. Example:
        // begin (0,0,0), end (10,0,0), centre (5,0,3), r 4: both ends are at 34 > 16, alpha is
        // 0.5, and the foot (5,0,0) is at 9 ≤ 16, so true.
        float radiusSqared = radius * radius;
        Vector3 startToCenter = center - begin;
        float startCenterDistSqr = startToCenter.sqrMagnitude;
        if (startCenterDistSqr <= radiusSqared)
        {
            return true;
        }
        // Also keeps the later division by baseDest.sqrMagnitude from seeing zero.
        if (begin == end)
        {
            return false;	// if baseA and baseB coincide, assume there is no intersection, even if point is within single width of the baseline position
        }

        Vector3 endToCenter = center - end;
        float endCenterDistSqr = endToCenter.sqrMagnitude;
        if (endCenterDistSqr <= radiusSqared)
        {
            return true;
        }
        Vector3 baseDest = end - begin;
        float alpha = Vector3.Dot(startToCenter, baseDest) / baseDest.sqrMagnitude;

        Vector3 b = begin + alpha * baseDest;
        if (((center - b).sqrMagnitude <= radiusSqared) && (alpha > 0) && (alpha < 1))
        {
            return true;
        }
        return false;
    }

    /// <summary>  
    /// 判断一个点是否在一个多边形区域内
    /// </summary>  
    /// <param name="pt"></param>  
    /// <param name="polygon">多边形的顶点</param>  
    /// <returns></returns>  
    public static bool IsPointInPolygon(Vector2 pt, Vector2[] polygon)
    {
        // Ray-casting parity test: each edge (j, i), with j trailing i and starting at the last
        // vertex so the closing edge is included, flips the result when it crosses the horizontal
        // ray to the right of pt. The y-straddle check comes first, so the division never sees two
        // equal y values. Fewer than three vertices returns false.
        if (polygon == null || polygon.Length < 3)
        {
            return false;
        }

        int i, j;
        bool isInPolygon = false;
        int countPoint = polygon.Length;

        for (i = 0, j = countPoint - 1; i < countPoint; j = i++)
        {
            Vector2 tempPoint = polygon[i];
            Vector2 otherPoint = polygon[j];

            if (((tempPoint.y > pt.y) != (otherPoint.y > pt.y)) && (pt.x < (otherPoint.x - tempPoint.x) * (pt.y - tempPoint.y) / (otherPoint.y - tempPoint.y) + tempPoint.x))
            {
                isInPolygon = !isInPolygon;
            }
        }
        return isInPolygon;
    }

    /// <summary>
    /// endTime is in milliseconds, like ServerTimeMSec, and the remainder is truncated to whole
    /// seconds. An end time of zero or less, or one already passed, shows 00:00:00.
    /// </summary>
    public static string GetLeftTime(double endTime)
    {
        string time = string.Empty;
        double serverTime = ServerTimeMSec;
        if (endTime > 0.0 && serverTime <= endTime)
        {
            int leftTime = (int)((endTime - serverTime) / 1000);
            time = formatTimeStringWithDay(leftTime);
        }
        else
        {
            time = formatTimeStringWithDay(0);
        }

        return time;
    }

    /// <summary>
    /// Splits seconds into days, hours, minutes and seconds: 93784 gives 4 s, 3 min, 2 h and 1 day,
    /// shown as 1, the localized day text, then 02:03:04. Under a day, only hours, minutes and
    /// seconds appear; negative input returns 00:00:00.
    /// </summary>
    public static string formatTimeStringWithDay(int time)
    {
        string t = "00:00:00";
        if (time < 0)
        {
            return t;
        }

        int sec = time % 60;
        time = time / 60;
        int min = time % 60;
        time = time / 60;
        int hour = time % 24;
        time = time / 24;
        int day = time;
        if (day > 0)
        {
            t = day + InvokeLua.Instance.GetGameText("LC_COMMON_ALL_TEXT_UNIT_TIME_DAY") + string.Format("{0:00}", hour) + ":" + string.Format("{0:00}", min) + ":" + string.Format("{0:00}", sec);
        }
        else
        {
            t = string.Format("{0:00}", hour) + ":" + string.Format("{0:00}", min) + ":" + string.Format("{0:00}", sec);
        }

        return t;
    }

    #endregion

    #region editor
    public static void SaveToPrefab(GameObject prefabInstance)
    {
    }
    #endregion
    #region 碰撞检测
    //Utils

    public static bool isConvex(Vector3 v, Vector3 vP, Vector3 vN)
    {
        // Turn test on the XZ plane using the Y of the cross product of the incoming and outgoing
        // edges; which sign means convex depends on winding, so vertices must follow one
        // consistent order.
        Vector3 nAV = v - vP;
        Vector3 nVN = vN - v;
        if (Vector3.Cross(nAV, nVN).y > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Drops vertices that match an earlier kept one by Approximately in both x and z, ignoring y,
    /// and keeps first occurrences in order. The list returned is the shared static
    /// filterdVertices, cleared on every call, so a caller that keeps it must copy it before the
    /// next call.
    /// </summary>
    public static List<Vector3> VerticesFilter(List<Vector3> vertices)
    {
        filterdVertices.Clear();
        if (vertices.Count > 0)
        {
            filterdVertices.Add(vertices[0]);
            for (var i = 1; i < vertices.Count; ++i)
            {
                var isSame = false;
                for (int j = 0, m = filterdVertices.Count; j < m; ++j)
                {
                    Vector3 tempV3 = filterdVertices[j];
                    if (GameUtils.Approximately(tempV3.x, vertices[i].x))
                    {
                        if (GameUtils.Approximately(tempV3.z, vertices[i].z))
                        {
                            isSame = true;
                            break;
                        }
                    }
                }
                if (!isSame)
                {
                    filterdVertices.Add(vertices[i]);
                }
            }
        }
        return filterdVertices;
    }

    /// <summary>
    /// Backing list reused by VerticesFilter.
    /// </summary>
    static List<Vector3> filterdVertices = new List<Vector3>();
    /// <summary>
    /// Per-vertex data for insetting a polygon: the corner bisector, and a factor that turns an
    /// edge offset into a distance along that bisector.
    /// </summary>
    public struct Vertex
    {
        public Vector3 v; //顶点位置
        public Vector3 pM;//法向量
        public float div;//长宽系数
        public bool isConvex;//是否是凸点
        public bool isParallel;//是否平行
        public Vector3 nAN;//相对v  指向下个点vn的单位向量
        public Vector3 nAP;//相对v  指向上个点vp的单位向量
        /// <summary>
        /// pM = nAN + nAP points along the corner bisector. div is the sine of half the corner
        /// angle, signed by the cross of the two edge directions; moving the vertex by w / div
        /// along the normalized bisector shifts both adjacent edges by w. A right angle gives div ≈
        /// 0.707, so w = 1 moves the vertex about 1.414. This cross has the same sign as the one in
        /// isConvex, so convex vertices get a positive div.
        /// </summary>
        public Vertex(Vector3 va, Vector3 vp, Vector3 vn)
        {
            v = va;
            nAN = (vn - va).normalized;
            nAP = (vp - va).normalized;
            pM = nAN + nAP;
            Vector3 re = Vector3.Cross(nAN, nAP);
            float angle = Vector3.Angle(nAP, nAN) / 2;
            float angle2 = Mathf.PI / 180 * angle;
            div = (Mathf.Sin(angle2) * Mathf.Sign(re.y));
            isConvex = GameUtils.isConvex(va, vp, vn);
            isParallel = IsParallel(va, vp, vn);
        }
        /// <summary>
        /// Unsigned angle at va, in degrees, between the edges to vn and vp.
        /// </summary>
        public static float GetAngle(Vector3 va, Vector3 vp, Vector3 vn)
        {
            Vector3 nAV = vn - va;
            Vector3 nVN = vp - va;
            float angle = Vector3.Angle(nVN, nAV);
            return angle;
        }
        /// <summary>
        /// Uses Unity's Vector3 equality, which has a small tolerance, so nearly collinear
        /// neighbours also count as parallel.
        /// </summary>
        public static bool IsParallel(Vector3 va, Vector3 vp, Vector3 vn)
        {
            Vector3 nAV = vn - va;
            Vector3 nVN = vp - va;
            Vector3 norVec = Vector3.Cross(nAV,nVN);
            bool isP = (norVec == Vector3.zero);
            return isP;
        }

        public static bool IsConvex(Vector3 va, Vector3 vp, Vector3 vn)
        {
           return GameUtils.isConvex(va,vp,vn);
        }
    }
    /// <summary>
    /// Closed ring of Vertex entries; neighbours wrap around, so vertex 0 uses the last point as
    /// its previous one.
    /// </summary>
    public struct Polygon
    {
        public List<Vertex> vertices;
        public Polygon(int capacity)
        {
            vertices = new List<Vertex>(capacity);
        }
        public Polygon(Vector3[] verts)
        {
            vertices = new List<Vertex>(verts.Length);
            SetVertices(verts);
        }
        public Polygon(List<Vector3> verts)
        {
            vertices = new List<Vertex>(verts.Count);
            SetVertices(verts);
        }

        /// <summary>
        /// Rebuilds every entry in the existing list. With two points each vertex is both
        /// neighbours of the other, and a single point is its own neighbour on both sides.
        /// </summary>
        public void SetVertices(Vector3[] verts)
        {
            vertices.Clear();
            for (int i = 0, n = verts.Length; i < n; i++)
            {
                Vertex vtx = new Vertex(verts[i], verts[(i - 1 + n) % n], verts[(i + 1) % n]);
                vertices.Add(vtx);
            }
        }

        public void SetVertices(List<Vector3> verts)
        {
            vertices.Clear();
            for (int i = 0, n = verts.Count; i < n; i++)
            {
                Vertex vtx = new Vertex(verts[i], verts[(i - 1 + n) % n], verts[(i + 1) % n]);
                vertices.Add(vtx);
            }
        }
    }
    
    /// <summary>
    /// For every convex vertex, intersects its bisector line with each neighbour's; the distance to
    /// a meeting point times div is the inset width at which those bisectors meet and the edge
    /// between them shrinks to a point. When both neighbours meet it, the nearer one is used, and
    /// when neither does, nothing is added. Widths within Approximately of an existing key are
    /// dropped, and SortedList keeps keys ascending, so GetKey(0) is the earliest collapse.
    /// </summary>
    static SortedList GenFadeOffList(Polygon myPolygon)
    {
        SortedList fadeOffList = new SortedList();
        for (var i = 0; i < myPolygon.vertices.Count; i++)
        {
            var vertex = myPolygon.vertices[i];
            if (vertex.isConvex)
            {
                var myOri = vertex.v;
                var myPm = vertex.pM;

                var vertex0 = myPolygon.vertices[(i - 1 + myPolygon.vertices.Count) % myPolygon.vertices.Count];
                var ori0 = vertex0.v;
                var pm0 = vertex0.pM;

                var vertex1 = myPolygon.vertices[(i + 1) % myPolygon.vertices.Count];
                var ori1 = vertex1.v;
                var pm1 = vertex1.pM;
                Vector3 point;
                var linesCross0 = JudgeLineIntersect(myOri, myOri + myPm,
                    ori0, ori0 + pm0, out point);
                Vector3 point1;
                var linesCross1 = JudgeLineIntersect(myOri, myOri + myPm,
                    ori1, ori1 + pm1, out point1);
                if (linesCross0 == LineIntersectType.Intersect && linesCross1 == LineIntersectType.Intersect)
                {
                    var len0 = Vector3.Distance(myOri, point);
                    var len1 = Vector3.Distance(myOri, point1);
                    var k = Mathf.Min(len0, len1) * vertex.div;
                    var key = false;
                    for (var j = 0; j < fadeOffList.Count; ++j)
                    {
                        if (GameUtils.Approximately(k, (float)fadeOffList.GetKey(j)))
                        {
                            key = true;
                            break;
                        }
                    }
                    if (!key)
                    {
                        fadeOffList.Add(k, k);
                    }
                }
                else if (linesCross0 == LineIntersectType.Intersect && linesCross1 != LineIntersectType.Intersect)
                {
                    var len0 = Vector3.Distance(myOri, point);
                    var k = len0 * vertex.div;
                    var key = false;
                    for (var j = 0; j < fadeOffList.Count; ++j)
                    {
                        if (GameUtils.Approximately(k, (float)fadeOffList.GetKey(j)))
                        {
                            key = true;
                            break;
                        }
                    }
                    if (!key)
                    {
                        fadeOffList.Add(k, k);
                    }
                }
                else if (linesCross0 != LineIntersectType.Intersect && linesCross1 == LineIntersectType.Intersect)
                {
                    var len1 = Vector3.Distance(myOri, point1);

                    var k = len1 * vertex.div;
                    var key = false;
                    for (var j = 0; j < fadeOffList.Count; ++j)
                    {
                        if (GameUtils.Approximately(k, (float)fadeOffList.GetKey(j)))
                        {
                            key = true;
                            break;
                        }
                    }
                    if (!key)
                    {
                        fadeOffList.Add(k, k);
                    }
                }
            }
        }
        return fadeOffList;
    }

    /// <summary>
    /// True when the requested width passes the earliest collapse width, compared by absolute
    /// value; an empty list means no collapse.
    /// </summary>
    public static bool IsNeedFadeEdge(SortedList fadeOffList, float width)
    {
        if (fadeOffList.Count > 0 && Mathf.Abs(width) > Mathf.Abs((float)fadeOffList.GetKey(0)))
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    /// <summary>
    /// Returns the values of GetVerticesOffsetDic as an array, one inset position per input vertex.
    /// </summary>
    public static Vector3[] GetVerticesOffset(Vector3[] vertices, float width)
    {
        var vtxInnerDic = GetVerticesOffsetDic(vertices, width);
        var vtxInner = new List<Vector3>();
        foreach (Vector3 offsetPoint in vtxInnerDic.Values)
        {
            vtxInner.Add(offsetPoint);
        }
        return vtxInner.ToArray();
    }

    /// <summary>
    /// Equality through Unity's Vector3 == operator, used as the comparer of the offset
    /// dictionaries.
    /// </summary>
    public struct Vector3Comparer : IEqualityComparer<Vector3>
    {
        public bool Equals(Vector3 x, Vector3 y)
        {
            return x == y;
        }
        public int GetHashCode(Vector3 obj)
        {
            return obj.GetHashCode();
        }
    }

    public struct Vector2Comparer : IEqualityComparer<Vector2>
    {
        public bool Equals(Vector2 x, Vector2 y)
        {
            return x == y;
        }
        public int GetHashCode(Vector2 obj)
        {
            return obj.GetHashCode();
        }
    }

    /// <summary>
    /// Shared working state of GetVerticesOffsetDic: voffdic maps each original vertex to its
    /// current inset position and is the dictionary returned, while myPolygon holds the working
    /// ring. Both are cleared and refilled on every call.
    /// </summary>
    static Dictionary<Vector3, Vector3> voffdic = new Dictionary<Vector3, Vector3>(new Vector3Comparer());
    static Polygon myPolygon = new Polygon(32);
    /// <summary>
    /// Insets a polygon by width in stages. While width passes the next collapse width k, every
    /// vertex moves by k / div along its bisector, width drops by k, merged vertices are filtered
    /// out, and the collapse list is recomputed; the leftover width is applied at the end. Input
    /// vertices must be distinct, since each becomes a dictionary key.
    /// </summary>
    public static Dictionary<Vector3, Vector3> GetVerticesOffsetDic(Vector3[] vertices, float width)
    {
        // Every input vertex first maps to itself; each stage then replaces its mapping with the
        // moved position.
        voffdic.Clear();
        for (var i = 0; i < vertices.Length; ++i)
        {
            voffdic.Add(vertices[i], vertices[i]);
        }
        myPolygon.SetVertices(vertices);
        var fadeOffList = GenFadeOffList(myPolygon);

        var myVertices = new List<Vector3>();
        var temvof = new Dictionary<Vector3, Vector3>(new Vector3Comparer());
        // Works on a copy, so the caller's array is not changed.
        var vertices2 = new List<Vector3>(vertices);
        // Example: width 5 with the first collapse at k = 2 runs one stage of 2 and rebuilds; if
        // the next key is then 4, the remaining 3 is applied in the final pass.
        while (GameUtils.IsNeedFadeEdge(fadeOffList, width))
        {
            //最小偏移距离
            var k = (float)fadeOffList.GetKey(0);
            width -= k;
            myVertices.Clear();
            temvof.Clear();
            for (var i = 0; i < vertices2.Count; i++)
            {
                // myPolygon was built from vertices2, so index i is valid in both.
                var vertex = myPolygon.vertices[i];
                var del = k / vertex.div;
                var newV = vertex.v + vertex.pM.normalized * del;
                myVertices.Add(newV);
                // Each original vertex whose mapped position matches this vertex in x and z
                // follows it; temvof keeps only the first assignment, so an original vertex
                // matching several merged ones moves with the first.
                foreach (Vector3 offsetPoint in voffdic.Keys)
                {
                    var default_offset = voffdic[offsetPoint];
                    if (GameUtils.Approximately(default_offset.x, vertex.v.x)
                        && GameUtils.Approximately(default_offset.z, vertex.v.z)
                        && !temvof.ContainsKey(offsetPoint))
                    {
                        temvof.Add(offsetPoint, newV);
                    }
                }
            }

            // Updates gathered in temvof are applied after the scan, so every match in a stage
            // compares against positions from before that stage.
            var keys = temvof.Keys;
            foreach (var ori in keys)
            {
                voffdic[ori] = temvof[ori];
            }
            vertices2 = VerticesFilter(myVertices);
            myPolygon.SetVertices(vertices2);
            fadeOffList = GenFadeOffList(myPolygon);
        }

        // Final pass: the leftover width, which no longer passes the next collapse, moves each
        // remaining vertex by width / div, and the originals are mapped the same way.
        myVertices.Clear();
        temvof.Clear();
        for (var i = 0; i < vertices2.Count; i++)
        {
            var vertex = myPolygon.vertices[i];
            var del = width / vertex.div;
            var newV = vertex.v + vertex.pM.normalized * del;
            myVertices.Add(newV);

            foreach (Vector3 offsetPoint in voffdic.Keys)
            {
                var default_offset = voffdic[offsetPoint];
                if (GameUtils.Approximately(default_offset.x, vertex.v.x)
                    && GameUtils.Approximately(default_offset.z, vertex.v.z)
                    && !temvof.ContainsKey(offsetPoint))
                {
                    temvof.Add(offsetPoint, newV);

                }
            }
        }

        var keys2 = temvof.Keys;
        foreach (var ori in keys2)
        {

            voffdic[ori] = temvof[ori];
        }

        return voffdic;
    }

    /// <summary>
    /// Coarse comparison: both values need the same ceiling and the same ceiling of ten times their
    /// remainder. 2.34 and 2.31 both give 3 and −6, so true; 2.34 and 2.25 give −6 and −7, so
    /// false. The step is one tenth, not a fixed tolerance around x.
    /// </summary>
    public static bool Approximately(float x, float y)
    {
        int a = Mathf.CeilToInt(x);
        float b = x - a;
        int p = Mathf.CeilToInt(b * 10);
        int c = Mathf.CeilToInt(y);
        float d = y - c;
        int t = Mathf.CeilToInt(d * 10);
        return a == c && p == t;
    }

    //求两个线段的交点用的
    public enum LineIntersectType
    {
        /// <summary>
        /// JudgeLineIntersect returns only these two outcomes.
        /// </summary>
        Parallel = -1,
        Intersect = 1
    }

    /// <summary>
    /// Where the line through a0 and a1 meets the line through b0 and b1, on the XZ plane (the
    /// point takes a0's height). Parallel lines give Parallel and point a0.
    /// </summary>
    public static LineIntersectType JudgeLineIntersect(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1, out Vector3 point)
    {
        // 2D cross product of the two directions; an absolute value below 1e-6 counts as parallel.
        float dax = a1.x - a0.x, daz = a1.z - a0.z;
        float dbx = b1.x - b0.x, dbz = b1.z - b0.z;
        float cross = dax * dbz - daz * dbx;
        if (Mathf.Abs(cross) < 1e-6f)
        {
            point = a0;
            return LineIntersectType.Parallel;
        }
        // Parameter along a: a0 (0,0,0), a1 (1,0,0), b0 (2,0,−1), b1 (2,0,1) give cross 2, t =
        // (2·2 − (−1)·0) / 2 = 2, and point (2,0,0). t is not limited to [0, 1], so these are
        // lines, not segments.
        float t = ((b0.x - a0.x) * dbz - (b0.z - a0.z) * dbx) / cross;
        point = new Vector3(a0.x + dax * t, a0.y, a0.z + daz * t);
        return LineIntersectType.Intersect;
    }
    #endregion

    #region string
    //分离位置和索引 B_63 -> {B,63}
    public static string StripPos(string name)
    {
        // The greedy (.*) keeps everything before the last underscore that is followed only by
        // digits: 'A_B_7' gives 'A_B'. Names without such a suffix, or with an empty prefix such
        // as '_5', come back unchanged. A new Regex is built on every call.
        var reg = new System.Text.RegularExpressions.Regex("^(.*)_(\\d+)$");
        if (reg.IsMatch(name))
        {
            var match = reg.Match(name);
            if (match.Groups[1].Value.Length > 0 && match.Groups[2].Value.Length > 0)
            {
                var toe = match.Groups[1].Value;
                var re12 = match.Groups[2].Value;
                return toe;
            }
        }
        return name;
    }
    #endregion
    #region 界面布局适配

    //根据当前屏幕的分辨率获取相机比例
    public static EScreenAspect GetCurCamAspect()
    {
        // Compares height/width with midpoints between the reference ratios 1136/640 ≈ 1.775,
        // 1280/640 = 2.0 and 1024/768 ≈ 1.333: above ≈ 1.8875 is 2:1, below ≈ 1.554 is 4:3, and
        // anything else is 16:9. A 1125×2436 screen gives 2.165, so 2:1. Changing RPheight or
        // RPwidth moves both thresholds.
        EScreenAspect aspect = EScreenAspect.is16X9;
        float screenAspect = (float)Screen.height / Screen.width;
        if (screenAspect > (RPheight / RPwidth + RPheight_2X1 / RPwidth_2X1) / 2)
        {
            aspect = EScreenAspect.is2X1;
        }
        else if (screenAspect < (RPheight / RPwidth + RPheight_4X3 / RPwidth_4X3) / 2)
        {
            aspect = EScreenAspect.is4X3;
        }
        else
        {
            aspect = EScreenAspect.is16X9;
        }
        return aspect;
    }

    /// <summary>
    /// Returns the first clip, in the legacy Animation component's enumeration order, that is
    /// playing; an empty string when none is playing or there is no component.
    /// </summary>
    public static string GetCurrentPlayingAnimationClip(GameObject go)
    {
        if (go == null || go.animation == null)
        {
            return string.Empty;
        }
        foreach (AnimationState s in go.animation)
        {
            if (go.animation.IsPlaying(s.name))
            {
                return s.name;
            }
        }
        return string.Empty;
    }
    //大地图相关

    //得到城市范围 val[0]: minX , val[1]: maxX , val[2]: minZ , val[3]: maxZ
    public static float[] GetCityRangeRect(Vector3 citypos, Vector3 habitatPos, MapEditor.IslandSlotDir dir)
    {
        // Bounding box of three areas: the city and port centres reach 20 tiles on each side, and
        // the habitat 12 tiles. The box then grows by 25 tiles on the min sides but only 5 on the
        // max sides, because range is 5 tiles and only the minimum multiplies it by 5.
        Vector3 portPos = GetCityPortPos(citypos, dir);
        float[] vecX = new float[6];
        float[] vecZ = new float[6];
        float fCenter = CityTileConfig.CityTileSide * 40 / 2;
        float fSide = CityTileConfig.CityTileSide * 12 / 2;
        vecX[0] = citypos.x + fCenter;
        vecX[1] = habitatPos.x + (fSide * 2);
        vecX[2] = portPos.x + fCenter;
        vecX[3] = citypos.x - fCenter;
        vecX[4] = habitatPos.x - (fSide * 2);
        vecX[5] = portPos.x - fCenter;
        vecZ[0] = citypos.z + fCenter;
        vecZ[1] = habitatPos.z + (fSide * 2);
        vecZ[2] = portPos.z + fCenter;
        vecZ[3] = citypos.z - fCenter;
        vecZ[4] = habitatPos.z - (fSide * 2);
        vecZ[5] = portPos.z - fCenter;

        float range = CityTileConfig.CityTileSide * 5;
        float minX = Mathf.Min(vecX) - (range * 5);
        float minZ = Mathf.Min(vecZ) - (range * 5);
        float maxX = Mathf.Max(vecX) + range;
        float maxZ = Mathf.Max(vecZ) + range;

        float[] arr = new float[4];
        arr[0] = minX;
        arr[1] = maxX;
        arr[2] = minZ;
        arr[3] = maxZ;

        return arr;

    }

    //颜色转换"60FF17">color
    public static Color HexToColor(string hex,float alpha)
    {
        // Reads the first six characters as RRGGBB with no leading '#': 'FF8000' gives (1, ≈0.502,
        // 0) plus the given alpha. Fewer than six characters or non-hex digits throw.
        byte br = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte bg = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte bb = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        float r = br / 255f;
        float g = bg / 255f;
        float b = bb / 255f;
        return new Color(r, g, b, alpha);
    }

    //得到城市边线函数 参数rec 是范围矩形 传给GetCityRangeLines(GetCityRangeRect(citypos, habitatPos,CityRotate.D270), 0.1f)
    public static Vector3[] GetCityRangeLines(float[] rec,float y)
    {

        // Corners A (minX,minZ), B (maxX,minZ), C (maxX,maxZ) and D (minX,maxZ) at height y,
        // written as the pairs A–B, B–C, C–D and D–A, so each pair is one segment of the outline.
        float x0y0x = rec[0];
        float x0y0z = rec[2];
        float x0y1x = rec[0];
        float x0y1z = rec[3];
        float x1y0x = rec[1];
        float x1y0z = rec[2];
        float x1y1x = rec[1];
        float x1y1z = rec[3];

        Vector3[] points = new Vector3[8];
        Vector3 tmpPointA = new Vector3(x0y0x, y, x0y0z);
        Vector3 tmpPointB = new Vector3(x1y0x, y, x1y0z);
        Vector3 tmpPointC = new Vector3(x1y1x, y, x1y1z);
        Vector3 tmpPointD = new Vector3(x0y1x, y, x0y1z);

        points[0] = tmpPointA;
        points[1] = tmpPointB;
        points[2] = tmpPointB;
        points[3] = tmpPointC;
        points[4] = tmpPointC;
        points[5] = tmpPointD;
        points[6] = tmpPointD;
        points[7] = tmpPointA;

        return points;



    }

    //得到城市传送口坐标 边长60
    public static Vector3 GetCityPortPos(Vector3 citypos, MapEditor.IslandSlotDir dir)
    {

        
        // The port lies 20 tiles from the city centre on the side chosen by dir, at the city's
        // height; a dir outside the switch returns Vector3.zero.
        Vector3 myPortPos = Vector3.zero;
        var _dir = dir;
        switch (_dir)
        {
            case MapEditor.IslandSlotDir.D270:
                myPortPos = new Vector3(citypos.x, citypos.y, citypos.z - CityTileConfig.CityTileSide * 40 / 2);
                break;
            case MapEditor.IslandSlotDir.D180:
                myPortPos = new Vector3(citypos.x - CityTileConfig.CityTileSide * 40 / 2, citypos.y, citypos.z);
                break;
            case MapEditor.IslandSlotDir.D90:
                myPortPos = new Vector3(citypos.x, citypos.y, citypos.z + CityTileConfig.CityTileSide * 40 / 2);
                break;
            case MapEditor.IslandSlotDir.D360:
                myPortPos = new Vector3(citypos.x + CityTileConfig.CityTileSide * 40 / 2, citypos.y, citypos.z);
                break;
        }

        return myPortPos;
    }

    //坐标点是否在地图内 TilePos的坐标以Tile单位为标准
    public static bool IsTileInMap(Vector2 TilePos) {

        // Inclusive band: a coordinate equal to borderLimit, or to its maximum minus borderLimit,
        // is still inside.
        int xMax = WorldMapConfig.xLimitMax;
        int yMax = WorldMapConfig.yLimitMax;
        int limit = WorldMapConfig.borderLimit;
        if (TilePos.x < limit || TilePos.x > xMax - limit || TilePos.y < limit || TilePos.y > yMax - limit)
        {
            return false;
        }

        return true;
    }

    //得到圆角矩形的坐标
    public static List<Vector3> GetRoundRect(Vector3 center,float width,float height,float radius,int slice=8)
    {
        // Four quarter arcs of slice + 1 points each, at height center.y; arc i is centred on
        // qCenters[i] and sweeps from i·90° to (i+1)·90°, so consecutive arcs are joined by
        // straight sides. slice 8 gives 36 points. slice must be positive, and radius should not
        // exceed half the width or height.
        float w = width / 2;
        float h = height / 2;
        float left = center.x - w;
        float right = center.x + w;
        float top = center.y - h;
        float bottom = center.y + h;
        float move_left = left + radius;
        float move_right = right - radius;
        float move_top = top + radius;
        float move_bottom = bottom - radius;
        List<Vector3> points = new List<Vector3>(4 * (slice + 1));
        Vector3[] qCenters = { new Vector3(move_right, center.y, move_bottom), new Vector3(move_left, center.y, move_bottom), new Vector3(move_left, center.y, move_top), new Vector3(move_right, center.y, move_top)};
        float angle = Mathf.PI / 2;
        int qLen = qCenters.Length;
        for (var i = 0; i < qLen; ++i)
        {
            for (var j = 0; j <= slice; ++j)
            {
                float x = qCenters[i].x + radius * Mathf.Cos(angle * (float)j / slice + angle * i);
                float z = qCenters[i].z + radius * Mathf.Sin(angle * (float)j / slice + angle * i);
                Vector3 point = new Vector3(x, center.y, z);
                points.Add(point);
            }
        }
        return points;
    }

    public static bool CheckStringChineseReg(string text)
    {
        // True when any character lies in the CJK Unified Ideographs range U+4E00 to U+9FBB.
        return System.Text.RegularExpressions.Regex.IsMatch(text, "[\u4E00-\u9FBB]");
    }

    #endregion

    //限制百分比
    public static float LimitPercent(double cur, double min, double max)
    {
        // Linear position of cur between min and max, clamped to [0, 1]: cur 75, min 50 and max
        // 150 give 1 − 75/100 = 0.25. When min equals max, the first two checks always decide, so
        // no division by zero occurs.
        if (cur <= min)
            return 0.0f;
        else if (cur >= max)
            return 1.0f;
        else return (float)(1 - (max - cur) / (max - min));
    }
    //通过百分比获取坐标位置
    public static Vector2 GetPosByPercent(float percent, Vector2 start, Vector2 end)
    {
        // percent is not clamped, so values outside [0, 1] extrapolate past start or end.
        Vector2 vec = end - start;
        return start + vec * percent;
    }
}
