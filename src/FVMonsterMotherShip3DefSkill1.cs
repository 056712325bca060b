/*
 * Plays a defensive visual on the boss. Casting swaps every renderer in m_Monster to a private
 * copy of m_mat, fades the copy's add and rim colors from m_basicColor to the defense colors over
 * 0.2 seconds, and shows an effect object at the first shoot point for SHOW_TIME seconds. EndSkill
 * fades the colors back, and despawning stops the fades, hides the effect and restores m_mat.
 * Casting skill 1 also passes the targeting data to a linked FVMonsterMotherShip3DefSkill2 and
 * casts it.
 */
using UnityEngine;
using System.Collections;

public class FVMonsterMotherShip3DefSkill1 : FVMotherShipSkillBase
{
    public FVMonsterMotherShip3DefSkill2 m_skill2;

    // 基础颜色
    public Color m_basicColor = new Color(0, 0, 0, 0);
    // 防御颜色1
    public Color m_defAddColor = new Color(1f, 0x79 / 255f, 0, 0);
    // 防御颜色2
    public Color m_defRimColor = new Color(1f, 0x99 / 255f, 0, 0);

    public GameObject[] m_Monster;
    public Material m_mat;
    /// <summary>
    /// Copy of m_mat made in Awake; coloring this copy leaves the shared material unchanged.
    /// </summary>
    public Material m_matTemp;

    public GameObject m_skillShowObjPrefab;
    public GameObject m_skillShowObj;

    /// <summary>
    /// Seconds left to show m_skillShowObj; -1 means it is not showing.
    /// </summary>
    public float m_skillShowTims;
    public float SHOW_TIME;

    /// <summary>
    /// Sets the property once per frame while t has not passed time. The ratio t / time is taken
    /// before t advances, and Color.Lerp clamps it to 0..1. A null material or a non-positive time
    /// ends the routine at once.
    /// </summary>
    IEnumerator ChangeColorEnum(Material mat, int propertyID, Color from, Color to, float time)
    {
        if (!mat || time <= 0)
        {
            yield break;
        }
        float t = 0;
        while (t <= time)
        {
            Color c = Color.Lerp(from, to, t / time);

            t += Time.deltaTime;

            mat.SetColor(propertyID, c);
            yield return null;
        }
        yield break;
    }

    public void SetMonsterMat(Material mat)
    {
        for (int i = 0; i < m_Monster.Length; i ++)
        { 
            // Replaces the material on each listed object, so every entry in m_Monster needs a
            // renderer.
            m_Monster[i].renderer.material = mat;
        }
    }

    private void StartSkill()
    {
        // Swaps to the copy before fading so only these renderers change color; both fades start
        // from m_basicColor.
        SetMonsterMat(m_matTemp);
        m_skillShowObj.SetActive(true);
        StartCoroutine(ChangeColorEnum(m_matTemp, PropertyToId.Property_ID_ADDCOLOR, m_basicColor, m_defAddColor, 0.2f));
        StartCoroutine(ChangeColorEnum(m_matTemp, PropertyToId.Property_ID_RIMCOLOR, m_basicColor, m_defRimColor, 0.2f));
    }

    public override void EndSkill()
    {
        // Only fades the colors back; the renderers keep m_matTemp until OnDespawn restores m_mat.
        StartCoroutine(ChangeColorEnum(m_matTemp, PropertyToId.Property_ID_ADDCOLOR, m_defAddColor, m_basicColor, 0.2f));
        StartCoroutine(ChangeColorEnum(m_matTemp, PropertyToId.Property_ID_RIMCOLOR, m_defRimColor, m_basicColor, 0.2f));
    }

    // Use this for initialization
    void Awake()
    {
        InitDefendShow();
        m_skillShowTims = -1;

        m_matTemp = new Material(m_mat);
    }

    private void InitDefendShow()
    {
        // The effect object is optional; without a prefab, nothing is created here.
        if (m_skillShowObjPrefab != null)
        {
            m_skillShowObj = Instantiate(m_skillShowObjPrefab) as GameObject;
            m_skillShowObj.transform.parent = m_shootPoint[0];
            m_skillShowObj.transform.localPosition = Vector3.zero;
            m_skillShowObj.SetActive(false);
        }
    }

    public void UpdateSkillShow()
    {
        if (m_skillShowTims < 0)
        {
            return;
        }

        // Counts down once per frame. The first frame below zero hides the effect, and after that
        // the timer stays negative.
        m_skillShowTims -= Time.deltaTime;
        if (m_skillShowTims < 0)
        {
            if (m_skillShowObj != null)
            { 
                m_skillShowObj.SetActive(false);
            }
        }
    }

    void Update()
    {
        // 被动状态不执行处理
        if (isPassiveUpdate)
        { 
            return;
        }

        UpdateSkillShow();
    }

    // 被动升级
    public override void SelfUpdate()
    {
        m_skill2.SelfUpdate();
        UpdateShootObjBuff();
        UpdateSkillShow();
    }

    // 创建的时候调用
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        m_skill2.OnSpawn(sender, e);
    }

    // 回收的时候调用
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        StopAllShootParticle();
        // Stops any fade still running, then hides the effect and puts the shared material back on
        // every renderer.
        StopAllCoroutines();
        m_skillShowTims = -1;
        if (m_skillShowObj != null)
        {
            m_skillShowObj.SetActive(false);
        }
        SetMonsterMat(m_mat);
        m_skill2.OnDespawn(sender, e);
    }

    public override void CastSkill(int skillNum)
    {
        // Skill 1 copies targets, troops, damage and groups into the linked skill and casts it,
        // then falls through so the defense visual also plays.
        if (skillNum == 1)
        {
            // 发现第二个技能, 则放第二个
            m_skill2.m_targets = m_targets;
            m_skill2.m_tTroop = m_tTroop;
            m_skill2.m_delHp = m_delHp;
            m_skill2.m_groupIndex = m_groupIndex;
            m_skill2.CastSkill(0);
        }

        StartSkill();
        // Set after StartSkill, so every cast restarts the full show countdown.
        m_skillShowTims = SHOW_TIME;
    }

    public override void ClearTargets()
    {
        base.ClearTargets();
        m_skill2.ClearTargets();
    }
}
