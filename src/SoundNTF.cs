/*
 * Registers its own GameObject as the sound manager's 2D sound holder when it wakes.
 */
using UnityEngine;

public class SoundNTF :MonoBehaviour{

	private void Awake()
	{
		SoundManager.m_isfirst = true;
		SoundManager.getInstance().m_2dsoundHolder = gameObject;
		SoundManager.getInstance().Get2DSoundHolder();
	}
}
