/*
 * Drives a head Animator's integer HeroHeadState: a state applied from outside holds for 1.5
 * seconds, after which Update returns it to the Normal value read from Lua.
 */
using UnityEngine;

public class HeroHeadControl : MonoBehaviour 
{
	private  bool   m_needUpdateState;
	private  int    currentState;
	private  float  stateTime;
	
	public   Animator   animator;
	
	void    Start()
	{
		animator = this.gameObject.GetComponent<Animator>();
		m_needUpdateState = false;
		currentState = InvokeLua.Instance.GetLuaConst("SA_HeroHeadAnimState.Normal");
	}
	
	void    Update()
	{
		UpdateHeroHeadState();
	}
	
	/*状态大的就可以把当前状态修改*/
	public  void    SetHeroHeadState(int headstate)
	{
		// Only a value less than or equal to the current state is applied; applying one, including
		// the same state again, restarts the 1.5-second hold.
		if(headstate <= currentState)
		{
			currentState = headstate;
			animator.SetInteger("HeroHeadState", currentState);
			stateTime = 1.5f;
			m_needUpdateState = true;
		}
	}
	
	void    UpdateHeroHeadState()
	{
		if(m_needUpdateState)
		{
			stateTime -= Time.deltaTime;
			if(stateTime <= 0)
			{
				stateTime = 0.0f;
				currentState = InvokeLua.Instance.GetLuaConst("SA_HeroHeadAnimState.Normal");
				animator.SetInteger("HeroHeadState", currentState);
				m_needUpdateState = false;
			}
		}
	}
}
