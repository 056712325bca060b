/*
 * Runs a two-stage timed effect against this object's own CombatComponent. Init sets a delay and a
 * lifetime. When the delay ends, the ball particle is shown, SkillComponent's StopNewShield1 runs
 * and m_damage is taken from HP. When the lifetime then ends, the particle is hidden and m_damage
 * is taken again.
 */
using UnityEngine;

public class SkillBallLighting : MonoBehaviour {

	private GameObject balllight_particle;
	public GameObject balllight_p_prefab;
	private CombatComponent enemyCombat;
	
	private float m_t;
	private float m_pret;
	
	private int m_damage;
	public Transform m_lightingBallPoint;

	private void Awake(){
		enemyCombat = (transform.GetComponent<CombatComponent>());

		Transform pos = m_lightingBallPoint;
		if(pos != null)
		{
			balllight_particle = Instantiate(balllight_p_prefab, pos.position, pos.rotation) as GameObject;
            balllight_particle.transform.localScale = pos.localScale;
			balllight_particle.transform.parent = pos; 
			balllight_particle.SetActive(false);
		}
		
		// -1 marks both timers as idle.
		m_t = -1f;
		m_pret = -1f;
	}
	
	private void Update(){
		
		// The lifetime countdown below waits until the delay has finished.
		if(m_pret > 0f)
		{
			m_pret -= Time.deltaTime;
			if(m_pret < 0f)
			{
				m_pret = 0f;
				balllight_particle.SetActive(true);
				GetComponent<SkillComponent>().StopNewShield1();
				enemyCombat.addHp(-m_damage,true);
			}
			return;
		}
		
		
		if(m_t > 0f)
		{
			m_t -= Time.deltaTime;
			if(m_t <= 0f)
			{
				m_t = -1f;
				balllight_particle.SetActive(false);
				enemyCombat.addHp(-m_damage,true);
			}
		}
	}
	
	public void Init(float timebefore,float lifetime, int damage){
		// Without m_lightingBallPoint no particle was created in Awake, so Init is ignored.
		if(balllight_particle == null)
		{
			return;
		}
		
		m_t = lifetime;
		m_pret = timebefore;
		
		m_damage = damage;
	}
}
