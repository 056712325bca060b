/*
 * A world-space popup that shows an HP value on either a normal or a skill text and plays its
 * animation, turned toward the main camera once in Awake. SetHpInfo hides the other text, and only
 * writes and animates when the chosen text is not already showing, so repeated calls while visible
 * change nothing. CloseHpAnim hides the current text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapBattleMeasture : MonoBehaviour
{
	public Transform normalHp;
	public Transform skillHp;
	public Transform curHp;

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
		if(isSkill)
		{
			curHp = skillHp;
			normalHp.gameObject.SetActive(false);
		}
		else
		{
			curHp = normalHp;
			skillHp.gameObject.SetActive(false);
		}
		if(!curHp.gameObject.activeSelf)
		{
			curHp.gameObject.SetActive(true);
			curHp.GetComponent<Text>().text = hp.ToString();
			animation.Play("MapUIBattleMeasurement");
		}
	}

	public void CloseHpAnim()
	{
		if(curHp != null )
		{
			curHp.gameObject.SetActive(false);
		}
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
