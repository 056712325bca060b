/*
 * Chooses between two swirl effects by type: 1 selects the first and any other value the second.
 * SetSwirlType activates one and deactivates the other, and SetSwirlTypeShow simulates one second
 * of particles before playing them.
 */
using UnityEngine;

public class SwirlControl : MonoBehaviour
{
	public GameObject m_ObjSwirl1;
	public GameObject m_ObjSwirl2;

	public void SetSwirlTypeShow(int type)
	{
		GameObject tempSwirl = null;

		if (type == 1)
		{
			tempSwirl = m_ObjSwirl1;
		}
		else
		{
			tempSwirl = m_ObjSwirl2;
		}

		tempSwirl.particleSystem.Simulate(1);
		tempSwirl.particleSystem.Play();
	}

	public void SetSwirlType(int type)
	{
		if (type == 1)
		{
			m_ObjSwirl2.SetActive(false);
			m_ObjSwirl1.SetActive(true);
		}
		else
		{
			m_ObjSwirl1.SetActive(false);
			m_ObjSwirl2.SetActive(true);
		}
	}
}
