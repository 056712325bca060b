/*
 * Holds only a SendTroopControl reference, which is null until set.
 */
using UnityEngine;

public class SendTroopShowStage : MonoBehaviour {
	
	public SendTroopControl sendTroopControl = null;
}
