/*
 * Shows a hero head portrait through its own camera. On wake it moves the hero mesh to a fixed
 * screen position given in Flash coordinates. On enable it attaches itself to the main camera and
 * hides every head, and on start it shows the default head. Selecting a head sets the camera
 * background and caches that head's HeroHeadControl, to which head states are then forwarded.
 */
using UnityEngine;

public class HeroHead : MonoBehaviour 
{
	public HeroHeadControl  headControl;
 
	public Camera  relativeCam;
	public GameObject  heroMesh;
	
	public GameObject[] heroHeads;
	public Camera  heroCam;
	 
	public int defaulthero;

	float   counter;
	Vector3 dertaPos;
	
	private int m_headIndex;	
	
	// Use this for initialization
	void Awake () 
	{
		Vector3 screenpos;

		float screenx;
		float screeny;
		float x = 110.05f;  
        float y = 978.95f;
		 
		// The fixed point is converted to screen pixels, then back to world space at the mesh's
		// current depth from relativeCam, so only its position on screen changes.
		screenx = GameUtils.TransFlashXToScreen(x); 
		screeny = GameUtils.TransFlashYToScreen(y); 

		counter	= 0.0f;		
		dertaPos = this.relativeCam.transform.position - this.heroMesh.transform.position;
		screenpos = relativeCam.GetComponent<Camera>().WorldToScreenPoint(heroMesh.transform.position);
		Vector3 targetpos = relativeCam.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(screenx, screeny, screenpos.z));
		heroMesh.transform.position = targetpos;
	}

	void Start()
	{
		SetHeroHeads(defaulthero);
	}
 		 
	public  void  OnEnable()
	{
		Camera uiCamera = Camera.main;
		this.gameObject.transform.parent = uiCamera.transform;
		DisableAllHeroHeads();
	}
																
	public  void  OnDisable()
	{   
		// Clearing both makes SetHeroHeadState do nothing until a head is selected again.
		m_headIndex = -1;
		headControl = null;
	}

	public  void DisableAllHeroHeads()
	{
		for(int i = 0; i < heroHeads.Length; i++)
		{
			heroHeads[i].SetActive(false);
		}
	}

	public  void  SetHeroHeads(int headindex)
	{
		// Negative indices are ignored; other heads stay as they were, and only the chosen one is
		// activated.
		if(headindex < 0)
		{
			return;
		}
		    
		SetCameraBackGround(headindex);
		heroHeads[headindex].SetActive(true);
		
		m_headIndex = headindex;
	 	headControl = heroHeads[headindex].GetComponentInChildren<HeroHeadControl>();	
		
	}
	
	public    void    SetCameraBackGround(int headindex)
	{
		// Head 0 gets a dark red background, every other index a dark blue one.
		if(headindex == 0)
		{
			heroCam.backgroundColor = new Color(77f / 255f, 12f / 255f, 12f / 255f);//RGB(77, 12, 12)
		}else{
			heroCam.backgroundColor = new Color(14f / 255f, 29f / 255f, 47f / 255f);
		}
	}
	
	public  void  SetHeroAnim(int anim)
	{
		
	}
	
	public  void  SetHeroHeadState(int headstate)
	{
		// Until SetHeroHeads runs, headControl is null, so this check also covers the time before
		// any head is chosen.
		if(m_headIndex == -1 || headControl == null)
		{
			return;
		}
		
		headControl.SetHeroHeadState(headstate);
	}
	
	public  void  SetInBattle()
	{
		
	}
}
