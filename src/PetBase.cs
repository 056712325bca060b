/*
 * Drives one pet in the home scene: it keeps the pet's id, shows either the egg or the pet model,
 * and each LateUpdate runs collision detection, the click scale pulse and material alpha, in that
 * order. CheckCollideWithOther raises m_isCollideOther and m_isCollideBigAnim and sums a push-away
 * direction into PetMoveComponent.m_flectDir. IsCollideOther and IsCollideBigAnim read and clear
 * those flags, and IsCollideOther also moves the pet back or to a free spot. Overlap is tested as
 * circles of m_radius against other pets, buildings and big animations held by PetManager, whose
 * positions are offsets from m_petHomePos. Alpha works on a lazily built material list that
 * ClearMaterials destroys.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetBase : MonoBehaviour
{
    /// <summary>
    /// Steps of the click scale pulse: none is idle, init captures the starting scale, and update
    /// grows then shrinks the pet by one step per LateUpdate.
    /// </summary>
    public enum ScaleEffectState
    {
        scale_state_none = -1,
        scale_state_init,
        scale_state_update,
    }

    public string prefabName
    {
        get;
        set;
    }

    Transform _cachedTrans;
    public Transform cachedTrans
    {
        get
        {
            if (_cachedTrans == null)
            {
                _cachedTrans = transform;
            }
            return _cachedTrans;
        }
    }

    /// <summary>
    /// Added to or taken from the scale offset at each pulse step, and also the forward distance
    /// CheckCanLand probes ahead of the pet.
    /// </summary>
    const float scaleStep = 0.05f;
    /// <summary>
    /// Peak scale offset; once m_scaleOff reaches it the pulse turns back toward the original
    /// scale.
    /// </summary>
    const float scaleOffMax = 0.2f;
    int m_petId = 0;
    public PetMoveComponent m_petMove;
    public PetAnimComponent m_petAnim;
    /// <summary>
    /// Collision radius; every overlap test adds it to the other object's radius and compares the
    /// sum with centre distance.
    /// </summary>
    public float m_radius = 0f;

    public bool m_isCollideOther = false;
    public bool m_isCollideWall  = false;
    public bool m_isCollideBigAnim = false;
    public string m_name;
    public int m_state;
    public Transform petFbx;
    public Transform egg;
    public GameObject[] egg_opens;
    int m_curEggPhase;
    /// <summary>
    /// Position to snap back to after a collision; Vector3.zero means none was recorded, which
    /// IsCollideOther treats as a request for a free spot.
    /// </summary>
    public Vector3 m_posBeforeCollide = Vector3.zero;
    public string[] clipNames;
    public string[] animsName;
    //-----anime name
    public Dictionary<string, string> animDic;
    public bool m_isHungry;
    public bool m_isSelect;
    public bool m_isPetOut = false;
    public bool m_isPetPlaySpecialAnim = false;
    public bool m_isNeedAlpha;
    /// <summary>
    /// Material instances gathered from child renderers on the first alpha change; null until then
    /// and again after ClearMaterials.
    /// </summary>
    List<Material> _materials;
    public Transform[] allShadows;
    public Transform[] allParticles;

    public int sourceQuadrant;
    public int desQuadrant;

    float m_scaleStepDir = 1f;
    float m_scaleOff = 0f;
    Vector3 m_originalScale;
    ScaleEffectState m_scaleEffectState = ScaleEffectState.scale_state_none;
    /// <summary>
    /// Makes m_originalScale be captured only on the first pulse, so restarting a pulse midway does
    /// not take an already enlarged scale as the base.
    /// </summary>
    bool m_bIsInitOriginalScale = false;
    public Vector3 m_flectDir = Vector3.zero;
    public Vector3[] petMoveLine = new Vector3[2];
    public Vector3[] petMoveRect = new Vector3[4];

    /// <summary>
    /// Colliding position the pet had when IsCollideOther last snapped it back; compared with the
    /// next m_posBeforeCollide so the pet is not returned to a spot that already collided.
    /// </summary>
    private Vector3 m_pbLastFramePos = Vector3.zero;
    public Vector3 curMoveTarget = new Vector3();

    public PetSound petSound;

    void OnDestroy()
    {
        // Destroys the material instances made for alpha so they do not outlive the pet.
        ClearMaterials();

        m_pbLastFramePos = Vector3.zero;
    }

    public int GetPetId()
    {
        return m_petId;
    }

    public void InitPet(int petid)
    {
        m_petId = petid;
        prefabName = "Pet_" + m_petId;
        petSound.SwitchSound(true);
    }

    public bool IsFlying()
    {
        return m_petMove.m_isFlying;
    }

    public bool CheckCanLand()
    {
        // Landing needs 20% more room than this pet's own radius; other objects' radii are used as
        // they are.
        float radiusStrech = 1.2f;
        // The probe point is scaleStep (0.05) ahead along the pet's forward, passed through
        // GameUtils.GetVector3AssinHeight with 0.19.
        Vector3 pos = GameUtils.GetVector3AssinHeight(cachedTrans.forward * scaleStep + cachedTrans.position, 0.19f);

        // 测试家园边界
        Vector3 homePos = pos - Singleton<PetManager>.getInstance().m_petHomePos;
        // Fails when the offset plus padded radius reaches homeWidth on x or homeHeight on z; with
        // m_radius 1 and homeWidth 5, an x offset of 3.8 gives 3.8 + 1.2 = 5 and is rejected.
        if (Mathf.Abs(homePos.x) + m_radius * radiusStrech >= Singleton<PetManager>.getInstance().homeWidth ||
            Mathf.Abs(homePos.z) + m_radius * radiusStrech >= Singleton<PetManager>.getInstance().homeHeight )
        {
            return false;
        }

        // 测试宠物重合
        for (int i = 0; i < Singleton<PetManager>.getInstance().m_allPets.Count; i++)
        {
            PetBase otherPet = Singleton<PetManager>.getInstance().m_allPets[i];
            // Unlike CheckCollideWithOther, this test also counts flying pets and pets behind this
            // one.
            if (otherPet.m_petId != m_petId)
            {
                Vector3 vec = otherPet.transform.position - pos;
                float dis = vec.magnitude;
                if (dis < m_radius * radiusStrech + otherPet.m_radius)
                {
                    return false;
                }
            }
        }

        // 测试建筑碰撞
        foreach (petHabitatBuildingAttr building in Singleton<PetManager>.getInstance().m_petHabitatBuildingAttr.Values)
        {
            // Building and big animation positions are stored relative to m_petHomePos, so they
            // are shifted into world space first.
            Vector3 placePos = building.pos + Singleton<PetManager>.getInstance().m_petHomePos;
            Vector3 vec = pos - placePos;
            float dis = vec.magnitude;
            if (dis < m_radius * radiusStrech + building.m_radius)
            {
                return false;
            }
        }

        // 测试大型动画碰撞
        foreach (petHabitatBigAnimAttr bigAnim in Singleton<PetManager>.getInstance().m_petHabitatBigAnimAttr.Values)
        {
            Vector3 placePos = bigAnim.pos + Singleton<PetManager>.getInstance().m_petHomePos;
            float dis = (pos - placePos).magnitude;
            if (dis < m_radius * radiusStrech + bigAnim.m_radius)
            {
                return false;
            }
        }
        // Clear of the home bounds, pets, buildings and big animations.
        return true;
    }

    public void CheckCollideWithOther()
    {
        // Detection is skipped while the pet is still, out, or in a special animation, so the
        // flags stay as IsCollideOther last cleared them.
        if (!m_petMove.m_isMove || m_isPetOut || m_isPetPlaySpecialAnim)
        {
            return ;
        }

        // 检测与其他宠物的碰撞
        for (int i = 0; i < Singleton<PetManager>.getInstance().m_allPets.Count; i++)
        {
            PetBase otherPet = Singleton<PetManager>.getInstance().m_allPets[i];
            // The pet itself and flying pets are ignored.
            if (otherPet.m_petId != m_petId && !otherPet.IsFlying())
            {
                Vector3 vec = otherPet.transform.position - cachedTrans.position;
                float dis = vec.magnitude;
                if (dis < m_radius + otherPet.m_radius)
                {
                    // 如果另一个在自己背后，自己不受影响，该检测同时会产生2次（A检测B，B检测A--），因此不需要两个都反弹。
                    Vector3 diff = otherPet.transform.position - cachedTrans.position;
                    if (Vector3.Dot(cachedTrans.forward, diff) < 0)
                    {
                        continue;
                    }

                    // Only the first hit since the flag was last cleared records the fallback
                    // position, so several overlaps in one frame keep the earliest one.
                    if (!m_isCollideOther)
                    {
                        m_posBeforeCollide = m_petMove.m_lastFramePos;
                    }

                    m_isCollideOther = true;

                    // 碰撞后，反弹效果,指向目标的绝对值
                    m_petMove.m_flectDir -= (otherPet.transform.position - cachedTrans.position).normalized;
                    continue;
                }
            }
        }
        // 检测与建筑物的碰撞
        {
            foreach (petHabitatBuildingAttr building in Singleton<PetManager>.getInstance().m_petHabitatBuildingAttr.Values)
            {
                Vector3 placePos = building.pos + Singleton<PetManager>.getInstance().m_petHomePos;
                Vector3 vec = cachedTrans.position - placePos;
                float dis = vec.magnitude;
                // Buildings set the collision flag but add nothing to m_flectDir.
                if (dis < m_radius + building.m_radius)
                {
                    if (!m_isCollideOther)
                    {
                        m_posBeforeCollide = m_petMove.m_lastFramePos;
                    }
                    m_isCollideOther = true;
                }
            }
        }

        // 检测宠物与家园大型动画碰撞
        {
            foreach (petHabitatBigAnimAttr bigAnim in Singleton<PetManager>.getInstance().m_petHabitatBigAnimAttr.Values)
            {
                Vector3 placePos = bigAnim.pos + Singleton<PetManager>.getInstance().m_petHomePos;
                float dis = (cachedTrans.position - placePos).magnitude;
                if (dis < m_radius + bigAnim.m_radius)
                {
                    if (!m_isCollideOther)
                    {
                        m_posBeforeCollide = m_petMove.m_lastFramePos;
                    }
                    m_isCollideOther = true ;
                    // Flagged separately so IsCollideBigAnim can report it apart from other hits.
                    m_isCollideBigAnim = true;
                }
            }
        }
    }

    // 设置宠物饥饿状态
    public void SetPetHungry(bool isHungry)
    {
        m_isHungry = isHungry ;
    }

    public bool IsCollideOther()
    {
        // Reading clears the flag, so each detected collision is reported once.
        bool isCollide = m_isCollideOther; 
        m_isCollideOther = false;
        // Case one: a fallback point exists and differs from the spot the last snap-back started
        // from, so the current colliding position is remembered and the pet moves back to the
        // fallback.
        if (m_posBeforeCollide != Vector3.zero && isCollide != false && m_pbLastFramePos != m_posBeforeCollide)
        {
            m_pbLastFramePos = m_petMove.transform.position;
            m_petMove.transform.position = m_posBeforeCollide;
        }
        else if ( m_posBeforeCollide == Vector3.zero && isCollide != false)
        {
            // Case two: no fallback was recorded, so PetManager picks a non-colliding position for
            // this pet's radius.
            m_petMove.transform.position = Singleton<PetManager>.getInstance().GetNoColPosInHome(m_petId, m_radius);
            m_pbLastFramePos = Vector3.zero;
        }
        else if (m_pbLastFramePos != Vector3.zero && m_pbLastFramePos == m_posBeforeCollide && m_pbLastFramePos != m_petMove.transform.position)
        {
            // Case three: the fallback equals the position the pet was last pulled away from, so
            // returning there would collide again and the pet is relocated to a free spot instead.
            if (isCollide)
            {
                m_petMove.transform.position = Singleton<PetManager>.getInstance().GetNoColPosInHome(m_petId, m_radius);
                m_pbLastFramePos = Vector3.zero;
            }
        }

        return isCollide;
    }

    public bool IsCollideBigAnim()
    {
        // Read-and-clear like IsCollideOther, without moving the pet.
        bool isCollide = m_isCollideBigAnim;
        m_isCollideBigAnim = false;
        return isCollide;
    }

    void Awake()
    {
        m_pbLastFramePos = Vector3.zero;

        petMoveLine[0] = Vector3.zero;
        petMoveLine[1] = Vector3.zero;
    }

    void LateUpdate()
    {
        CheckCollideWithOther();
        UpdateScaleEffect();
        SetAlpha();
    }

    public void GenAnimationName()
    {
        animDic = new Dictionary<string, string>();

        // Pairs by index up to the shorter array, so extra names in the longer one are dropped; a
        // repeated entry in animsName makes Dictionary.Add throw.
        int animCount = Mathf.Min(clipNames.Length,  animsName.Length);

        for (int i = 0; i < animCount; i++)
        {
            animDic.Add(animsName[i], clipNames[i]);
        }
    }

    //  当用户点击宠物模型时，调用该接口
    public void OnPetBeClicked()
    {
        // Clicks reach Lua only while an animation is playing and its name does not start with
        // character; Lua receives the pet id.
        if (m_petAnim != null && m_petAnim.GetCurrentAnimationName() != null && !m_petAnim.GetCurrentAnimationName().StartsWith("character"))
        {
            LuaOnPetClicked luaAction = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnPetClicked>(LuaMessageID.OnPetClicked);
            if (luaAction != null)
            {
                luaAction(m_petId);
            }
        }
    }

    // 宠物放大, filp为反转， 逐渐缩小至初始值。
    public void StartScaleEffect()
    {
        // Setting init restarts the pulse from zero on the next LateUpdate, even if one is already
        // running.
        m_scaleEffectState = ScaleEffectState.scale_state_init;
    }

    // 宠物放大
    public void UpdateScaleEffect()
    {
        switch(m_scaleEffectState)
        {
            case ScaleEffectState.scale_state_init:
            {
                if (m_bIsInitOriginalScale == false)
                {
                    m_bIsInitOriginalScale = true;
                    m_originalScale = cachedTrans.localScale;
                }
                m_scaleOff = 0;
                m_scaleStepDir = 1;
                m_scaleEffectState = ScaleEffectState.scale_state_update;
            }
            break;
            case ScaleEffectState.scale_state_update:
            {
                // With 0.05 steps the offset climbs through 0.05, 0.10 and 0.15 to about 0.2,
                // turns, and falls back to about zero, roughly eight LateUpdates in all;
                // floating-point sums may add a step.
                m_scaleOff += scaleStep * m_scaleStepDir;
                cachedTrans.localScale = new Vector3(m_originalScale.x + m_scaleOff, 
                                                                      m_originalScale.y + m_scaleOff,  
                                                                       m_originalScale.z + m_scaleOff);
                if (m_scaleOff >= scaleOffMax)
                {
                    m_scaleStepDir = -1;
                }
                else if (m_scaleOff <= 0)
                {
                    // Ends the pulse and restores the exact captured scale, removing any rounding
                    // left in m_scaleOff.
                    m_scaleEffectState = ScaleEffectState.scale_state_none;
                    cachedTrans.localScale = m_originalScale;
                }
            }
            break;
        }
    }

    public void ShowByState(int state)
    {
        m_state = state;
        // The egg state value is read from the Lua constant SA_PetState.PET_STATE_EGG on each
        // call.
        if (state == InvokeLua.Instance.GetLuaConst("SA_PetState.PET_STATE_EGG"))
        {
            petFbx.gameObject.SetActive(false);
            egg.gameObject.SetActive(true);
        }
        else
        {
            // Non-egg pets are turned to a fixed -45 degree yaw before the model is shown.
            cachedTrans.localEulerAngles = new Vector3(0, -45, 0);
            petFbx.gameObject.SetActive(true);
            egg.gameObject.SetActive(false);
        }
    }

    public bool IsEgg()
    {
        return m_state == InvokeLua.Instance.GetLuaConst("SA_PetState.PET_STATE_EGG");
    }

    public bool HasUnlockQuest()
    {
        // Only an egg with a TipPos component can report the Pet/Mission key; anything else
        // returns false.
        if (IsEgg())
        {
            var hatch_tips = gameObject.GetComponent<TipPos>();
            if (hatch_tips)
            {
                return hatch_tips.IsKeyEnable("Pet", "Mission");
            }
        }
        return false;
    }

    //  设置Alpha
    public void SetAlpha()
    {
        if (!m_isNeedAlpha)
        {
            return;
        }

        float alpha = m_petMove.GetAlpha();
        if (_materials == null)
        {
            _materials = new List<Material>(9);
            // Includes inactive children; renderers added after the first call are not picked up
            // until ClearMaterials resets the list.
            var renderers = GetComponentsInChildren<Renderer>(true);
            for (int i = 0, count = renderers.Length; i < count; i++)
            {
                // Renderer.materials returns per-renderer material instances, which is why
                // ClearMaterials destroys them.
                var mats = renderers[i].materials;
                for (int j = 0, count2 = mats.Length; j < count2; j++)
                {
                    var mat = mats[j];
                    if (mat != null)
                    {
                        _materials.Add(mat);
                    }
                }
            }
        }

        for (int i = 0, count = _materials.Count; i < count; i++)
        {
            var mat = _materials[i];
            // Materials without an _Alpha property are left unchanged.
            if (mat != null && mat.HasProperty("_Alpha"))
            {
                mat.SetFloat("_Alpha", alpha);
            }
        }
    }

    /// <summary>
    /// Same as SetAlpha but with a value from the caller, applied whatever m_isNeedAlpha is, on the
    /// same cached list.
    /// </summary>
    public void SetAlphaByInfo(float alpha)
    {
        if (_materials == null)
        {
            _materials = new List<Material>(9);
            var renderers = GetComponentsInChildren<Renderer>(true);
            for (int i = 0, count = renderers.Length; i < count; i++)
            {
                var mats = renderers[i].materials;
                for (int j = 0, count2 = mats.Length; j < count2; j++)
                {
                    var mat = mats[j];
                    if (mat != null)
                    {
                        _materials.Add(mat);
                    }
                }
            }
        }

        for (int i = 0, count = _materials.Count; i < count; i++)
        {
            var mat = _materials[i];
            if (mat != null && mat.HasProperty("_Alpha"))
            {
                mat.SetFloat("_Alpha", alpha);
            }
        }
    }

    public void ClearMaterials()
    {
        if (_materials != null)
        {
            for (int i = 0, count = _materials.Count; i < count; i++)
            {
                // Destroys the instances; nulling the list below makes the next alpha call rebuild
                // it.
                Object.Destroy(_materials[i]);
            }
            _materials.Clear();
            _materials = null;
        }
    }

    public void PlaySFX(string name)
    {

    }

    public void PlayVO(string name)
    {

    }

    public void RevertShadow()
    {
        if (allShadows != null && allShadows.Length > 0)
        {
            // The first shadow is shown and re-centred; for the IsParrot pet its scale and -90
            // degree x rotation are reset as well.
            allShadows[0].gameObject.SetActive(true);

            if (IsParrot())
            {
                allShadows[0].localScale = Vector3.one;
                allShadows[0].localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
            }
            allShadows[0].transform.localPosition = Vector3.zero;

            // A second shadow, if present, is hidden.
            if (allShadows.Length > 1 && allShadows[1] != null)
            {
                allShadows[1].gameObject.SetActive(false);
            }
        }
    }
    public void HideAllParticles()
    {
        for (int i = 0; i < allParticles.Length; i++)
        {
            allParticles[i].gameObject.SetActive(false);
        }
    }

    public void SetEggPhase(int state, int eggPhase = 0)
    {
        // Phase n shows egg_opens[n-1] and phase 0 shows none; going from 2 to 3 hides
        // egg_opens[1] and shows egg_opens[2]. Nothing changes outside the egg state or when the
        // phase is the same.
        if (state == InvokeLua.Instance.GetLuaConst("SA_PetState.PET_STATE_EGG") && m_curEggPhase != eggPhase)
        {
            if (0 < m_curEggPhase)
            {
                egg_opens[m_curEggPhase-1].SetActive(false);
                m_curEggPhase = 0;
            }

            if (0 < eggPhase)
            {
                m_curEggPhase = eggPhase;
                egg_opens[m_curEggPhase-1].SetActive(true);
            }
        }
    }

    public bool IsParrot()
    {
        // True for one fixed pet id only.
        return GetPetId() == 1000003;
    }
}
