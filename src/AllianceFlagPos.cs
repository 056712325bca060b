/*
 * Holds a flag anchor point and a union icon, which HideIcon deactivates.
 */
using UnityEngine;

public class AllianceFlagPos : MonoBehaviour
{
    public UnionIcon icon;
    public GameObject flagPoint;

    public void HideIcon()
    {
        icon.gameObject.SetActive(false);
    }
}
