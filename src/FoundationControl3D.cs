/*
 * Sits on the instantiated 3D foundation, exposes its animator, UV animator and building object,
 * and passes end-of-show and end-of-close calls to the linked FoundationControl, ignoring them
 * until SetFoundationControl is called.
 */
using UnityEngine;

public class FoundationControl3D : MonoBehaviour {

	public MapBattleBoatUVAnim m_cityTowerAnim = null;
	public Animator	m_foundationAnimator = null;
	public GameObject m_building_Res = null;

	private FoundationControl foundationControl = null;

	public void SetFoundationControl(FoundationControl fc)
	{
		foundationControl = fc;
	}

	public void OnFoundationShowEnd()
	{
		if(foundationControl != null){
			foundationControl.OnFoundationShowEnd();
		}
	}

	public void OnFoundationCloseEnd()
	{
		if(foundationControl != null){
			foundationControl.OnFoundationCloseEnd();
		}
	}
}
