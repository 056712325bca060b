using UnityEngine;

/// <summary>
/// On the online-rewards building's falling box ("onlineRewardsBox_air" under BuildingParent), next
/// to the Animator that plays its drop: the clip's end event is handed to the building's
/// CityTileComponent, which lands the box.
/// </summary>
public class OnlineBoxAirAnimCallBack : MonoBehaviour
{
    public void OnOnlineBoxAirAnimationEnd()
    {
        GetComponentInParent<CityTileComponent>().OnOnlineBoxAirAnimationEnd();
    }
}
