/*
 * Drives a world-map label for a player. It keeps the label turned toward the main camera every
 * frame, lays out the name, level, military and diplomacy pieces around the name text, and scales
 * the whole label by camera distance. Once per second it counts holiday-expression expiry times
 * still in the future and spawns, updates or despawns a pooled marker to match. Icon objects are
 * reached through properties that try to fetch a PlayerInfoIcon on demand. InitPlayerInfo, also
 * run from OnEnable when the name is set, resets the transform, does the layout and then the
 * scaling.
 */
using System;
using UnityEngine;
using System.IO;

public class PlayerInfo : MonoBehaviour 
{

	private const float maxScale = 3;
	private const float minScale = 2 ;
	public const float k_CityNameScaleOneHeight = 30;
	
	public bool isWorldMapUpdate = true; 
	/// <summary>
	/// Computed once when the component is created, as 30 times the FOV that CameraUtils gives for
	/// a camera distance of 30; setPlayeInfoScale derives its distance threshold from it.
	/// </summary>
	private float standardDisFov = k_CityNameScaleOneHeight * CameraUtils.Instance.GetFovByCameraDis(k_CityNameScaleOneHeight);


	public const float TxtScale = 0.65f;	
	public Vector3 playerIconOff = new Vector3(-0.75f, 0.0f, 0.75f);
	private bool m_isOpenIcon = false;
	
	private const int customPlayerIcomIndex = 11;
	public string m_customAvater = string.Empty;
	
	private PlayerInfoIcon playerIconCom;
	
	public bool isMycity;
	
	#region Properties

	/// <summary>
	/// Each icon property follows the same pattern: if no PlayerInfoIcon is cached it asks
	/// InitPlayerInfoIcon for one, and returns null when that yields none, so callers must check
	/// for null.
	/// </summary>
	public GameObject[] allHeadIcon
    {
        get
		{
			if(playerIconCom == null)
			{
				playerIconCom = InitPlayerInfoIcon();
			}
			if(playerIconCom != null)
			{
				return playerIconCom.allHeadIcon;
			}
			return null;
		}
    }

    public GameObject playerIcon
    {
        get
		{
			if(playerIconCom == null)
			{
				playerIconCom = InitPlayerInfoIcon();
			}
			if(playerIconCom != null)
			{
				return playerIconCom.playerIcon;
			}
			return null;
		}
    }
	
	public GameObject playerFlagRoot
    {
        get
		{
			if(playerIconCom == null)
			{
				playerIconCom = InitPlayerInfoIcon();
			}
			if(playerIconCom != null)
			{
				return playerIconCom.playerFlagRoot;
			}
			return null;
		}
    }

	public GameObject playerFlag
    {
        get
		{
			if(playerIconCom == null)
			{
				playerIconCom = InitPlayerInfoIcon();
			}
			if(playerIconCom != null)
			{
				return playerIconCom.playerFlag;
			}
			return null;
		}
    }
	
	public Transform playerIconTrans
    {
        get
		{
			if(playerIconCom == null)
			{
				playerIconCom = InitPlayerInfoIcon();
			}
			if(playerIconCom != null)
			{
				return playerIconCom.playerIconTrans;
			}
			return null;
		}
    }
	
	public GameObject[] allTitleIcon
    {
        get
		{
			if(playerIconCom == null)
			{
				playerIconCom = InitPlayerInfoIcon();
			}
			if(playerIconCom != null)
			{
				return playerIconCom.allTitleIcon;
			}
			return null;
		}
    }

	public string[] allTitleIconStr
    {
        get
		{
			if(playerIconCom == null)
			{
				playerIconCom = InitPlayerInfoIcon();
			}
			if(playerIconCom != null)
			{
				return playerIconCom.allTitleIconStr;
			}
			return null;
		}
    }

	public GameObject titleIconRoot
    {
        get
		{
			if(playerIconCom == null)
			{
				playerIconCom = InitPlayerInfoIcon();
			}
			if(playerIconCom != null)
			{
				return playerIconCom.titleIconRoot;
			}
			return null;
		}
    }
	
	public GameObject customPlayerIcon
    {
        get
		{
			if(playerIconCom == null)
			{
				playerIconCom = InitPlayerInfoIcon();
			}
			if(playerIconCom != null)
			{
				return playerIconCom.customPlayerIcon;
			}
			return null;
		}
    }
	
	public Transform cachedTrans
	{
        get
		{
			// Caches the transform on first use; SetFaceToCamera reads it every frame.
			if(_cachedTrans == null)
			{
				_cachedTrans = transform;
			}
			return _cachedTrans;
		}
	}
	// the directory which can store the icon
	public string TexturPath
	{
		get
		{
			string path = null;
			// The trailing slash lets LoadCustomPlayerIconByIO append a bare file name.
			path = CustomResManager.docResPath + "/data2/portraits/";
			return path;
			
		}
	}
	#endregion
	
