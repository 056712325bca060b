/*
 * Plays a defend visual on the monster. CastSkill puts a private copy of m_mat on every monster
 * renderer and shows the skill object at the first shoot point for SHOW_TIME seconds. It also
 * fades the add and rim colors up over 0.2 s; EndSkill fades them back down. OnDespawn stops the
 * fades, hides the object and puts the shared m_mat back.
 */
using UnityEngine;
using System.Collections;

public class FVMonsterMotherShip1DefSkill : FVMotherShipSkillBase {
	public GameObject[] m_Monster;
	public Material m_mat;
	public Material m_matTemp;

	public GameObject m_skillShowObjPrefab;
	public GameObject	m_skillShowObj;
	public float 		m_skillShowTims;
	public float		SHOW_TIME;
	public Color m_basicColor = new Color(0,0,0,0);
	public Color m_defAddColor = new Color(255/255f, 121/255f, 0, 0);
	public Color m_defRimColor = new Color(255/255f,  153/255f, 0, 0);

    /// <summary>
    /// Each frame writes the lerp at the current t, then advances t. The loop stops once t passes
    /// time, so the last value written can fall just short of 'to'. Does nothing when mat is
    /// missing or time is zero or less.
    /// </summary>
    private IEnumerator ChangeColorEnum(Material mat, int propertyID, Color from, Color to, float time) {
		if(mat && time > 0) {
			float t = 0;
			while(t <= time) {
				Color _col = Color.Lerp(from, to, t/time);
				t += Time.deltaTime;
				mat.SetColor(propertyID, _col);
				yield return 0;
			}
		}
	}

	public void SetMonsterMat(Material mat) {
		for(int i = 0; i < m_Monster.Length; i++) {
			// Assigns the same material instance to every monster, so one color fade reaches all
			// of them.
			m_Monster[i].renderer.material = mat;
		}
	}

	private void StartSkill() {
		SetMonsterMat(m_matTemp);
		m_skillShowObj.SetActive(true);
		StartCoroutine(ChangeColorEnum(m_matTemp, PropertyToId.Property_ID_ADDCOLOR, m_basicColor, m_defAddColor, 0.2f));
		StartCoroutine(ChangeColorEnum(m_matTemp, PropertyToId.Property_ID_RIMCOLOR, m_basicColor, m_defRimColor, 0.2f));
	}

	public override void EndSkill() {
		StartCoroutine(ChangeColorEnum(m_matTemp, PropertyToId.Property_ID_ADDCOLOR, m_defAddColor, m_basicColor, 0.2f));
		StartCoroutine(ChangeColorEnum(m_matTemp, PropertyToId.Property_ID_RIMCOLOR, m_defRimColor, m_basicColor, 0.2f));
	}

	private void Awake() {
		InitDefendShow();
		m_skillShowTims = -1;
		// A copy, so the color fades change only this skill's monsters and never m_mat itself.
		m_matTemp = new Material(m_mat);
	}

	private void InitDefendShow() {
		if(m_skillShowObjPrefab != null) {
			m_skillShowObj = GameObject.Instantiate(m_skillShowObjPrefab) as GameObject;
			m_skillShowObj.transform.parent = m_shootPoint[0];
			m_skillShowObj.transform.localPosition = Vector3.zero;
			m_skillShowObj.SetActive(false);
		}
	}

	/// <summary>
	/// m_skillShowTims -1 means idle. Any value of zero or more counts down, and the object is
	/// hidden once it drops below zero.
	/// </summary>
	public void UpdateSkillShow() {
		if(m_skillShowTims >= 0) {
			m_skillShowTims -= Time.deltaTime;
			if(m_skillShowTims < 0 && m_skillShowObj != null) {
				m_skillShowObj.SetActive(false);
			}
		}
	}

	private void Update() {
		if(isPassiveUpdate) {
			return;
		}
		UpdateSkillShow();
	}

	public override void SelfUpdate() {
		UpdateShootObjBuff();
		UpdateSkillShow();
	}

	public override void OnSpawn(object sender, System.EventArgs e) {
		base.OnSpawn(sender, e);
	}

	public override void OnDespawn(object sender, System.EventArgs e) {
		StopAllShootParticle();
		// Stops any running fade and resets the timer, so a reused instance starts idle with the
		// original material.
		StopAllCoroutines();
		m_skillShowTims = -1;
		if(m_skillShowObj != null) {
			m_skillShowObj.SetActive(false);
		}
		SetMonsterMat(m_mat);
	}

	public override void CastSkill(int skillNum) {
		StartSkill();
		m_skillShowTims = SHOW_TIME;
	}
}
