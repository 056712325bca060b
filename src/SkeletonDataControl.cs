/*
 * Chooses which Spine skeleton data asset a unit shows and whether it is mirrored, based on a
 * facing direction and the current animation name. m_anim is laid out in blocks of
 * UVAnimConfig.SKAnimDataCount. The first block is indexed by direction, the next block holds
 * attack variants when m_hasBattleSpec is set, and the special idle sits at index Count or
 * 2*Count. SetPlayAnim and the direction setters choose an index and call SetAnimDataIndex. That
 * method swaps the asset, keeps the playback time and reapplies the animation through
 * RefreshAnimNow.
 */
using Spine;
using UnityEngine;
using System.Collections.Generic;

public class SkeletonDataControl : MonoBehaviour {

	public SkeletonDataAsset[] m_anim;
	public int m_animDataIndex;
	public bool m_needFlip;
	public SkeletonAnimation m_animationControl;
	public bool m_hasBattleSpec = false;
	
	public string m_animName;
	public float m_animTime;
	public bool m_loop;	

	public List<posInfo> m_SlotPos;

	public struct posInfo
	{
		public Vector3 pos;
		public string name;
	}


	void Awake()
	{
		m_loop = true;
		m_animName = "Idle";
		// -1 means no data asset has been chosen yet; SetPlayAnim picks direction 0 first in that
		// case.
		m_animDataIndex = -1;
		m_needFlip = false;
		m_animTime = 0;
		m_animationControl.isSimp = true;
		m_SlotPos = new List<posInfo>();
	}

	public void SetPlayAnim(string animName,bool loop, bool needRandomStart = false)
	{
		if(m_animDataIndex == -1)
		{
			SetAnimDataByDir(0);
		}
		
		// Asking for the current name again does nothing, even if loop or needRandomStart differ.
		if(animName != m_animName)
		{
			m_animName = animName;
			m_loop = loop;
			
			if(CheckIsSpecialIdle(m_animName))
			{
				if(m_hasBattleSpec == true)
				{
					m_needFlip = true;
					SetAnimDataIndex(UVAnimConfig.SKAnimDataCount*2,m_needFlip);
				}
				else
				{
					m_needFlip = true;
					SetAnimDataIndex(UVAnimConfig.SKAnimDataCount,m_needFlip);
				}
			}
			else if(CheckIsAtkAnim((m_animName)) && m_hasBattleSpec == true)
			{
				if(m_animDataIndex < UVAnimConfig.SKAnimDataCount)
				{
					// An attack with battle spec moves into the second block; for example, with a
					// count of 5, index 2 becomes 7. An index already at or above the count is
					// left unchanged.
					SetAnimDataIndex(m_animDataIndex+UVAnimConfig.SKAnimDataCount,m_needFlip);
				}
				
			}
			else
			{
				if(m_animDataIndex >= UVAnimConfig.SKAnimDataCount)
				{
					// Modulo brings the index back to the first block. With a count of 5, 7 gives
					// 2 and the special idle index 5 gives 0.
					SetAnimDataIndex(m_animDataIndex%UVAnimConfig.SKAnimDataCount,m_needFlip);
				}
			}
			
			m_animationControl.state.SetAnimation(0, animName,loop);
			if(needRandomStart)
			{
				// The randomly sampled time is kept in m_animTime so later data swaps resume from
				// it.
				m_animTime = m_animationControl.state.GetRandomTime();
				m_animationControl.state.SetTimeNow(m_animTime);
			}
		}
	}
	
