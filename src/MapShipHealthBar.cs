/*
 * A ship's world-space label with a name, a union icon and an HP bar, turned toward the main
 * camera once in Awake. SetHpBar picks the red, green or blue fill image by comparing the owner
 * with Lua constants, hides the other two and resets the fill to full. SetHpPer then writes to
 * whichever image was picked, so SetHpBar must run first.
 */
using UnityEngine;
using UnityEngine.UI;


//舰艇的所属会的军旗，名字和血条UI
public class MapShipHealthBar : MonoBehaviour
{
	public Transform nameText;
	public UnionIcon icon;
    public Image redBg; public Image greenBg;public Image buleBg;
	public Image curHpBar;
	public GameObject NameBar;

	public PoolObject m_pool;

	#region encapsulation
	public Transform cachedTrans
	{
		get
		{
			if (_cachedTrans == null)
			{
				_cachedTrans = transform;
			}
			return _cachedTrans;
		}
	}
	#endregion

	#region unity messages
	public void Awake()
	{
		SetFaceToCamera();
	}
	#endregion
	#region functions
	/// <summary>
	/// A missing name bar is silently ignored.
	/// </summary>
	public void SetNameBarVisable(bool isVisable)
	{
		if(NameBar != null)
		{
			NameBar.SetActive(isVisable);
		}
	}

	public void SetPlayerName(string name)
	{
		nameText.GetComponent<Text>().text = name;
	}

	/// <summary>
	/// The enemy owner gets red, the player's own owner gets green, and every other owner gets
	/// blue.
	/// </summary>
	public void SetHpBar(int owner)
	{
		if(owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Enemy"))
		{
			curHpBar = redBg;
			greenBg.gameObject.SetActive(false);
			buleBg.gameObject.SetActive(false);
		}
		else if( owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
		{
			curHpBar = greenBg;
			redBg.gameObject.SetActive(false);
			buleBg.gameObject.SetActive(false);
		}
		else
		{
			curHpBar = buleBg;
			redBg.gameObject.SetActive(false);
			greenBg.gameObject.SetActive(false);
		}

		curHpBar.fillAmount = 1f;
		curHpBar.gameObject.SetActive(true);
	}


	public void SetHpPer(float per)
	{
		curHpBar.fillAmount = per;

	}

	/// <summary>
	/// The icon is passed to WorldMapMgr only for positive values other than 999; 999, zero and
	/// negatives hide it.
	/// </summary>
	public void SetUnionIcon(int unionIcon)
	{
		if(unionIcon != 999)
		{
			if(unionIcon > 0)
			{
				icon.SetShowIcon(true);
				WorldMapMgr.SetUnionIcon(icon,unionIcon);
			}
			else
			{
				icon.SetShowIcon(false);
			}
		}
		else
		{
			icon.SetShowIcon(false);
		}
		
	}
	#endregion

	// 未缓存的Transform组件
	private Transform _cachedTrans;

	private Transform cameraTrans;

	private void SetFaceToCamera()
	{
		cameraTrans = CameraUtils.Instance.mainCameraTrans;
		if (cameraTrans == null)
		{
			cameraTrans = CameraUtils.Instance.mainCameraTrans;

			if (cameraTrans == null)
			{
				return;
			}
		}

		//  optimize
		if (cameraTrans.hasChanged || cachedTrans.hasChanged)
		{
			cachedTrans.LookAt(cachedTrans.position + cameraTrans.forward, cameraTrans.up);
		}
	}
}
