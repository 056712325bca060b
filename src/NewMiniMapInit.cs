/*
 * Registers its own GameObject as NewMiniMapMgr's holder when Start runs.
 */
using UnityEngine;

public class NewMiniMapInit : MonoBehaviour
{
    void Start()
    {
        NewMiniMapMgr.Instance.SetHolder(this.gameObject);
    }
}
