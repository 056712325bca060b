using UnityEngine;

/// <summary>
/// Shader property ids by name, looked up once (GameUtils calls Init at start; the static
/// constructor does it too, so a use before that still gets the right id).
/// </summary>
public static class PropertyToId
{
    public static int Property_ID_ADDCOLOR;
    public static int Property_ID_ALPHA;
    public static int Property_ID_BASE_COLOR;
    public static int Property_ID_BUMP_OFFSET;
    public static int Property_ID_BUMP_WAVES;
    public static int Property_ID_CAMERA_HEIGHT_DIFF_ADD_FROM;
    public static int Property_ID_CAMERA_HEIGHT_DIFF_ADD_TO;
    public static int Property_ID_COLOR;
    public static int Property_ID_DEPTH_THRESHOLD;
    public static int Property_ID_DIFADD;
    public static int Property_ID_DISSOLVE;
    public static int Property_ID_DISTORT_STRENGTH;
    public static int Property_ID_DISTORT_TIME_FACTOR;
    public static int Property_ID_FACE_DIR;
    public static int Property_ID_FADE;
    public static int Property_ID_FLIP;
    public static int Property_ID_GLOSS;
    public static int Property_ID_LIGHT_DIR;
    public static int Property_ID_RIMCOLOR;
    public static int Property_ID_SHININESS;
    public static int Property_ID_SPECULAR_LERP;
    public static int Property_ID_SPE_POWER;
    public static int Property_ID_TINT_COLOR;
    public static int Property_ID_WIDTH;
    public static int Property_ID_WORLD_LIGHT_DIR;
    public static int Property_ID_XYDIFFUSE_TILINGZWDIFFUSE_SPEED;

    static PropertyToId()
    {
        Init();
    }

    public static void Init()
    {
        Property_ID_ADDCOLOR = Shader.PropertyToID("_Addcolor");
        Property_ID_ALPHA = Shader.PropertyToID("_Alpha");
        Property_ID_BASE_COLOR = Shader.PropertyToID("_BaseColor");
        Property_ID_BUMP_OFFSET = Shader.PropertyToID("_BumpOffset");
        Property_ID_BUMP_WAVES = Shader.PropertyToID("_BumpWaves");
        Property_ID_CAMERA_HEIGHT_DIFF_ADD_FROM = Shader.PropertyToID("_CameraHeightDiffAddFrom");
        Property_ID_CAMERA_HEIGHT_DIFF_ADD_TO = Shader.PropertyToID("_CameraHeightDiffAddTo");
        Property_ID_COLOR = Shader.PropertyToID("_Color");
        Property_ID_DEPTH_THRESHOLD = Shader.PropertyToID("_DepthThreshold");
        Property_ID_DIFADD = Shader.PropertyToID("_Difadd");
        Property_ID_DISSOLVE = Shader.PropertyToID("_Dissolve");
        Property_ID_DISTORT_STRENGTH = Shader.PropertyToID("_DistortStrength");
        Property_ID_DISTORT_TIME_FACTOR = Shader.PropertyToID("_DistortTimeFactor");
        Property_ID_FACE_DIR = Shader.PropertyToID("_FaceDir");
        Property_ID_FADE = Shader.PropertyToID("_Fade");
        Property_ID_FLIP = Shader.PropertyToID("_Flip");
        Property_ID_GLOSS = Shader.PropertyToID("_Gloss");
        Property_ID_LIGHT_DIR = Shader.PropertyToID("_LightDir");
        Property_ID_RIMCOLOR = Shader.PropertyToID("_Rimcolor");
        Property_ID_SHININESS = Shader.PropertyToID("_Shininess");
        Property_ID_SPECULAR_LERP = Shader.PropertyToID("_SpecularLerp");
        Property_ID_SPE_POWER = Shader.PropertyToID("_SpePower");
        Property_ID_TINT_COLOR = Shader.PropertyToID("_TintColor");
        Property_ID_WIDTH = Shader.PropertyToID("_Width");
        Property_ID_WORLD_LIGHT_DIR = Shader.PropertyToID("_WorldLightDir");
        Property_ID_XYDIFFUSE_TILINGZWDIFFUSE_SPEED = Shader.PropertyToID("_XydiffuseTilingzwdiffuseSpeed");
    }
}
