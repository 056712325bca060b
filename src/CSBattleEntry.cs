using UnityEngine;

/// <summary>
/// The cross-server battle entrance on a city island: its owner is set by ForDemoFakeHeadQuaters, and
/// MapCityBuilding.CheckCollidebox calls HandleClick when the owner touches it.
/// </summary>
public class CSBattleEntry : MonoBehaviour
{
    public long playerID;

    public void HandleClick()
    {
        LuaMessageMgr.SendMessage("OnClickCSBattleEntry", playerID.ToString());
    }
}
