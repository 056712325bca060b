/*
 * Fades a halo ring's material alpha in and out and hosts a cast-skill particle effect.
 * SetRallyNum picks the normal or rally ring and takes its material, which SetVisible and the
 * per-frame fade steps then write to, so SetRallyNum has to run first. SetVisible sets one of two
 * fade flags, and Update advances whichever is set by Time.deltaTime over m_tCount seconds. The
 * cast-skill effect is created by SetCastSkillParticle, started by PlayCastSkill and timed out by
 * a two-second countdown.
 */
using UnityEngine;

public class BattleHaloShowControl : MonoBehaviour
{
	Material				m_myMaterial;

	float					m_alpha;	//当前透明值

	public bool				m_isToVisible;  //开始显示

	public	bool			m_isToUnvisible;		//开始隐藏

	/// <summary>
	/// Fade length in seconds, 0.6 from Awake; alpha tracks m_t divided by this value.
	/// </summary>
	public	float			m_tCount;

	public	float			m_t;

	bool					m_init;
	public	GameObject		m_normalR;

	public	GameObject		m_rallyR;

    public  GameObject[] m_rallyNumObj;

    public int m_rallyNum;

    public GameObject m_castSkillBigPrefab;

    public GameObject m_castSkillSmallPrefab;

    public ParticleSystem m_castSkill;

    public bool isPlayCastSkill;

    public float m_CastSkillTime;


    void Awake()
	{
		m_tCount = 0.6f;

		m_init				= false;

		m_t					= 0;

		m_alpha				= 0;

        isPlayCastSkill = false;

		
	}

    public void SetCastSkillParticle(bool isBig)
    {
        GameObject cast = null;

        if (isBig)
            cast = UnityEngine.Object.Instantiate(m_castSkillBigPrefab) as GameObject;
        else
            cast = UnityEngine.Object.Instantiate(m_castSkillSmallPrefab) as GameObject;


        if (cast != null)
        {
            // Rotation is set before parenting, and assigning transform.parent keeps the world
            // pose, so the 180-degree yaw ends up in world space; scale is set after parenting, so
            // it is local.
            cast.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            cast.transform.parent = this.transform;
            cast.transform.position = this.transform.position;
            cast.transform.localScale = Vector3.one; 
            m_castSkill = cast.particleSystem;
            if (m_castSkill != null)
            {
                m_castSkill.Stop();
            }
        }       
    }

    public void PlayCastSkill()
    {
        if(m_castSkill!= null)
        {
            m_castSkill.Play();
            isPlayCastSkill = true;
            m_CastSkillTime = 2f;
        }
    }

    /// <summary>
    /// Counts down the 2 seconds set by PlayCastSkill and, once below zero, parks the timer at -1
    /// and clears isPlayCastSkill.
    /// </summary>
    public void UpdateAutoStopSkillParticle()
    {
        if (!isPlayCastSkill)
            return;
        m_CastSkillTime -= Time.deltaTime;
        if (m_CastSkillTime < 0)
        {
            m_CastSkillTime = -1;
            isPlayCastSkill = false;
        }
    }

    public void SetRallyNum(int rallyNum)
    {
        // Counts 1 to 5 show the rally ring plus marker rallyNum - 1, so 3 lights
        // m_rallyNumObj[2]; 0, negatives and anything above 5 fall back to the normal ring.
        if (rallyNum > 0 && rallyNum <= 5)
        {
            m_rallyR.SetActive(true);
            m_myMaterial = m_rallyR.GetComponent<MeshRenderer>().material;
            m_rallyNumObj[rallyNum - 1].SetActive(true);
        }
        else
        {
            m_normalR.SetActive(true);
            m_myMaterial = m_normalR.GetComponent<MeshRenderer>().material;
        }
        m_myMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, 0);
    }
	void Update()
	{
		UpdateToVisible();
		UpdateToUnvisible();
        UpdateAutoStopSkillParticle();
	}

	void OnDestroy()
	{
		UnityEngine.Object.Destroy(m_myMaterial);
	}

	public void SetVisible(bool visible)
	{
		// On the first call there is no fade out: hiding just hides the object at alpha 0, while
		// showing starts a fade in from 0.
		if(!m_init)
		{
            Common.SetObjectVisible(transform, visible);
			if(visible)
			{
				m_isToVisible	= true;

				m_isToUnvisible = false;

                Common.SetObjectVisible(transform, true);

				m_t = 0f;

				m_alpha 		= 0;

			}
			else
			{
				m_t = 0f;

				m_alpha = 0;
			}

			m_myMaterial.SetFloat(PropertyToId.Property_ID_ALPHA,m_alpha);

			m_init			= true;
		}
		else
		{
			if(visible)
			{
				m_isToVisible	= true;

				m_isToUnvisible = false;

                Common.SetObjectVisible(transform, true);
			}
			else
			{

				m_isToUnvisible = true;

				m_isToVisible = false;

                Common.SetObjectVisible(transform, true);
			}

			// Deriving m_t from the current alpha lets a reversal resume mid-fade: at alpha 0.5,
			// m_t becomes 0.3 of 0.6, so fading back out takes 0.3 seconds; the immediate update
			// calls push the alpha this frame.
			m_t = m_alpha * m_tCount;
			UpdateToVisible();
			UpdateToUnvisible();
		}
	}

	void UpdateToVisible()
	{
		if(!m_isToVisible)
			return;

		if(m_t >= m_tCount)
		{
			m_t				= m_tCount;

			m_isToVisible	= false;

			m_alpha			= 1;

			m_myMaterial.SetFloat(PropertyToId.Property_ID_ALPHA,m_alpha);


		}
		else
		{
			// Writes the alpha computed on the previous step before advancing, so the material
			// lags one frame and reaches 1 only in the clamp branch.
			m_myMaterial.SetFloat(PropertyToId.Property_ID_ALPHA,m_alpha);

			m_t 			+= Time.deltaTime;

			m_alpha 		= m_t	/ m_tCount;
		}
	}

	void UpdateToUnvisible()
	{
		if(!m_isToUnvisible) 
			return;

		if(m_t <= 0)
		{
			m_t				= 0;

			m_isToUnvisible	= false;

			m_alpha			= 0;

			m_myMaterial.SetFloat(PropertyToId.Property_ID_ALPHA,m_alpha);

            // The object stays visible for the whole fade out and is hidden only here.
            Common.SetObjectVisible(transform, false);
		}
		else
		{
			m_myMaterial.SetFloat(PropertyToId.Property_ID_ALPHA,m_alpha);

			m_t 			-= Time.deltaTime;

			m_alpha 		= m_t	/ m_tCount;
		}
	}
}
