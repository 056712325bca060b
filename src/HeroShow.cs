/*
 * Caches the hero's HeroRota and forwards rotation requests to it; in debug mode it also applies
 * its own ambient light and shadow distance.
 */
using System;
using UnityEngine;

public class HeroShow:MonoBehaviour
{
	public  GameObject  hero;
	public  Color       ambientLight;
	public  float       shadowDis;
	public  bool        debugHeroShow;
	
	private HeroRota    heroRota;
	
	void    Start()
	{
        Debug.Log(((UnityEngine.Object)hero).ToString());
		heroRota = hero.GetComponent<HeroRota>();
		if (debugHeroShow)
		{
			RenderSettings.ambientLight = ambientLight;
			QualitySettings.shadowDistance = shadowDis;
		}
	}
	
	public    void    RotaHero(int direction)
	{
		heroRota.RotaHero(direction);
	}
}