	void Start () 
	{
		// SetFaceToCamera fetches this again if it is still null here.
		cameraTrans = CameraUtils.Instance.mainCameraTrans;
	}
	
	#region 军衔
	public GameObject[] allMilitaryIcon;
	public string[] allMilitaryStr;
	public GameObject militaryRoot;
	#endregion
	
	#region 联盟旗帜
	public GameObject unionIconBase;
	public GameObject playerTxt;
	public Transform nameBg;
	public Transform Txt;
	#endregion
	
	#region 外交关系
	public GameObject level;
	public Material[] allDiplomacyIcon;
	public GameObject DiplomacyRoot;
	public MeshRenderer DiplomacyIconRender;
	
	#endregion
	
	private double[] hallowmasExpression;
	private GameObject hallowmasExpObj;
	private int hallowmasPreCnt = 0;
	public void   SetHallowmasExpression(double[] hallowmasExpression)
	{
		// Only the array reference is stored; the marker changes on the next once-per-second check
		// in Update.
		this.hallowmasExpression = hallowmasExpression;
	}
	
	private void    UpdateHallowmasExpression()
	{
        // While hidden, the marker is deactivated but kept, so showing it again needs no respawn.
        if (isCanShowHallowmasExpObj == false)
        {
            if (hallowmasExpObj)
            {
                GameUtils.TrySetAcitve(hallowmasExpObj, false);
            }

            return;
        }
		if(hallowmasExpression == null || hallowmasExpression.Length <= 0)
		{
			return;
		}
		string kHallowmasExpObjPath = "HalloweenExpression";
		int    expressionCnt = 0;
		for (int i = 0; i < hallowmasExpression.Length; ++i)
		{
			// Entries are compared with server time in milliseconds, and only expiry times still
			// in the future count. Example: [now+5000, now-10] gives a count of 1.
			if (hallowmasExpression[i] > GameUtils.ServerTimeMSec)
			{
				expressionCnt++;
			}
		}
		if (expressionCnt == 0)
		{
			// Once all have expired, the pooled marker is returned and the previous count reset,
			// so a later non-zero count spawns it afresh.
			if (hallowmasExpObj)
			{
				PoolManager.Despawn(hallowmasExpObj);
				hallowmasExpObj = null;
				hallowmasPreCnt = 0;
			}
		}
		else
		{
			// The marks are redone only when the count changes, not on every check.
			if(hallowmasPreCnt != expressionCnt)
			{
				hallowmasPreCnt = expressionCnt;
				if (!hallowmasExpObj)
				{
					 GameObject obj = PoolManager.Spawn(kHallowmasExpObjPath);
					// Parented to this label's parent at local zero, so it follows the parent
					// object rather than this label's offset, rotation or scale.
					obj.transform.SetParent(transform.parent);
					obj.transform.localPosition = Vector3.zero;
					
					hallowmasExpObj = obj;
				}
				GameObject markChild1 = hallowmasExpObj.transform.FindChild("mark1").gameObject;
				GameObject markChild2 = hallowmasExpObj.transform.FindChild("mark2").gameObject;
				// Both marks are cleared first; one active expression shows mark1, two or more
				// show mark2.
				GameUtils.TrySetAcitve(markChild1, false);
				GameUtils.TrySetAcitve(markChild2, false);
				if (expressionCnt == 1)
				{
					GameUtils.TrySetAcitve(markChild1, true);
				}
				else
				{
					GameUtils.TrySetAcitve(markChild2, true);
				}
			}
		}
	}
	
	public void DespwanHallowmasExpression()
	{
		// The stored expiry times are dropped only when a marker exists; otherwise they are kept.
		if (hallowmasExpObj)
		{
			PoolManager.Despawn(hallowmasExpObj);
			hallowmasExpObj = null;
			hallowmasPreCnt = 0;
			hallowmasExpression = null;
		}
	}
	private bool    isCanShowHallowmasExpObj = true;
	public void     HideHallowmasExpression()
	{
		// The flag makes each later update keep the marker hidden until ShowHallowmasExpression
		// sets it again.
		isCanShowHallowmasExpObj = false;
		if (!hallowmasExpObj)
		{
			return;
		}
		GameUtils.TrySetAcitve(hallowmasExpObj, false);
	}
	public void     ShowHallowmasExpression()
	{
		isCanShowHallowmasExpObj = true;
		if (!hallowmasExpObj)
		{
			return;
		}
		GameUtils.TrySetAcitve(hallowmasExpObj, true);
	}
	public void  UpdatePlayerInfo()
	{
        SetFaceToCamera();

    }

