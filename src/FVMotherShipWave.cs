/*
 * Creates one wave effect child from m_prefab on Awake, centered and aligned on this object with
 * uniform scale m_scale; nothing happens without a prefab.
 */
using UnityEngine;

public class FVMotherShipWave : MonoBehaviour {
    public GameObject m_prefab;
    private GameObject m_waveObj;
    public float m_scale = 1;


    private void Awake() {
        if (m_waveObj == null && m_prefab != null) {
            GameObject go = Instantiate(m_prefab) as GameObject;
            go.transform.parent = transform;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one * m_scale;
            m_waveObj = go;
        }

    }
}
