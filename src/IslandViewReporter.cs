/*
 * Sends this object's viewport position to Lua each time the main camera has moved, but only while
 * the current role's island ID matches the one given to Init.
 */
using UnityEngine;


public class IslandViewReporter : MonoBehaviour
{
    private int mapIslandID;
    private int pos;
    private string key;

    private Vector3 recordPos;

    public void Init(string key, int pos, int mapIslandID)
    {
        this.key = key;
        this.pos = pos;
        this.mapIslandID = mapIslandID;
    }

    void LateUpdate()
    {
        // recordPos starts at zero, so the first frame reports unless the camera sits at the
        // origin. After that, a report only follows camera movement, not movement of this object.
        if (RoleMgr.CurrentRole.mapIslandID == mapIslandID
            && Camera.main != null
            && recordPos != Camera.main.transform.position)
        {
            // Viewport X and Y run from 0 to 1 across the visible screen.
            var pos = Camera.main.WorldToViewportPoint(this.transform.position);

            var setPos = LuaMessageWrapper.Instance.GetLuaFunction<LuaSetPosView>(LuaMessageID.SetPosView);
            if (setPos != null)
            {
                setPos(key, this.pos, pos.x, pos.y, null);
            }

            recordPos = Camera.main.transform.position;
        }
    }
}