    private void setPlayeInfoScale()
    {
        float kScale = CameraUtils.Instance.GetScaleFromDic(k_CityNameScaleOneHeight);

        // The threshold is standardDisFov × 3 × 3 / 2 / 10, that is 0.45 × standardDisFov.
        // Example: kScale 4.5 with the camera closer than that is capped at 3; farther away, or
        // with no CameraCtr, it becomes 4.5 × 2 / 3 = 3.
        float disByFov = standardDisFov * maxScale*maxScale / 2 / 10;

        if (CameraUtils.Instance.CameraCtr && CameraUtils.Instance.CameraCtr.curCameraDis < disByFov)
        {
            if (kScale > maxScale)
            {
                kScale = maxScale;
            }
        }
        else
        {
            kScale = kScale * minScale / maxScale;
        }
        // Only x and y are scaled; z keeps its current value.
        transform.localScale = new Vector3(kScale, kScale, transform.localScale.z);
    }
	private float timer = 0.0f;
	#region 城市名字,玩家名字 
	void	Update () 
	{
		UpdatePlayerInfo();
		
        timer += Time.deltaTime;
        if (timer < 1.0)
        {
            return;
        }
        // The timer resets to zero rather than subtracting one second, so the check runs about
        // once per second and any overshoot is dropped.
        timer = 0.0f;

        UpdateHallowmasExpression();
	}

	public void SetHeadIcon(string HeadStr)
	{
		string[] strArray = HeadStr.Split(new char[]{ '\u0002' });
		if (strArray.Length == 1) 
		{
			int iconIndex = int.Parse(strArray[0])-1;
			this.curPlayerIconId = iconIndex+1;
			if (iconIndex < 0)
				iconIndex = 0;		
		}
	}
	
	public void SetCustomHeadIcon(string filename)
	{		
	}
	
	public void SetTitleIcon(string iconStr)
	{
	}
	
	#endregion 
	
	#region 军衔,旗帜,外交关系
	public void SetMilitaryIcon(string iconStr)
	{		
	    // An empty string hides the whole military group; otherwise each icon shows only if its
	    // paired allMilitaryStr entry equals iconStr, so allMilitaryStr must be at least as long
	    // as allMilitaryIcon.
	    if(iconStr == string.Empty)
		{
			militaryRoot.SetActive(false);
			return;
		}
		else
		{
			militaryRoot.SetActive(true);
		}
		for(int i = 0; i < allMilitaryIcon.Length; ++i)
		{
			allMilitaryIcon[i].SetActive(allMilitaryStr[i] == iconStr);
		}
	}

	public void SetDiplomacyIcon(int owner)
	{
        // The diplomacy group is hidden whatever the owner value.
        DiplomacyRoot.SetActive(false);
	}
	
