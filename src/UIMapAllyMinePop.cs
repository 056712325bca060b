/*
 * Shows one of four icons for a gather point according to its owner, and writes the gather count
 * into the matching text. When the point is empty, only the empty icon shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMapAllyMinePop : MonoBehaviour 
{
	public GameObject enemyIcon;
	public Text enemyAmount;
	
	public GameObject friendIcon;
	public Text friendAmount;
	
	public GameObject selfIcon;
	public Text selfAmount;
	
	public GameObject emptyIcon;
	
	public void SetGatherCnt(int cnt, int owner, bool isEmpty)
	{
		// Any owner that is neither mine nor friendly counts as an enemy.
		bool isSelf = owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine");
		bool isFriend = owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly");
		
		GameUtils.TrySetAcitve(selfIcon, isSelf && !isEmpty);
		GameUtils.TrySetAcitve(friendIcon, isFriend && !isEmpty);
		GameUtils.TrySetAcitve(enemyIcon, !isSelf && !isFriend && !isEmpty);
		GameUtils.TrySetAcitve(emptyIcon, isEmpty);
		
		if (isSelf && !isEmpty)
		{
			selfAmount.text = cnt.ToString();
		}
		else if (isFriend && !isEmpty)
		{
			friendAmount.text = cnt.ToString();
		}
		else if (!isEmpty)
		{
			enemyAmount.text = cnt.ToString();
		}
	}
}
