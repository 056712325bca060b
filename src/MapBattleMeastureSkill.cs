/*
 * A one-shot popup that shows an HP value on the curHp text assigned in the Inspector, then plays
 * the animation named by animName. It is turned toward the main camera once in Awake. A value of 0
 * is shown as a miss text from Lua, and CloseHpAnim destroys the whole object instead of hiding
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapBattleMeastureSkill : MonoBehaviour
{
	public Transform normalHp;
	public Transform skillHp;
	public Transform curHp;
	public string animName;
	public PoolObject m_pool;
	
	private Transform cameraTrans;
	void Awake()
	{
		skillHp.gameObject.SetActive(false);
		normalHp.gameObject.SetActive(false);
		SetFaceToCamera();
	}
	
	public void SetHpInfo(long hp,bool isSkill)
	{
		if(!curHp.gameObject.activeSelf)
		{
			curHp.gameObject.SetActive(true);
			curHp.GetComponent<Text>().text = hp.ToString();
			
			// If the Lua function is not registered, the default "miss" text is kept.
			if(hp == 0)
			{
				string str = "miss";
				LuaGetBattleMissContent luafunc = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetBattleMissContent>(LuaMessageID.GetBattleMissContent);
				if (luafunc != null)
				{
					str = luafunc();
				}
				curHp.GetComponent<Text>().text = str;
			}
			
				
			animation.Play(animName);
		}
	}
	
	/// <summary>
	/// Destroying the GameObject means each popup instance is shown only once.
	/// </summary>
	public void CloseHpAnim()
	{
		Destroy(gameObject);
	}
	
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
	
	// 未缓存的Transform组件
	private Transform _cachedTrans;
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
}
