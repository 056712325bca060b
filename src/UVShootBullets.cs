/*
 * Fires a pooled bullet at the given target or, when none is given, at a randomly selected one
 * after turning to face it. Bullets go under one unparented static container that the first
 * instance's Awake creates.
 */
using UnityEngine;

public class UVShootBullets : UVShootBase
{
    public Transform shootPoint;
	static GameObject allBullets;

	public override void ShootTargetByAnim(GameObject target)
	{
		//selected target
		if (target == null)
		{
            SelectTarget();
			
			if (m_target != null)
				transform.LookAt(m_target.transform.position);
		}else{
			m_target = target.transform;
		}
		
		GameObject new_fire ;

		new_fire = PoolManager.Spawn("bullet",false);

		new_fire.transform.parent = allBullets.transform;

        int afterDamageEffect = 0;
        // Any nonzero special effect id becomes the value 1 passed to the bullet.
        if (m_specialEffect != 0) {
            afterDamageEffect = 1;
        }
        new_fire.GetComponent<Bullet>().Init(transform.position,m_target,1f,0,afterDamageEffect);

        SoundManager.PlayRandom2DSound("sfx_bat_hovercraft_fire", false, 4, transform.position);
	}
	
	protected  void Awake()
	{	
		if (allBullets == null)
		{	
            allBullets = new GameObject("AllBullets");
		}

        base.Awake();
	}
	
	void InitParticle()
	{
	}
}
