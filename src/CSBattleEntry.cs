using UnityEngine;

/// <summary>
/// The cross-server battle entry on a player's island. Clicking the player's own entry tells
/// Lua, which opens the cross-server battle.
/// </summary>
public class CSBattleEntry : MonoBehaviour
{
    public long playerID;

    public void HandleClick()
    {
        LuaMessageMgr.SendMessage("onTouchCSBattleEntry", playerID.ToString());
    }
}
