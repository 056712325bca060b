/*
 * Ties a monster and its battle field to a pooled chapter point. Despawning resets both, and
 * InitPoint replays the current animation, then flags the monster dead when the point is finished.
 */
using UnityEngine;

public class ChapterMonsterPoint : ChapterPointBase {
	
	public ChapterMonsterBase m_monsterBase;
	public FVChapterBattleField m_battleField;

	public void SetMonsterDead()
	{
		m_monsterBase.SetMonsterDie();
	}

	public override void OnSpawn (object sender, System.EventArgs e)
	{
		base.OnSpawn (sender, e);
	}

	public override void OnDespawn (object sender, System.EventArgs e)
	{
		base.OnDespawn (sender, e);
		m_monsterBase.ResetState ();
		m_battleField.OnDespawn ();
	}

	public override void InitPoint ()
	{
		base.InitPoint ();
		m_monsterBase.SetPlayAnim ();
		if (m_isFinish == true)
		{
			SetMonsterDead ();
		}
	}
		
}
