/*
 * Plays a random 2D sound from a list and shows or hides a star object, starting its animation
 * when shown.
 */
using UnityEngine;

public class HeroEvent : MonoBehaviour 
{
	public  GameObject  m_star;
	void    PlaySound(string strSound)
	{
		if(NewHeroShowMgr.getInstance().CanPlaySound())
		{
			// Names are '|'-separated; the int overload of Random.Range excludes its upper bound,
			// so every index is valid.
			string[]  strSoundArray = strSound.Split('|');
			int    idx = Random.Range(0, strSoundArray.Length);
			SoundManager.Play2DSound(strSoundArray[idx], false, false, 1f);
		}
	}
	
	public  void     OnUnlockCameraAnimStart()
	{
		if (m_star)
		{
			m_star.SetActive(true);
			m_star.gameObject.animation.Play();
		}
	}
	public  void     OnUnlockCameraAnimEnd()
	{
		if (m_star)
		{
			m_star.SetActive(false);
		}
	}
}
