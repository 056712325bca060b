/*
 * Small shared helpers: a pooled-object hook that resets scale on spawn, a cache of shader
 * property IDs, and an edge and closed polygon built from vertex arrays. CPolygon builds one CEdge
 * per vertex, joining the last vertex back to the first, and reuses its edge array while the
 * vertex count stays the same. Utils adds an int-to-float conversion.
 */
using UnityEngine;

public class GameObjectIniter : MonoBehaviour {
  public bool initScale = false;
  public Vector3 localScale = new Vector3(1, 1, 1);

  /// <summary>
  /// Needs a PoolObject on the same object; without one GetComponent returns null and the
  /// subscription throws.
  /// </summary>
  private void Awake() {
    GetComponent<PoolObject>().Spawned += OnSpawn;
  }

  /// <summary>
  /// Resets scale only when initScale is set; otherwise the spawned object keeps the scale it had.
  /// </summary>
  public void OnSpawn(object sender, System.EventArgs e) {
    if (initScale) {
      gameObject.transform.localScale = localScale;
    }
  }
}
/// <summary>
/// Cached integer IDs for shader property names, for Material setters such as SetFloat; the static
/// constructor fills them before first use.
/// </summary>
public class PropertyToId {
  public static int Property_ID_ADDCOLOR;
  public static int Property_ID_ALPHA;
  public static int Property_ID_ANGLE;
  public static int Property_ID_BASE_COLOR;
  public static int Property_ID_BLUR_AMOUNT;
  public static int Property_ID_BUMP_OFFSET;
  public static int Property_ID_BUMP_WAVES;
  public static int Property_ID_CAMERA;
  public static int Property_ID_CAMERA_HEIGHT_DIFF_ADD_FROM;
  public static int Property_ID_CAMERA_HEIGHT_DIFF_ADD_TO;
  public static int Property_ID_CAMERA_INV;
  public static int Property_ID_CENTER;
  public static int Property_ID_CENTER_RADIUS;
  public static int Property_ID_CLOUD_MASK_TEX;
  public static int Property_ID_COLOR;
  public static int Property_ID_DEPTH_THRESHOLD;
  public static int Property_ID_DIFADD;
  public static int Property_ID_DISSOLVE;
  public static int Property_ID_DISTORT_STRENGTH;
  public static int Property_ID_DISTORT_TIME_FACTOR;
  public static int Property_ID_EFFECT_TEX;
  public static int Property_ID_FACE_DIR;
  public static int Property_ID_FADE;
  public static int Property_ID_FLIP;
  public static int Property_ID_GLOSS;
  public static int Property_ID_INTENSITY;
  public static int Property_ID_LIGHT_DIR;
  public static int PROPERTY_ID_MASK_SCALE;
  public static int Property_ID_RATIO;
  public static int Property_ID_RIMCOLOR;
  public static int Property_ID_ROTATION_MATRIX;
  public static int Property_ID_SCALING;
  public static int Property_ID_SHININESS;
  public static int Property_ID_SPECULAR_LERP;
  public static int Property_ID_SPE_POWER;
  public static int Property_ID_TINT_COLOR;
  public static int Property_ID_THRESHOLD;
  public static int Property_ID_WIDTH;
  public static int Property_ID_WORLD_LIGHT_DIR;
  public static int Property_ID_XYDIFFUSE_TILINGZWDIFFUSE_SPEED;

  static PropertyToId() {
    Init();
  }

