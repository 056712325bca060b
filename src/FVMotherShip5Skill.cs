/*
 * Holds a set of FVMotherShip4_SkillAir planes and returns them to the pool. Casting, per-frame
 * updating and particle pausing do nothing in this class.
 */
using UnityEngine;

public class FVMotherShip5Skill : FVMotherShipSkillBase {

    public FVMotherShip4_SkillAir[] m_allAirPlanes;

    public GameObject m_explodePrefab;
    public GameObject m_explodeObj;

    public float m_explodeWaitT;
    public float m_flyT;
    public float m_attackT;

    public bool m_hasExplode;

    void Awake() {
    }

    public override void OnSpawn(System.Object sender, System.EventArgs e) {
        base.OnSpawn(sender, e);
    }

    public override void OnDespawn(System.Object sender, System.EventArgs e) {
        // Despawning clears the defend flag and the dead delay, then returns every remaining plane
        // to the pool.
        m_isDefend = false;
        m_deadDelay = 0;
        DestroyAllAirPlanes();
    }

    public override void CastSkill(int skillNum = 0) {
        return;
    }

    void Update() {
        return;
    }

    public override void SelfUpdate() {
    }

    private void UpdateSkill() {
        if (m_t < 0) return;

        m_t += Time.deltaTime;

        // With m_explodeWaitT 1, m_flyT 2 and m_attackT 3, the explode branch applies for 1 < m_t
        // < 5 while m_hasExplode is false. After 5, the timer goes idle at -1.
        if (m_t > m_explodeWaitT && m_t < m_flyT + m_attackT && !m_hasExplode) {
            PlayExplode();
        } else if (m_t > m_flyT + m_attackT) {
            m_t = -1;
        }
    }

    private void PlayExplode() {
    }

    public void DestroyAirPlane(FVMotherShip4_SkillAir plane) {
        for (int i = 0; i < m_allAirPlanes.Length; i++) {
            // The matching plane is despawned and its slot nulled, so DestroyAllAirPlanes will not
            // despawn it a second time.
            if (m_allAirPlanes[i] == plane) {
                PoolManager.Despawn(plane.gameObject);
                m_allAirPlanes[i] = null;
            }
        }
    }

    private void DestroyAllAirPlanes() {
        for (int i = 0; i < m_allAirPlanes.Length; i++) {
            if (m_allAirPlanes[i] != null) {
                PoolManager.Despawn(m_allAirPlanes[i].gameObject);
                m_allAirPlanes[i] = null;
            }
        }
    }

    public override void SetAllParticlePause(bool b) {
    }
}
