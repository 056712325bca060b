/*
 * Shows the open flag object only while the boss exists and the closed one otherwise; HiddenAll
 * hides both.
 */
using UnityEngine;
public class WorldBossFlag : MonoBehaviour {

    public GameObject openObject;
    public GameObject closeObject;
    public GameObject shootPrefab22;

	public enum BOSS_SHOW_SATE
	{
		BOSS_NO_EXISTS=1,
		BOSS_EXISTS = 2,
		BOSS_FIGHTING = 3,
		BOSS_HAS_END = 4,
		BOSS_KILLED = 5
	}
	public void SetState(BOSS_SHOW_SATE state)
	{
		// Every state except BOSS_EXISTS, including fighting, ended and killed, shows closeObject.
		bool show = state == BOSS_SHOW_SATE.BOSS_EXISTS;
		openObject.SetActive(show);
		closeObject.SetActive(!show);
	}

	public void HiddenAll()
	{
		bool show = false;
		openObject.SetActive(show);
		closeObject.SetActive(show);

	}
}
