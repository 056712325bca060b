/*
 * Drives a staged gacha scene: a floating embryo idles until a draw, the camera zooms in, an
 * instantiated cell animation plays, and an adjutant then appears with a dissolve and floats.
 * Update runs the embryo float, the adjutant float and the dissolve from one shared accumTime.
 * ShowEmbryo and ShowAdjutant each hide the other object. The stage type, set through
 * SetCurStageType or SwitchBackground, chooses between the animation path and the Halloween path,
 * which hands off to the camera zoom component and reports to Lua. A loaded officer model can be
 * parented onto the stage, greyed by swapping shaders on its shared materials, and removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaStage : MonoBehaviour {

  /// <summary>
  /// The values match the integers SwitchBackground switches on and casts straight to this enum.
  /// </summary>
  public enum GachaStageType {
    Normal = 1,
    Officer = 2,
    Halloween = 3
  }
  public Transform aspectRoot;
  public Camera stageCamera;
  public GachaCameraZoom cameraZoom;

  public GameObject glass;
  public GameObject embryo;
  public GameObject peiyangmi;
  public GameObject background;
  public GameObject background2;
  public GameObject background3;
  public GameObject adjutant;
  public AnimationCurve floatCurve;
  public AnimationCurve floatCurve_Halloween;

  /// <summary>
  /// Normalized start point passed to Animator.Play when the cell animation starts, so 0.01 starts
  /// the state 1% in.
  /// </summary>
  public float animStartNormalTime = 0.01f;
  /// <summary>
  /// Seconds for the dissolve property to fall from 1 to 0 in UpdateDissolve.
  /// </summary>
  public float dissolveDuration = 1f;
  /// <summary>
  /// Seconds of accumTime that map to one unit of curve time; with 2, the curve reaches time 1
  /// after 2 seconds.
  /// </summary>
  public float floatPeriod = 1f;
  /// <summary>
  /// The curve value times this is taken off the embryo's local x scale and added to its z scale.
  /// </summary>
  public float deformRate = 1.0f;
  /// <summary>
  /// Fraction removed from the adjutant's float offset; 0.25 keeps 75% of the curve value.
  /// </summary>
  public float adjutantFloatAttenuation;

  // local variable
  private Vector3 embryoOriginalScale;
  private Vector3 embryoOriginalPos;
  private Vector3 adjutantOriginalPos;
  private Vector3 halloweenOriginalPos;
  /// <summary>
  /// Set once the Halloween root's first position is cached, so later aspect passes offset from
  /// that position rather than from one already moved.
  /// </summary>
  private bool halloweenPosSaved = false;
  private Transform embryoTrans;
  private Transform adjutantTrans;
  private GachaEventListener _eventListener;
  private Animator _animation;
  private GameObject _animGo;
  private Material _dissolveMat;

  /// <summary>
  /// True while ShowAdjutant's fade runs; Update calls UpdateDissolve only then.
  /// </summary>
  private bool isDissolve = false;
  /// <summary>
  /// Shared clock for both floats and the dissolve; ShowEmbryo, ShowAdjutant and the end of the
  /// dissolve set it back to 0.
  /// </summary>
  private float accumTime = 0;
  private bool isPlayingAnim = false;

  public Transform officerTran;
  public Transform halloweenTran;
  public Transform halloweenBox;
  private GameObject m_currentOC;//通过模型数据加载的随侍web,用于控制灰度等操作
  private int m_currentModel;
  private bool m_isGray = false;
  /// <summary>
  /// Guards the one-time 4:3 shift of aspectRoot and officerTran on non-Halloween stages; OnEnter
  /// clears it.
  /// </summary>
  private bool isInit = false;
  /// <summary>
  /// Original shader of each material greyed by ChangeMaterial, kept so RevertMaterial can restore
  /// it; each material is added at most once.
  /// </summary>
  private Dictionary<Material, Shader> m_materialShader = new Dictionary<Material, Shader>();

  private GachaStageType m_StageType = GachaStageType.Normal;

  /// <summary>
  /// Fetched lazily from animGo, so the first access also creates animGo.
  /// </summary>
  public GachaEventListener eventListener {
    get {
      if (!_eventListener)
        _eventListener = animGo.GetComponent<GachaEventListener>();
      return _eventListener;
    }
  }

  public Animator anim {
    get {
      if (!_animation)
        _animation = animGo.GetComponent<Animator>();
      return _animation;
    }
  }

  /// <summary>
  /// Instantiates the bundle object on first use and parents it under this stage; once it is
  /// destroyed Unity's null check fails and the next access builds a new one.
  /// </summary>
  public GameObject animGo {
    get {
      if (!_animGo) {
        _animGo = Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "shiyanshicell", true)) as GameObject;
        _animGo.transform.parent = transform;
      }
      return _animGo;
    }
  }

  /// <summary>
  /// Uses the adjutant renderer's shared material, so dissolve values written here show on every
  /// renderer using that material.
  /// </summary>
  public Material dissolveMat {
    get {
      if (!_dissolveMat) {
        _dissolveMat = adjutant.renderer.sharedMaterial;
      }
      return _dissolveMat;
    }
  }

  /// <summary>
  /// Runs the same setup as a public OnEnter call, so the stage starts as Normal with the embryo
  /// shown.
  /// </summary>
  private void Awake() {
    OnEnter();
  }

  /// <summary>
  /// Detaches the zoom-in callback that OnEnter wires.
  /// </summary>
  private void OnDestroy() { OnExit(); }

  // Update is called once per frame
  private void Update() {
    // Each float update returns early unless its object is active. While the dissolve runs,
    // UpdateAdjutantFloat and UpdateDissolve both add Time.deltaTime to accumTime in the same
    // frame.
    UpdateEmbryoFloat();
    UpdateAdjutantFloat();
    if (!isDissolve) return;
    UpdateDissolve();
  }

  /// <summary>
  /// Places the officer or Halloween root for the current camera aspect and toggles the Halloween
  /// box; it logs an error and stops when aspectRoot or stageCamera is unassigned.
  /// </summary>
  private void OnScreenAspect() {
    if (aspectRoot == null || stageCamera == null) {
      Debug.LogError("GachaStage aspect objects lost!");
      return;
    }
    Vector3 newPos;
    Vector3 forward = stageCamera.transform.forward;

    if (m_StageType == GachaStageType.Halloween) {
      cameraZoom.SetIsHalloween(true);
      if (!halloweenPosSaved) {
        halloweenOriginalPos = halloweenTran.position;
        halloweenPosSaved = true;
      }
      newPos = halloweenOriginalPos;
      halloweenBox.gameObject.SetActive(true);
    } else {
      cameraZoom.SetIsHalloween(false);
      // Read fresh on every call; the isInit guard below keeps the 4:3 offset from being added on
      // top of an already shifted position.
      newPos = officerTran.position;
      halloweenBox.gameObject.SetActive(false);
    }
    EScreenAspect type = GameUtils.GetCurCamAspect();
    // For aspects other than 4:3 and 2:1 no position or scale is changed.
    if (type == EScreenAspect.is4X3) {
      if (m_StageType == GachaStageType.Halloween) {
        halloweenTran.position = newPos + new Vector3(0.005f, -0.0047f, 0.100f);
        halloweenTran.localScale = new Vector3(0.02f, 0.02f, 0.02f);
      } else if (!isInit) {
        // Moves the whole stage 0.102 units back along the camera's forward axis, once per
        // OnEnter.
        aspectRoot.position += 0.102f * -forward;
        officerTran.position = newPos + new Vector3(0.005f, -0.0047f, 0.100f);
        officerTran.localScale = new Vector3(0.02f, 0.02f, 0.02f);
        isInit = true;
      }
    } else if (type == EScreenAspect.is2X1) {
      if (m_StageType == GachaStageType.Halloween) {
        halloweenTran.position = newPos + new Vector3(0, 0, 0.01f);
      }
    }

  }
  /// <summary>
  /// Destroying the Animator's game object removes animGo itself, so the lazy getters build a fresh
  /// one on next access; nothing happens unless the animation was started.
  /// </summary>
  public void Reset() {
    if (isPlayingAnim && _animation)
      Destroy(_animation.gameObject);
  }

  /// <summary>
  /// Re-runs aspect placement, since Halloween and the other types use different roots and offsets.
  /// </summary>
  public void SetCurStageType(GachaStageType stageType) {
    m_StageType = stageType;

    OnScreenAspect();
  }

  public void OnEnter() {
    isInit = false;

    m_StageType = GachaStageType.Normal;
    ShowEmbryo();
    // Runs after the type is forced to Normal, so this pass takes the non-Halloween branch.
    OnScreenAspect();
    if (cameraZoom) {
      cameraZoom.onZoomInEnd = OnCameraZoomInEnd;
      cameraZoom.onHalloSatying = OnHalloweenGachaStaying;
      cameraZoom.onHalloSatyEnd = OnHalloweenGachaStayEnd;
    }
    // The returned object is not kept here; animGo requests the same bundle entry when it first
    // needs it.
    BundleManager.Instance.GetObject("WorldMapUI", "shiyanshicell", true);
  }

  public void OnExit() {
    if (cameraZoom) {
      cameraZoom.onZoomInEnd = null;
    }
  }

  /// <summary>
  /// Cases 1 to 3 each show one background; Officer and Halloween also hide the glass, embryo and
  /// peiyangmi objects. Any other value changes no background, leaves isHideOc false, shows those
  /// objects and removes a current officer, as type 1 does.
  /// </summary>
  public void SwitchBackground(int gachaStageType) {
    bool isHideOc = false;
    SetCurStageType((GachaStageType)gachaStageType);
    switch (gachaStageType) {
      case 1: {
          isHideOc = false;
          GameUtils.TrySetAcitve(background, true);
          GameUtils.TrySetAcitve(background2, false);
          GameUtils.TrySetAcitve(background3, false);
          break;
        }
      case 2: {
          isHideOc = true;
          GameUtils.TrySetAcitve(background, false);
          GameUtils.TrySetAcitve(background2, true);
          GameUtils.TrySetAcitve(background3, false);
          break;
        }
      case 3: {
          isHideOc = true;
          GameUtils.TrySetAcitve(background, false);
          GameUtils.TrySetAcitve(background2, false);
          GameUtils.TrySetAcitve(background3, true);
          break;
        }
    }
    GameUtils.TrySetAcitve(glass, !isHideOc);
    GameUtils.TrySetAcitve(embryo, !isHideOc);
    GameUtils.TrySetAcitve(peiyangmi, !isHideOc);
    if (!isHideOc) {
      if (m_currentOC != null) {
        RemoveOfficer();
      }
    }
  }

  public void EnableCamera(bool enable) {
    if (stageCamera) stageCamera.enabled = enable;
  }

  /// <summary>
  /// Called by the camera zoom when zoom-in finishes. Halloween only notifies Lua; other types run
  /// the cell animation on the HeroStage layer with the stage root hidden, and OnGachaEnd undoes
  /// those steps.
  /// </summary>
  public void OnCameraZoomInEnd() {
    if (m_StageType == GachaStageType.Halloween) {
      LuaGachaAniEnd luaf = LuaMessageWrapper.Instance.GetLuaFunction<LuaGachaAniEnd>(LuaMessageID.GachaAniEnd);
      if (luaf != null)
        luaf();
    }
    else {
      Common.TraverseSetLayer(animGo, LayerMask.NameToLayer("HeroStage"));
      anim.Play("cell_04 0", 0, animStartNormalTime);
      isPlayingAnim = true;
      eventListener.EnableCamera(true);
      eventListener.EnableBloom(1);
      if (aspectRoot) aspectRoot.gameObject.SetActive(false);
    }
  }

  public void OnGachaBegin() {
    if (cameraZoom) {
      if (m_StageType == GachaStageType.Halloween) {
        cameraZoom.ZoomIn(true);
      } else {
        cameraZoom.ZoomIn(false);
      }
    }
  }

  /// <summary>
  /// Halloween stages do nothing here; the others restore the Default layer, turn the listener
  /// camera off, show the stage root and reveal the adjutant with a dissolve.
  /// </summary>
  public void OnGachaEnd() {
    if (m_StageType != GachaStageType.Halloween) {
      Common.TraverseSetLayer(animGo, LayerMask.NameToLayer("Default"));
      eventListener.EnableCamera(false);
      isPlayingAnim = false;
      ShowAdjutant(true);
      if (aspectRoot) aspectRoot.gameObject.SetActive(true);
    }
  }

  /// <summary>
  /// The curve value t both lifts and squashes the embryo: with deformRate 1 and t 0.1, y rises by
  /// 0.1, x scale drops by 0.1 and z scale grows by 0.1. accumTime is never wrapped, so past the
  /// curve's end the value follows the curve's wrap mode.
  /// </summary>
  private void UpdateEmbryoFloat() {
    if (!embryo || !embryo.activeSelf)
      return;
    float t = floatCurve.Evaluate(accumTime / floatPeriod);
    float scaleF = deformRate * t;
    embryoTrans.localPosition = embryoOriginalPos + new Vector3(0, t, 0);
    embryoTrans.localScale = embryoOriginalScale + new Vector3(-scaleF, 0, scaleF);
    accumTime += Time.deltaTime;
  }

  /// <summary>
  /// The first call records the embryo's rest position and scale; later calls restore them so the
  /// float restarts from rest at accumTime 0.
  /// </summary>
  public void ShowEmbryo() {
    if (embryo) {
      accumTime = 0;
      embryo.SetActive(true);
      if (!embryoTrans) {
        embryoTrans = embryo.transform;
        embryoOriginalPos = embryoTrans.localPosition;
        embryoOriginalScale = embryoTrans.localScale;
      }
      else {
        embryoTrans.localPosition = embryoOriginalPos;
        embryoTrans.localScale = embryoOriginalScale;
      }
    }
    if (adjutant)
      adjutant.SetActive(false);
  }

  /// <summary>
  /// Captures the rest position as ShowEmbryo does. With dissolve true the property starts at 1 and
  /// UpdateDissolve lowers it; with false it is set to 0 at once and no fade runs.
  /// </summary>
  public void ShowAdjutant(bool dissolve = true) {
    if (embryo)
      embryo.SetActive(false);

    if (adjutant) {
      accumTime = 0;
      if (!adjutantTrans) {
        adjutantTrans = adjutant.transform;
        adjutantOriginalPos = adjutantTrans.localPosition;
      }
      else {
        adjutantTrans.localPosition = adjutantOriginalPos;
      }

      if (dissolve) {
        dissolveMat.SetFloat(PropertyToId.Property_ID_DISSOLVE, 1);
        isDissolve = true;
      }
      else {
        dissolveMat.SetFloat(PropertyToId.Property_ID_DISSOLVE, 0);
      }

      adjutant.SetActive(true);
    }
  }

  private void UpdateAdjutantFloat() {
    if (!adjutant || !adjutant.activeSelf)
      return;
    // Example: a curve value of 0.2 with adjutantFloatAttenuation 0.25 lifts the adjutant by 0.15.
    adjutantTrans.localPosition = adjutantOriginalPos + new Vector3(0, floatCurve.Evaluate(accumTime / floatPeriod), 0) * (1 - adjutantFloatAttenuation);
    accumTime += Time.deltaTime;
  }

  private void UpdateDissolve() {
    // Mathf.Lerp clamps its fraction, so with dissolveDuration 1 an accumTime of 0.5 gives 0.5,
    // and any time past 1 gives 0.
    float toF = Mathf.Lerp(1f, 0f, accumTime / dissolveDuration);
    dissolveMat.SetFloat(PropertyToId.Property_ID_DISSOLVE, toF);
    // The final value is written before stopping; resetting accumTime also restarts the adjutant
    // float from curve time 0.
    if (accumTime >= dissolveDuration) {
      isDissolve = false;
      accumTime = 0;
      return;
    }
    accumTime += Time.deltaTime;
  }

  /// <summary>
  /// Zeroing the local transform makes the officer take its root's position and scale, such as the
  /// 0.02 scale set for 4:3. The stored grey state is reapplied so a new model matches the current
  /// setting.
  /// </summary>
  public void SetOfficerPos(GameObject oc, int model) {
    m_currentOC = oc;
    m_currentModel = model;
    if (m_StageType == GachaStageType.Halloween) {
      m_currentOC.transform.parent = halloweenTran;
    }
    else {
      m_currentOC.transform.parent = officerTran;
    }
    m_currentOC.transform.localRotation = Quaternion.Euler(0, 0, 0);
    m_currentOC.transform.localScale = Vector3.one;
    m_currentOC.transform.localPosition = Vector3.zero;

    GameUtils.TrySetAcitve(m_currentOC, true);
    SetOfficerGray(m_isGray);
    if (m_StageType == GachaStageType.Halloween) {
      cameraZoom.SetHalloWeenGameObj(m_currentOC, halloweenBox.gameObject);
    }
  }

  /// <summary>
  /// The flag is stored even when no material changed, and SetOfficerPos applies it to later
  /// models.
  /// </summary>
  public void SetOfficerGray(bool isGray) {
    if (isGray) {
      ChangeMaterial(m_currentOC);
    }
    else {
      RevertMaterial();
    }

    m_isGray = isGray;
  }

  /// <summary>
  /// Greys only the first Renderer found under the object. Shared materials are edited in place, so
  /// other objects using them turn grey too until RevertMaterial. Materials already saved are
  /// skipped so the stored shader stays the original.
  /// </summary>
  private void ChangeMaterial(GameObject go) {
    if (go == null) return;

    var renderer = go.GetComponentInChildren<Renderer>();
    if (renderer == null) return;

    var shader = Shader.Find("Custom/Transparent/Unlit-Texture");
    if (shader == null) return;

    var materials = renderer.sharedMaterials;
    foreach (var material in materials) {
      if (!m_materialShader.ContainsKey(material)) {
        m_materialShader.Add(material, material.shader);
        material.shader = shader;
        material.SetColor("_Color", Color.gray);
      }
    }
  }

  /// <summary>
  /// Restores every saved shader and empties the dictionary, so a later ChangeMaterial saves fresh
  /// originals.
  /// </summary>
  private void RevertMaterial() {
    foreach (var kvPair in m_materialShader) {
      var material = kvPair.Key;
      var shader = kvPair.Value;
      material.shader = shader;
    }

    m_materialShader.Clear();
  }

  /// <summary>
  /// Materials are reverted before the object is destroyed because the greyed materials are shared.
  /// The model's entry is also dropped from CloneOfficerMgr.m_loadedCloneOfficers. With no current
  /// officer only the grey flag is cleared.
  /// </summary>
  public void RemoveOfficer() {
    m_isGray = false;
    if (m_currentOC != null) {
      RevertMaterial();
      Destroy(m_currentOC);
      m_currentOC = null;
      if (CloneOfficerMgr.m_loadedCloneOfficers.ContainsKey(m_currentModel)) {
        CloneOfficerMgr.m_loadedCloneOfficers.Remove(m_currentModel);
      }
    }
  }

  /// <summary>
  /// These Halloween entry points forward to cameraZoom; the two callbacks below, wired in OnEnter,
  /// only call Lua when a handler is registered.
  /// </summary>
  public void ChangeHalloBoxColor(int textureIndex) {
    cameraZoom.ChangeHalloBoxColor(textureIndex);
  }

  public void StartHalloweenGacha() {
    cameraZoom.BeginHalloweenGacha();
  }

  public void CloseHalloRewardPanel() {
    cameraZoom.SetCurHalloweenStayEnd();
  }

  public void OnHalloweenGachaStayEnd() {
    LuaOnHalloweenGachaEnd luaf = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnHalloweenGachaEnd>(LuaMessageID.OnHalloweenGachaEnd);
    if (luaf != null)
      luaf();
  }

  public void OnHalloweenGachaStaying() {
    LuaOnHalloweenGachaStaying luaf = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnHalloweenGachaStaying>(LuaMessageID.OnHalloweenGachaStaying);
    if (luaf != null)
      luaf();
  }
}
