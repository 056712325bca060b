/*
 * Spawns a pooled "NpcAttackGroup" bomber group under effectPos when an attack animation is
 * requested, and despawns it when this component is disabled. The bomber's route comes from a
 * ForDemoFakeHeadQuaters on the same object. Update switches the component off once the group is
 * missing or inactive, so the component is only enabled while an attack group is showing.
 */
using UnityEngine;

public class NpcAttackCityControl : MonoBehaviour
{
    public GameObject effectPrefab;
    public GameObject effectPos;
    public GameObject[] effects;
    public Vector3[] effectPoses;

    public GameObject m_planes;

    public float m_planeHeight;

    public float tCount;

    private GameObject NpcAttackGroup;

    void Awake()
    {
        // effects is sized from effectPoses, so effectPoses must already be set when Awake runs.
        effects = new GameObject[effectPoses.Length];
    }

    void OnDisable()
    {
        PlayBoomEffect(false);
        enabled = false;
    }

    public void ShowAttackAni()
    {
        if (gameObject.activeInHierarchy)
        {
            PlayBoomEffect(true);
            enabled = true;
        }
    }

    void Update()
    {
        if (NpcAttackGroup != null)
        {
            if (!NpcAttackGroup.activeInHierarchy)
            {
                enabled = false;
            }
        }
        else
        {
            enabled = false;
        }
    }

    public void PlayBoomEffect(bool isPlay)
    {
        if (isPlay)
        {
            ForDemoFakeHeadQuaters hq = transform.GetComponent<ForDemoFakeHeadQuaters>();

            if (hq != null)
            {
                GameObject group = PoolManager.Spawn("NpcAttackGroup", false);

                NpcAttackGroup = group;

                BomberNpcAttackComponent emi = group.GetComponent<BomberNpcAttackComponent>();
                group.transform.parent = effectPos.transform;

                Vector3 vec1 = hq.CalMarchPos0();
                Vector3 vec2 = hq.CalPortPos();
                // vec3 is the offset from the port to effectPos, and it is added to both ends of
                // the route. For example, a port at (10,0,0) and effectPos at (12,0,5) give an
                // offset of (2,0,5), so the route starts exactly at effectPos and its end shifts
                // by (2,0,5).
                Vector3 vec3 = effectPos.transform.position - vec2;

                if (emi != null)
                {
                    emi.InitBomber(this, vec2 + vec3, vec1 + vec3, m_planeHeight, tCount);
                }
            }
        }
        else
        {
            SetDespawnGroup();
        }
    }

    public void SetDespawnGroup()
    {
        if (NpcAttackGroup != null)
        {
            PoolManager.Despawn(NpcAttackGroup);
            NpcAttackGroup = null;
        }
    }
}
