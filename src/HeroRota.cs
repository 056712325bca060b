/*
 * Turns the hero body about the world up axis by a small fixed step per RotaHero call, with the
 * direction chosen by a Lua constant.
 */
using UnityEngine;

public class HeroRota : MonoBehaviour 
{
	public  GameObject  heroBody;
	private Rect        touchRect;
	
	private  Vector3    save_rotation;
	void    Start()
	{
		touchRect.x = 0;
		// The rectangle covers the full width and the middle third of the screen height.
		touchRect.y = Screen.height / 3f;
		touchRect.width = Screen.width;
		touchRect.height = Screen.height / 3f;
	}
	
	void    Update()
	{
		UpdateHeroRotation();
	}
	
	void    UpdateHeroRotation()
	{
		if (!heroBody)
		{
			return;
		}
	}
	
	public    void    RotaHero(int direction)
	{
		if (!heroBody)
		{
			return;
		}
		// Any direction other than the clockwise constant rotates the other way.
		if (direction == InvokeLua.Instance.GetLuaConst("SA_HeroRotaDirection.Clockwise"))
		{
			heroBody.transform.RotateAround(Vector3.up,  0.1f);
		}
		else
		{
			heroBody.transform.RotateAround(Vector3.up, -0.1f);
		}
	}
	
	void    ResetRotationHero()
	{
	}
}
