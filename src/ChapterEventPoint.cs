/*
 * On spawn, plays a UV animation from m_struct. Only Repair points have m_struct set in Init;
 * other points keep whatever it already holds.
 */
using UnityEngine;

public class ChapterEventPoint : ChapterPointBase {
	public MapBattleBoatUVAnim m_uvAnim;
	public UVAnimStruct m_struct;

	public override void Init ()
	{
		if (m_pointType == ChapterEvent.Repair)
			m_struct = UVAnimConfig.Chapter_Repair;
	}

	public override void OnSpawn (object sender, System.EventArgs e)
	{
		base.OnSpawn (sender, e);

		m_uvAnim.SetPlayUVAnim(m_struct, false, false, false);
	}

	public override void OnDespawn (object sender, System.EventArgs e)
	{
		base.OnDespawn (sender, e);
	}

}
