/*
 * Drives a chest's legacy Animation clips and a companion open effect, and lets a chapter map
 * point choose the clip from its finished flag. ChapterBoxPoint forwards OpenBox to its
 * BoxAnimation. In InitPoint it shows the opened pose for finished points and idle for the rest.
 * OpenEnd then tells Lua that the chest has opened.
 */
using UnityEngine;

public class BoxAnimation : MonoBehaviour {

	public Animation m_anim;

	public GameObject openEffectPrefab;
	public GameObject openEffectObj;

	public void Awake()
	{
		if (openEffectPrefab != null)
		{
			// The effect is parented to the grandparent transform, so it sits at that object's
			// origin instead of following this transform.
			openEffectObj = Instantiate (openEffectPrefab) as GameObject;
			openEffectObj.transform.parent = this.transform.parent.parent;
			openEffectObj.transform.localPosition = Vector3.zero;
			openEffectObj.SetActive(false);
		}

		m_anim = GetComponent<Animation> ();
		// Starting in idle keeps the effect hidden until OpenBox runs.
		Idle ();

	}

	public void OpenBox()
	{
		if (m_anim != null)
		{
			m_anim.Play ("opening");
			openEffectObj.SetActive(true);
		}
	}

	public void OpenEnd()
	{
		if (m_anim != null)
		{
			m_anim.Play ("opened");
			openEffectObj.SetActive(false);
		}
		// Lua is notified even when no Animation component was found.
		LuaChapterBoxOpened luaChapterBoxOpened = LuaMessageWrapper.Instance.GetLuaFunction<LuaChapterBoxOpened>(LuaMessageID.ChapterBoxOpened); 
		if (luaChapterBoxOpened != null)
			luaChapterBoxOpened.Invoke();
	}

	public void BoxFinished()
	{
		if (m_anim != null)
		{
			m_anim.Play ("opened");
			openEffectObj.SetActive(false);
		}
	}

	public void Idle()
	{
		if (m_anim != null)
		{
			m_anim.Play ("idle");
			openEffectObj.SetActive(false);
		}
	}
}

public class ChapterBoxPoint : ChapterPointBase {

	public BoxAnimation box;

	public override void OnSpawn (object sender, System.EventArgs e)
	{
		base.OnSpawn (sender, e);
	}
	
	public override void OnDespawn (object sender, System.EventArgs e)
	{
		base.OnDespawn (sender, e);
	}

	public void OpenBox()
	{
		if (box != null)
		{
			box.OpenBox();
		}
	}

	public override void InitPoint ()
	{
		base.InitPoint ();
		if(m_isFinish == true)
		{
			if (box != null)
			{
				box.BoxFinished();
			}
		}
		else
		{
			if (box != null)
			{
				box.Idle();
			}
		}
	}

}
