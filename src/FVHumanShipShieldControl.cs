/*
 * Breaks a pooled 3D shield apart piece by piece. A pool spawn turns every piece back on.
 * SetShieldDestroy refills the working list with every piece and starts a timer. Update then
 * removes one random piece each time more than 0.15 s has passed and leaves a particle where it
 * was. When the list is empty, it calls ShieldMissEnd on the owning FVHumanShipShield.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FVHumanShipShieldControl : MonoBehaviour {
    public GameObject[] m_shield;
    public List<GameObject> m_shieldTemp;
    public PoolObject m_pool;
    public bool m_isDestroy;
    public FVHumanShipShield m_shipShield;
    public float m_interval = 0;
    public GameObject m_deadParticle;

    private void Awake() {
        m_shieldTemp = new List<GameObject>();
        // Pool events keep each reuse in step: the pieces come back on spawn, and the owner link
        // is dropped on despawn.
        m_pool.Spawned += OnSpawn;
        m_pool.Despawned += OnDespawn;
    }

    public void OnSpawn(object sender, EventArgs e) {
        int count = m_shield.Length;
        m_shieldTemp = new List<GameObject>();
        for (int i = 0; i < count; i++) {
            m_shieldTemp.Add(m_shield[i]);
        }
        for (int i = 0; i < m_shieldTemp.Count; i++) {
            m_shieldTemp[i].SetActive(true);
        }        
        m_isDestroy = false;
    }

    public void OnDespawn(object sender, EventArgs e) {
        m_isDestroy = false;
        m_shipShield = null;
    }

    public void Update() {
        m_interval += Time.deltaTime;
        // One piece goes per 0.15 s, so six pieces take a little over 0.9 s before ShieldMissEnd
        // runs.
        if (m_isDestroy && m_interval > 0.15f) {
            int count = m_shieldTemp.Count;
            int index = UnityEngine.Random.Range(0, count);
            ShieldDestroy(index);           
            m_interval = 0;
        }
    }

    public void ShieldDestroy(int id) {
        GameObject obj = m_shieldTemp[id];
        obj.SetActive(false);
        GameObject particle = GameObject.Instantiate(m_deadParticle) as GameObject;
        particle.transform.position = obj.transform.position;
        GameObject.Destroy(particle, 2.5f);
        // Removing by reference shrinks the list, so later random indices only pick remaining
        // pieces.
        m_shieldTemp.Remove(obj);
        if (m_shieldTemp.Count == 0) {
            // Stopping here keeps Update from picking from an empty list after the owner has been
            // told.
            m_isDestroy = false;
            m_shipShield.ShieldMissEnd();
        }
    }

    public void SetShieldDestroy() {
        int count = m_shield.Length;
        m_shieldTemp = new List<GameObject>();
        for (int i = 0; i < count; i++) {
            m_shieldTemp.Add(m_shield[i]);
        }

        m_isDestroy = true;
        m_interval = 0;
    }
}
