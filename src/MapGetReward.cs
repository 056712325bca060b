using UnityEngine;

public class MapGetReward : MonoBehaviour
{
    public void ShowGetReward()
    {
        if (Camera.main != null)
        {
            Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);
            Vector2 pos2 = new Vector2(transform.position.x, transform.position.z);
            var coordPos = WorldMapConfig.PosToCoordinate(pos2);
            // InvariantCulture keeps '.' as the decimal separator whatever the device locale.
            LuaMessageMgr.SendMessage("ShowMapGetReward", coordPos.x + "\u0001" + coordPos.y + "\u0001" + pos.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\u0001" + pos.y.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
