/*
 * A world-space popup announcing a skill, turned toward the main camera once in Awake.
 * SetSkillNameText asks Lua for the skill's icon id and name, loads the sprite named by the id's
 * text and shows both. SetRelicNpcWakeShow instead hides the icon and its background and shows the
 * given text. skillInfo stays hidden from Awake until one of these runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapUIShipSkillActive : MonoBehaviour {

	public Transform nameText;
	public GameObject skillInfo;
	public Image skillIcon;
	public Image iconBg;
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
	void Awake()
	{ 
		SetFaceToCamera();

		skillInfo.SetActive(false);
	}
	#endregion
	#region functions
	public void SetSkillNameText(long skillID)
	{
		// A zero id only logs an error; the lookups still run with it.
		if(skillID == 0)
		{
			Debug.LogError("SetSkillNameText skillID == 0 ");
		}
		
		// If a Lua function is not registered, icon id 0 and an empty name are used.
		int iconId = 0;
		LuaGetSkillIconBySkillID luafunc = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetSkillIconBySkillID>(LuaMessageID.GetSkillIconBySkillID);
		if (luafunc != null)
		{
			// The icon lookup receives the id cast to int, while the name lookup gets the full
			// long.
			iconId = luafunc((int)skillID);
		}
		
		skillIcon.sprite = UIManager.GetInstance().GetSprite(iconId.ToString());
		
		string name = string.Empty;
		LuaGetSkillNameBySkillID luafunc2 = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetSkillNameBySkillID>(LuaMessageID.GetSkillNameBySkillID);
		if (luafunc2 != null)
		{
			name = luafunc2(skillID);
		}

		nameText.GetComponent<Text>().text = name;

		skillInfo.SetActive(true);

	}
	public void SetRelicNpcWakeShow(string txt)
	{
		skillIcon.gameObject.SetActive(false);
		iconBg.gameObject.SetActive(false);
		nameText.GetComponent<Text>().text = txt;
		skillInfo.SetActive(true);
	}
	#endregion

	#region private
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
	#endregion
	// 未缓存的Transform组件
	private Transform _cachedTrans;
}