	int GetDiplomacyMaterialIndexByOwner(int owner)
	{
		// Maps the owner to an allDiplomacyIcon slot: the friendly setting gives 0, the enemy
		// setting 1, anything else -1; the constants are read from Lua on each call.
		if(owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.FriendlyBySetting"))
		{
			return 0;
		}
		if(owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.EnemyBySetting"))
		{
			return 1;
		}
		
		return -1;
	}
	
	void OnEnable()
	{
		if(Txt == null)
		{
			return;
		}
		
		// Layout runs on enable only when the name text is non-empty, since the name's bounds
		// drive every other position.
		if(Txt.GetComponent<TextMesh>().text != string.Empty)
		{
			InitPlayerInfo();
		}
	}
	
	public void SetUnionIconAndLevelPos()
	{
		if(unionIconBase == null || Txt == null)
		{
			return;
		}


		// Widths come from world-space renderer bounds passed through getLenth; dividing by
		// transform.localScale.x turns them into this label's local units.
		Bounds txtBounds = Txt.renderer.bounds;

		Transform containTrans = unionIconBase.transform.FindChild("contain");
		Bounds flagBounds =containTrans.FindChild("bg").renderer.bounds;
		Bounds lvBounds = level.transform.FindChild("bg").renderer.bounds;
		
		float nametxtLenth = getLenth(txtBounds, Txt, 0.0845f, 0.065f);
		float flaglenth = getLenth(flagBounds, unionIconBase.transform.FindChild("contain").FindChild("bg"),0.0975f, 0.0975f);
		float lvLenth = getLenth(lvBounds, level.transform.FindChild("bg"),0.0975f, 0.0975f);
		
		Vector3 lvPos = level.transform.localPosition;
		// The level sits right of the name at x = (name x + name width / 2 + level width / 2) /
		// scale. Example: name x 0, name width 2, level width 1 and scale 1 give 1.5.
		level.transform.localPosition = new Vector3((Txt.localPosition.x + nametxtLenth/ 2 + lvLenth / 2) / transform.localScale.x,lvPos.y,lvPos.z);
		// The military and diplomacy groups both sit left of the name at the same spot, taking y
		// and z from unionIconBase.
		militaryRoot.transform.localPosition = new Vector3((Txt.localPosition.x - nametxtLenth/ 2 - flaglenth / 2) / transform.localScale.x, unionIconBase.transform.localPosition.y,unionIconBase.transform.localPosition.z);
		
		DiplomacyRoot.transform.localPosition = new Vector3((Txt.localPosition.x - nametxtLenth/ 2 - flaglenth / 2) / transform.localScale.x, unionIconBase.transform.localPosition.y,unionIconBase.transform.localPosition.z);
		
		// The name background spans the name width plus half the level width, in local units.
		float nameBgLenth = nametxtLenth + lvLenth / 2;
		nameBg.localScale = new Vector3((nameBgLenth / transform.localScale.x),  nameBg.localScale.y, nameBg.localScale.z);
		if(DiplomacyRoot.activeInHierarchy)
		{	
			nameBg.localScale = new Vector3((nameBgLenth / transform.localScale.x),  nameBg.localScale.y, nameBg.localScale.z);
		}
		else
		{		
			nameBg.localScale = new Vector3((nameBgLenth / transform.localScale.x),  nameBg.localScale.y, nameBg.localScale.z);
		}

		SetFaceToCamera();
		
	}
	
	/// <summary>
	/// 计算要加的尺寸
	/// </summary>
	float getLenth(Bounds b, Transform t, float one, float onesclae)
	{
		// Returns |bounds width × √2 − (one / onesclae) × lossyScale.x|. When called from
		// InitPlayerInfo, which sets a world yaw of 135° just before, a span along the label's
		// local x shows in world x shortened by 1/√2, which the √2 undoes. Example: width 0.707,
		// ratio 1 and lossyScale.x 0.5 give 0.5.
		float sqrt2 = Mathf.Sqrt(2f);
		Vector3 sizetemp = b.size;
		
		return Mathf.Abs(sizetemp.x * sqrt2 - one / onesclae * t.lossyScale.x);	
	}

	#endregion
	
	#region 脸面向镜头
	private Transform cameraTrans;
	private Transform _cachedTrans;

	/// <summary>
	/// 脸面向镜头
	/// </summary>
	void SetFaceToCamera()
	{
		// The camera transform is fetched lazily; with no main camera the label is left as it is.
		if(cameraTrans == null)
		{
			cameraTrans = CameraUtils.Instance.mainCameraTrans;
			if(cameraTrans == null)
			{
				return;
			}
		}
		
		// Turning only when either transform reports a change avoids a LookAt on every frame.
		// Looking along the camera's forward with its up vector keeps the label parallel to the
		// view plane rather than aimed at the camera's position.
		if(cameraTrans.hasChanged || cachedTrans.hasChanged)
		{
			cachedTrans.LookAt(cachedTrans.position + cameraTrans.forward, cameraTrans.up);
		}
	}
	#endregion

    public Bounds bounds;

	public void	InitPlayerInfo()
	{
		// Scale is reset to one before layout because SetUnionIconAndLevelPos divides by
		// localScale.x; setPlayeInfoScale then applies the distance-based scale last.
		transform.localPosition = playerIconOff;
		transform.eulerAngles = new Vector3(90f, 135f, 0);
		transform.localScale = Vector3.one;
		SetUnionIconAndLevelPos();

		setPlayeInfoScale();
	}
	
	/*
	 * Read the icon from the local SD
	 */
		
	private void LoadCustomPlayerIconByIO(string filename)
	{
		try {
			
			// Reads the whole file at TexturPath plus filename into memory; only IOException is
			// caught, so other failures propagate.
			FileStream _fStrem=new FileStream(this.TexturPath+filename,FileMode.Open,FileAccess.Read);
			_fStrem.Seek(0,SeekOrigin.Begin);
			byte[] picturedata=new byte[_fStrem.Length];
			_fStrem.Read(picturedata,0,(int)_fStrem.Length);
			_fStrem.Close();
			_fStrem.Dispose();
			_fStrem=null;
			
			int lenthx = 200;
			int lenthy = 200;
			
			// LoadImage replaces the 200×200 size with the decoded image's own size.
			Texture2D _scrTex=new Texture2D(lenthx, lenthy);
			_scrTex.LoadImage(picturedata);
		}
		
		
		catch (IOException ex) {
			Debug.Log(ex.ToString());
		}
	}
	
	
	#region  SetNewPlayerLevelIcon
	
	public int curPlayerIconId = 0;
	public GameObject objLev;
	public TextMesh levText;
	
	
	public void SetShowLevelIcon(int level)
	{
		// Shows the level object and writes the number as plain text, so 12 becomes "12".
		objLev.SetActive(true);
		levText.text = level.ToString();
	}
	
	#endregion
	
	public void SetPlayerFlag(int flagId)
	{
    }
    public PlayerInfoIcon InitPlayerInfoIcon()
    {
        return null;
    }
}
