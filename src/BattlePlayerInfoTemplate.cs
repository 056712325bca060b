using UnityEngine;

/// <summary>
/// The one plate that is filled in (head icon, name, union icon) and then baked onto a
/// BattlePlayerInfo by BattlePlayerInfoMgr.
/// </summary>
public class BattlePlayerInfoTemplate : MonoBehaviour
{
    public GameObject playerTxt;
    public GameObject unionIconBase;
    public Vector3 unionIconOff = new Vector3(-0.75f, 0.0f, 0.0f);

    public int curPlayerIconId;

    /// <summary>
    /// The head string is the icon number, or several parts joined by '\u0002' (a custom avatar).
    /// </summary>
    public void SetHeadIcon(string headStr)
    {
        string[] strArray = headStr.Split(new char[] { '\u0002' });
        if (strArray.Length == 1)
        {
            int iconIndex;
            if (int.TryParse(strArray[0], out iconIndex))
            {
                curPlayerIconId = iconIndex;
            }
        }
    }

    /// <summary>
    /// Puts the union icon left of the name.
    /// </summary>
    public void SetUnionIconPos()
    {
        if (unionIconBase == null || playerTxt == null)
        {
            return;
        }
        unionIconBase.transform.localPosition = playerTxt.transform.localPosition + unionIconOff;
    }
}
