/*
 * Holds the player's own city object along with the send-troop and shipyard controls taken from
 * its headquarters component, and places the city and its island when a map is entered.
 */
using UnityEngine;

public class UtilsMyCity {

    public GameObject myCity;
    public SendTroopControl citySendTroop;
    public ShipyardControl cityShipyard;
    public ForDemoFakeHeadQuaters headQuater;

    public void SetMyCity(GameObject city) {
        myCity = city;
        headQuater = myCity.GetComponent<ForDemoFakeHeadQuaters>();
        citySendTroop = headQuater.sendTroopControl;
        cityShipyard = headQuater.shipyardControl;
    }

    public void SetMyCityPosOnEnterMap(bool isEnterMyMapId) {
        if (myCity != null) {
            if (isEnterMyMapId) {
                myCity.transform.position = myCity.GetComponent<ForDemoFakeHeadQuaters>().cityPos;
            } else {
                // Off its own map, the city is moved out to x 2000 and its island is hidden.
                myCity.transform.position = new Vector3(2000, 0, 0);
            }
            Transform island = myCity.GetComponent<ForDemoFakeHeadQuaters>().island;
            if (island != null) {
                GameUtils.TrySetAcitve(island.gameObject, isEnterMyMapId);
            }
        }
    }
}
