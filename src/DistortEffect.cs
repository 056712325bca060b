/*
 * Adds a screen-space distortion post effect. Before each render, a hidden camera draws only the
 * objects on the Distort layer with maskObjShader into a downsampled mask texture on a transparent
 * black background. OnRenderImage then blits the frame through a material built from shader,
 * passing in the noise texture, the mask, the time factor and the strength. When the material
 * cannot be made, the frame is copied through unchanged.
 */
using UnityEngine;

public class DistortEffect : PostEffectsBaseCS
{
    public Shader shader;
    
    public Texture NoiseTexture;
    
    public Shader maskObjShader;
   
    [Range(0.0f, 1.0f)]
	public float DistortTimeFactor = 0.15f;
    [Range(0.0f, 0.2f)]
	public float DistortStrength = 0.01f;
    
    Camera mainCam;
    Camera distortCam;
    
    public int downSample = 4;
    
    RenderTexture renderTexture;
    
    /// <summary>
    /// The material is created lazily on first use and then reused.
    /// </summary>
    public Material _Material
    {
        get
        {
            if (_material == null)
            {
                _material = CheckShaderAndCreateMaterial(shader, _material);
            }
            return _material;
        }
    }
    private Material _material = null;
    
    public void OnRenderImage(RenderTexture source, RenderTexture destination) 
    {
        if (_Material)
        {
            _Material.SetTexture("_NoiseTex", NoiseTexture);
            
            // Property IDs from PropertyToId are used here, while the textures are set by name.
            _Material.SetFloat(PropertyToId.Property_ID_DISTORT_TIME_FACTOR, DistortTimeFactor);
            _Material.SetFloat(PropertyToId.Property_ID_DISTORT_STRENGTH, DistortStrength);
            _Material.SetTexture("_MaskTex", renderTexture);
            
            Graphics.Blit(source, destination, _Material);
        }
        else
        {
            // A plain copy keeps the image on screen when the effect cannot run.
            Graphics.Blit(source, destination);
        }
    }
    
    void OnEnable()
    {
        mainCam = camera;
        
        var go = new GameObject("distortCam");

        distortCam = go.AddComponent<Camera>();

        distortCam.enabled = false;

        // With the default downSample of 4, a 1920x1080 screen gives a 120x67 mask.
        renderTexture = RenderTexture.GetTemporary(Screen.width >> downSample, Screen.height >> downSample, 0);
    }
    
    void OnDisable()
    {
        if (distortCam)
        {
            if (Application.isPlaying)
            {
                Destroy(distortCam.gameObject);
            }
            else
            {
                DestroyImmediate(distortCam.gameObject);
            }
        }
        
        if (renderTexture)
        {
            RenderTexture.ReleaseTemporary(renderTexture);
        }
    }
    
    protected override bool CheckResources() 
    {
        bool b = shader != null && shader.isSupported;
        if (!b)
        {
            if (mainCam != null)
            {
                // If the shader cannot run, the Distort layer is removed from the main camera, so
                // those mask objects are not drawn as ordinary geometry.
                mainCam.cullingMask &= ~(1 << LayerMask.NameToLayer("Distort"));
            }
            
            ReportAutoDisable();
        }
        
        return b;
    } 
    
    void OnPreRender()
    {
        if (distortCam)
        {
            distortCam.CopyFrom(mainCam);
            // Transparent black means any pixel with no Distort object has zero mask.
            distortCam.backgroundColor = new Color(0f, 0f, 0f, 0f);
            distortCam.clearFlags = CameraClearFlags.SolidColor;
            distortCam.cullingMask = 1 << LayerMask.NameToLayer("Distort");
            // A very low depth puts the helper before other cameras in ordering, though it is only
            // rendered through RenderWithShader.
            distortCam.depth = -999f;
            distortCam.targetTexture = renderTexture;
            
            distortCam.RenderWithShader(maskObjShader, string.Empty);
            
            distortCam.targetTexture = null;
        }
    }

}
