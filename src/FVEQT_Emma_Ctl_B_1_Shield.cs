/*
 * Holds the shield's visual and its bounce-damage child, which ShieldMoveEnd toggles by IsFull.
 */
using UnityEngine;

public class FVEQT_Emma_Ctl_B_1_Shield : MonoBehaviour
{
    public GameObject m_shield;
    public GameObject m_bounceDamage;

}
