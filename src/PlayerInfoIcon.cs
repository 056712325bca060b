using UnityEngine;

public class PlayerInfoIcon : MonoBehaviour 
{
	/* for dyn icon */
	public GameObject[] allHeadIcon;
	
	/* for not dyn icon */
	public GameObject playerIcon;
	/// <summary>
	/// Icon references held for PlayerInfo, which reads them through its own properties.
	/// </summary>
	public GameObject playerFlagRoot; // the icon on the main cityName
	public GameObject playerFlag;
	public Transform playerIconTrans;
	public GameObject[] allTitleIcon;
	public string[] allTitleIconStr;
	public GameObject titleIconRoot;
	
	public GameObject customPlayerIcon;	
}