  /// <summary>
  /// Public so it can be called again; Shader.PropertyToID returns the same ID for the same name,
  /// so a repeat leaves the values unchanged.
  /// </summary>
  public static void Init() {
    Property_ID_ADDCOLOR = Shader.PropertyToID("_AddColor");
    Property_ID_ALPHA = Shader.PropertyToID("_Alpha");
    Property_ID_ANGLE = Shader.PropertyToID("_Angle");
    Property_ID_BASE_COLOR = Shader.PropertyToID("_BaseColor");
    Property_ID_BLUR_AMOUNT = Shader.PropertyToID("_BlurAmount");
    Property_ID_BUMP_OFFSET = Shader.PropertyToID("_BumpOffset");
    Property_ID_BUMP_WAVES = Shader.PropertyToID("_BumpWaves");
    Property_ID_CAMERA = Shader.PropertyToID("_Camera");
    Property_ID_CAMERA_HEIGHT_DIFF_ADD_FROM = Shader.PropertyToID("_CameraHeightDiffAddFrom");
    Property_ID_CAMERA_HEIGHT_DIFF_ADD_TO = Shader.PropertyToID("_CameraHeightDiffAddTo");
    Property_ID_CAMERA_INV = Shader.PropertyToID("_CameraInv");
    Property_ID_CENTER = Shader.PropertyToID("_Center");
    Property_ID_CENTER_RADIUS = Shader.PropertyToID("_CenterRadius");
    Property_ID_CLOUD_MASK_TEX = Shader.PropertyToID("_CloudMaskTex");
    Property_ID_COLOR = Shader.PropertyToID("_Color");
    Property_ID_DEPTH_THRESHOLD = Shader.PropertyToID("_depthThreshold");
    Property_ID_DIFADD = Shader.PropertyToID("_difAdd");
    Property_ID_DISSOLVE = Shader.PropertyToID("_Dissolve");
    Property_ID_DISTORT_STRENGTH = Shader.PropertyToID("_DistortStrength");
    Property_ID_DISTORT_TIME_FACTOR = Shader.PropertyToID("_DistortTimeFactor");
    Property_ID_EFFECT_TEX = Shader.PropertyToID("_EffectTex");
    Property_ID_FACE_DIR = Shader.PropertyToID("_FaceDir");
    Property_ID_FADE = Shader.PropertyToID("_Fade");
    Property_ID_FLIP = Shader.PropertyToID("_Flip");
    Property_ID_GLOSS = Shader.PropertyToID("_Gloss");
    Property_ID_INTENSITY = Shader.PropertyToID("_intensity");
    Property_ID_LIGHT_DIR = Shader.PropertyToID("_lightDir");
    PROPERTY_ID_MASK_SCALE = Shader.PropertyToID("_MaskScale");
    Property_ID_RATIO = Shader.PropertyToID("_Ratio");
    Property_ID_RIMCOLOR = Shader.PropertyToID("_RimColor");
    Property_ID_ROTATION_MATRIX = Shader.PropertyToID("_RotationMatrix");
    Property_ID_SCALING = Shader.PropertyToID("_Scaling");
    Property_ID_SHININESS = Shader.PropertyToID("_Shininess");
    Property_ID_SPECULAR_LERP = Shader.PropertyToID("_specularLerp");
    Property_ID_SPE_POWER = Shader.PropertyToID("_SpePower");
    Property_ID_TINT_COLOR = Shader.PropertyToID("_TintColor");
    Property_ID_THRESHOLD = Shader.PropertyToID("_threshold");
    Property_ID_WIDTH = Shader.PropertyToID("_Width");
    Property_ID_WORLD_LIGHT_DIR = Shader.PropertyToID("_WorldLightDir");
    Property_ID_XYDIFFUSE_TILINGZWDIFFUSE_SPEED = Shader.PropertyToID("_XYdiffuse_tilingZWdiffuse_speed");
  }
}
/// <summary>
/// A segment from pt_1 to pt_2 with its unit direction in tangent and a unit normal derived from
/// that direction by GameUtils.NormalY.
/// </summary>
public struct CEdge {
  public Vector3 pt_1;
  public Vector3 pt_2;
  public Vector3 tangent;
  public Vector3 normal;
  public CEdge(Vector3 pt1, Vector3 pt2) {
    pt_1 = pt1;
    pt_2 = pt2;
    // Identical points give a zero-length difference, which Unity's normalized turns into the zero
    // vector.
    tangent = (pt2 - pt1).normalized;

    normal = GameUtils.NormalY(tangent).normalized;
  }
  /// <summary>
  /// With recaculateNormal false only the endpoints change, and tangent and normal keep their
  /// earlier values.
  /// </summary>
  public void Set(Vector3 pt1, Vector3 pt2, bool recaculateNormal = true) {
    pt_1 = pt1;
    pt_2 = pt2;
    if (recaculateNormal) {
      tangent = (pt2 - pt1).normalized;
      normal = GameUtils.NormalY(tangent).normalized;
    }
  }
};
// 注意:当前支持顺序遍历形状
public class CPolygon {
  /// <summary>
  /// edges[i] runs from vertices[i] to vertices[i+1], and the last edge closes back to vertices[0];
  /// for three vertices the edges are 0-1, 1-2 and 2-0.
  /// </summary>
  public CEdge[] edges;
  public Vector3[] vertices;


  public CPolygon() {
    edges = null;
    vertices = null;
  }
  public CPolygon(Vector3[] verts) {
    SetVerts(verts);
  }
  /// <summary>
  /// A null array leaves the polygon unchanged. The array is stored by reference, so later writes
  /// to it show in vertices but not in edges until SetVerts runs again.
  /// </summary>
  public void SetVerts(Vector3[] verts, bool recaculateNormal = true) {
    if (verts == null)
      return;
    vertices = verts;
    int psize = verts.Length;
    // 初始化
    if (edges == null || edges.Length != psize) {
      edges = new CEdge[psize];
      for (int i = 0; i < psize; ++i) {
        edges[i] = new CEdge(verts[i], verts[(i + 1) % psize]);
      }
    }
    else {
      for (int i = 0; i < psize; ++i) {
        // CEdge is a struct, so Set is called on the array element itself and updates it in place.
        edges[i].Set(verts[i], verts[(i + 1) % psize], recaculateNormal);
      }
    }
  }
};

/// <summary>
/// Small conversions. It derives from XLua.Utils so that the generated wraps, which name
/// XLua's Utils without its namespace, still reach XLua's register helpers through this class.
/// </summary>
public class Utils : XLua.Utils {
  /// <summary>
  /// Implicit int to float conversion; ints above 2^24 can round, so 16777217 becomes 16777216.
  /// </summary>
  public static float toFloat(int value) {
    return value;
  }
}