	public void SetAnimDataByDir(int dirIndex)
	{
		int changeIndex = dirIndex;
		bool needFlip = false;
		
		// Directions 6, 5 and 4 reuse data 0, 1 and 2, and 7 uses 4; other directions keep their
		// own number. Directions 0 to 2 are mirrored, so 0 and 6 share data 0, one of them
		// flipped.
		if(dirIndex == 6)
		{
			changeIndex = 0;
		}
		else if(dirIndex == 5)
		{
			changeIndex = 1;
		}
		else if(dirIndex == 4)
		{
			changeIndex = 2;
		}
		else if(dirIndex == 7)
		{
			changeIndex = 4;
		}
		
		
		if(dirIndex == 0 || dirIndex == 1 || dirIndex == 2)
		{
			needFlip = true;
		};
		
		// The special idle ignores the direction and always uses its fixed index, mirrored.
		if(CheckIsSpecialIdle(m_animName))
		{
			needFlip = true;
			if(m_hasBattleSpec == true)
			{
				SetAnimDataIndex(UVAnimConfig.SKAnimDataCount*2,needFlip);
			}
			else
			{
				SetAnimDataIndex(UVAnimConfig.SKAnimDataCount,needFlip);
			}
		}
		else if(m_hasBattleSpec == true && CheckIsAtkAnim(m_animName))
		{
			SetAnimDataIndex(changeIndex+ UVAnimConfig.SKAnimDataCount,needFlip);
		}
		else
		{
			SetAnimDataIndex(changeIndex,needFlip);
		}

	}

	public void SetAnimDataByDir16(int dirIndex)
	{
		int changeIndex = dirIndex;
		bool needFlip = false;

		// Directions 0 to 5 are used as-is and mirrored, and 6 to 12 fold back as 12 minus the
		// direction (9 gives 3, 12 gives 0). Direction 14 gives 8, and anything else gives 7,
		// mirrored only for 15.
		if(dirIndex < 6)
		{
			changeIndex = dirIndex;
			needFlip = true;
		}
		else if(dirIndex <= 12)
		{
			changeIndex = 12 - dirIndex;
		}
		else if(dirIndex == 14)
		{
			changeIndex = 8;
		}
		else
		{
			changeIndex = 7;
			if(dirIndex == 15)
			{
				needFlip = true;
			}
		}
		SetAnimDataIndex(changeIndex,needFlip);
	}




	public void SetAnimDataIndex(int index,bool isFlip)
	{

		if(index != m_animDataIndex)
		{

						// The renderer's enabled flag is captured here so it can be written back
						// after Reset.
						bool enableState = renderer.enabled;
						m_animDataIndex = index;
						if (m_animationControl != null && m_animationControl.state != null) {
								// The playback time is saved before the swap so RefreshAnimNow can
								// resume the animation at the same point.
								m_animTime = m_animationControl.state.GetTimeNow ();
							
						}
						m_animationControl.skeletonDataAsset = m_anim [m_animDataIndex];
						
						m_animationControl.Reset ();
						
						renderer.enabled = enableState;
		
						m_animDataIndex = index;
						m_animationControl.skeleton.FlipX = isFlip;
						m_needFlip = isFlip;

		RefreshAnimNow();

		}

		// This runs only for a flip-only change; after a swap above, m_needFlip already equals
		// isFlip. The pose is then refreshed with a zero-time update.
		if(isFlip != m_needFlip && m_animationControl.skeleton != null)
		{
			m_animationControl.skeleton.FlipX = isFlip;
			m_needFlip = isFlip;

			if(m_animationControl != null && m_animationControl.state != null && m_animName != string.Empty)
			{
                    m_animationControl.AnimUpdate(0);
                    m_animationControl.ToUpdate();
                }
        }

       
    }


	
	public void RefreshAnimNow()
	{
		if(m_animationControl != null && m_animationControl.state != null  && m_animName != string.Empty)
		{
				// Reapplies the animation, restores the saved time, advances by this frame's
				// deltaTime and stores the new time for the next swap.
				m_animationControl.state.SetAnimation(0, m_animName, m_loop);
				m_animationControl.state.SetTimeNow(m_animTime);
				m_animationControl.AnimUpdate(Time.deltaTime);
				m_animTime = m_animationControl.state.GetTimeNow();
			
			m_animationControl.ToUpdate();
		}
	}

	public bool CheckIsSpecialIdle(string animName)
	{
		if(animName == UVAnimConfig.SKSpecialIdleName1)
		{
			return true;
		}
		return false;
	}

	public bool CheckIsAtkAnim(string animName)
	{
		if(animName == UVAnimConfig.SKAtkAnimName || animName == UVAnimConfig.SKAtkAnimName1 || animName == UVAnimConfig.SKAtkAnimName2)
		{
			return true;
		}
		return false;
	}
}
