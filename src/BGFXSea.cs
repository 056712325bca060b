/*
 * Renders two offscreen passes from a hidden camera that copies the main camera: one of the
 * depthMask layers with depthShader into a depth texture, and one of the colorMask layers with
 * colorShader into a colour texture. The results are published to shaders as the globals _DepthMap
 * and _ColorMaskMap. OnPreCull and OnPreRender skip work when needUpdate is false and the hidden
 * camera already sits at the main camera's position. OnPreCull also tells DarkSeaMask, through its
 * static needUpdate, whether visibility counting should run this frame. The component also shows
 * or hides a particle effect loaded from a bundle and parented to the main camera.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

[ExecuteInEditMode]
public class BGFXSea : MonoBehaviour
{
    /// <summary>
    /// Layer masks are bit sets: 1 &lt;&lt; 30 selects only layer 30, and 1 &lt;&lt; 28 selects
    /// only layer 28.
    /// </summary>
    public LayerMask depthMask = 1 << 30;
    public LayerMask colorMask = 1 << 28;
    
    public Shader depthShader;
    public Shader colorShader;
    
    Camera _cam;
    Camera _MainCamera;
    RenderTexture depthRtt;
    RenderTexture colorRtt;
    /// <summary>
    /// Right-shift applied to the screen size for the colour texture; 1 halves each side and 2
    /// quarters it.
    /// </summary>
    public int colorDownSample;
    
    Transform _camTrans;
    Transform _mainCamTrans;
    
    /// <summary>
    /// When true, the next OnPreRender re-renders even if the camera has not moved; CreateDepthRtt
    /// sets it.
    /// </summary>
    public bool needUpdate = true;
    
    public Vector3 screenFXOffset;
    Transform _screenFX;
    
    bool _screenFxPlaying;
    
    void OnEnable()
    {
        // The main camera is the one this component sits on; every pass copies its settings.
        _MainCamera = camera;

        var go = new GameObject("celCamera");

        // HideAndDontSave keeps the helper camera out of the hierarchy and out of saved scenes, so
        // OnDisable must destroy it.
        go.hideFlags = HideFlags.HideAndDontSave;

        _cam = go.AddComponent<Camera>();

        // Disabled so Unity never renders it by itself; it draws only through the explicit
        // RenderWithShader calls.
        _cam.enabled = false;

        // For example, with a 1920x1080 screen and colorDownSample 1, this gives a 960x540 texture
        // with no depth buffer.
        colorRtt = RenderTexture.GetTemporary(Screen.width >> colorDownSample, Screen.height >> colorDownSample, 0);
        // This does nothing unless enableDepth was already true, because _enableDepth starts
        // false.
        CreateDepthRtt();
        _camTrans = _cam.transform;
        _mainCamTrans = _MainCamera.transform;
    }
    
    bool _enableDepth;
    
    public bool enableDepth
    {
        get
        {
            return _enableDepth;
        }
        set
        {
            // Setting the same value again does nothing, so the texture is never allocated twice.
            if (_enableDepth == value)
                return;
            
            _enableDepth = value;
            
            if (_enableDepth)
            {
                CreateDepthRtt();
            }
            else if (depthRtt)
            {
                RenderTexture.ReleaseTemporary(depthRtt);
                depthRtt = null;
            }
        }
    }
    
    /// <summary>
    /// With force, an existing depth texture is released and reallocated, for example to follow a
    /// new camera rect or screen size.
    /// </summary>
    public void CreateDepthRtt(bool force = false)
    {
        if (!_enableDepth)
            return;
        
        if (depthRtt)
        {
            if (!force)
                return;
            
            RenderTexture.ReleaseTemporary(depthRtt);
        }
            
        int width, height;
            var rect = camera.rect;
            
            // The size follows the main camera's viewport: a rect width of 0.5 on a 1920-wide
            // screen gives 960.
            width = (int)(rect.width * Screen.width);
            height = (int)(camera.rect.height * Screen.height);
        
        depthRtt = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.Depth);
        
        
        // A new texture holds no depth yet, so the next frame must render into it.
        needUpdate = true;
    }
    
    void OnDisable()
    {
        if (_cam)
        {
            if (Application.isPlaying)
            {
                Destroy(_cam.gameObject);
            }
            else
            {
                DestroyImmediate(_cam.gameObject);
            }
            
            // Cleared so a later check sees no camera even before a deferred Destroy completes.
            _cam = null;
        }
        
        if (depthRtt)
        {
            RenderTexture.ReleaseTemporary(depthRtt);
            depthRtt = null;
        }
        
        if (colorRtt)
        {
            RenderTexture.ReleaseTemporary(colorRtt);   
            colorRtt = null;
        }
    }    
    
    void OnPreCull()
    {
        // Sets whether DarkSeaMask counts visibility changes this frame; it is turned off when
        // nothing changed.
        if (!needUpdate && _camTrans.position == _mainCamTrans.position)
        {
            DarkSeaMask.needUpdate = false;
            return;
        }
        
        DarkSeaMask.needUpdate = true;
    }
    
    void OnPreRender()
    { 
        if (depthShader != null)
        {
            
            // Only a change of position is compared here; CopyFrom also copies the transform, so
            // after a pass the two positions match until the main camera moves.
            if (!needUpdate && _camTrans.position == _mainCamTrans.position)
                return;
            
            if (needUpdate)
                needUpdate = false;
            
            _cam.CopyFrom(_MainCamera);
            
            if (enableDepth)
            {
                // The target texture already has the viewport's size, so the pass fills the whole
                // texture.
                _cam.rect = new Rect(0f, 0f, 1f, 1f);
                _cam.cullingMask = (int) depthMask;
    
                _cam.backgroundColor = Color.white;
                _cam.targetTexture = depthRtt;
                
                // Only objects whose shader has a RenderTypeSea tag are drawn in this pass.
                _cam.RenderWithShader(depthShader, "RenderTypeSea");  
            
                Shader.SetGlobalTexture("_DepthMap", depthRtt);
            }
            
            
            // The hidden camera's clear flags are saved here and restored after the colour pass.
            var clearFlags = _cam.clearFlags; 
            _cam.clearFlags = CameraClearFlags.SolidColor;
            
            _cam.cullingMask = (int) colorMask;
            
            _cam.backgroundColor = new Color(0f, 0f, 0f, 0f);
            _cam.targetTexture = colorRtt;
            
            // An empty replacement tag draws every object in colorMask with colorShader.
            _cam.RenderWithShader(colorShader, string.Empty);
            
            Shader.SetGlobalTexture("_ColorMaskMap", colorRtt);
            
            // Cleared so the helper camera holds no reference to colorRtt between frames.
            _cam.targetTexture = null;
            _cam.clearFlags = clearFlags;
        }
    }
    
    public void ShowScreenFX(bool show)
    {
        // A request to hide when no effect exists loads nothing.
        if (!show && !_screenFX)
            return;
        
        if (_screenFxPlaying == show)
            return;

        if (!_screenFX)
        {
            var template = BundleManager.Instance.GetObject("WorldMapRes", "darksea_onfire", true);
            // If the bundle has no such object, the call returns and the playing state stays
            // unchanged.
            if (!template)
            {
                return;
            }
            
            GameObject go = Instantiate(template) as GameObject;
            
            _screenFX = go.transform;
            _screenFX.parent = _mainCamTrans;
            UpdateScreenFxPos();
        }
        
        var ps = _screenFX.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0, imax = ps.Length; i < imax; i++)
        {
            if (!ps[i])
                continue;
                
            if (show)
            {
                ps[i].Play();
                // The flag changes only when at least one particle system exists; with none, a
                // later call retries.
                _screenFxPlaying = true;
            }
            else
            {
                ps[i].Stop();
                _screenFxPlaying = false;
            }
        }
        
        UpdateScreenFxPos();
    }
    
    public void UpdateScreenFxPos()
    {
        if (!_screenFX || !_mainCamTrans || !_screenFxPlaying)
            return;
            
        var dicrection = _mainCamTrans.forward;
        
        // The effect sits 2 units past the near clip plane along the view direction; with a near
        // plane of 0.3 that is 2.3 units ahead, before the world-space screenFXOffset is added.
        var pos = _mainCamTrans.position + (_MainCamera.nearClipPlane + 2f) * dicrection;
        pos = pos + screenFXOffset;
        
        _screenFX.position = pos;
    }
}
