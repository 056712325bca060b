/*
 * Moves a pooled projectile in a straight line to a point at or near its target and hides it when
 * its flight time is up, with no damage, sound or particle effects. Awake hooks the pool's spawn
 * and despawn events, Init aims and arms the flight, Update moves it, and ProcessEnd hands it back
 * to the pool after half a second.
 */
using UnityEngine;
using System;

public class BulletMap : MonoBehaviour
{
    private Transform m_target;
    private Vector3 m_impactPoint;
    public Vector3 m_targetPosition;
    

    private Transform mytransform;
    private float m_speed;
    private float m_lifetime;
    private float m_t;
    private bool isEnable;
    private bool isForceMiss;//是否强行miss

    GameObject m_bulletMesh = null;

    public void OnSpawn(object sender, EventArgs e)
    {
        m_t = 0;

        GameUtils.SetVisible(m_bulletMesh, true);


    }
    public void OnDespawn(object sender, EventArgs e)
    {
        isEnable = false;
        GameUtils.SetVisible(m_bulletMesh, true);
     
    }


    void Awake()
    {
   

        mytransform = transform;
        GetComponent<PoolObject>().Spawned += OnSpawn;
        GetComponent<PoolObject>().Despawned += OnDespawn;

        m_bulletMesh = mytransform.FindChild("Bullet").gameObject;

        isEnable = false;
    }



    // Update is called once per frame
    void Update()
    {
        if (!isEnable)
            return;

        CheckTarget();

        //move
        m_t += Time.deltaTime;
        // Moving speed times elapsed time along the forward set by LookAt brings the bullet to the
        // aim point when m_t reaches m_lifetime.
        mytransform.Translate(mytransform.forward * m_speed * Time.deltaTime, Space.World);

        if (m_t >=m_lifetime)
            ProcessEnd();
    }

    private void CheckTarget()
    {
        if (isForceMiss)
            return;
        if (m_target == null)
            isForceMiss = true;
  
    }

    private void ProcessEnd()
    {

        float s = UnityEngine.Random.value;
        isEnable = false;

        float life = 0.5f;
        // The mesh is hidden at once, and the object lingers for the 0.5 second delay before it
        // despawns.
        GameUtils.SetVisible(m_bulletMesh, false);

        PoolManager.Despawn(gameObject, life);
    }
    /// <summary>
    /// Damage only chooses the aim: above zero aims at the target, otherwise at a small offset. A
    /// null target despawns immediately.
    /// </summary>
    public void Init(Vector3 startPos, Transform target, float speed, int damage)
    {
        if (target == null)
        {
            PoolManager.Despawn(gameObject);
            return;
        }

        transform.position = startPos;
        m_target = target;
        m_speed = speed;
        //目标方式
        float minmagnineg = 0.01f;
        float maxmagnineg = 0.025f;
        Vector2 magineg = Vector2.zero;
        Vector3 missPos = Vector3.zero;

        // Each offset component has a size from 0.01 to 0.025 and a random sign; for example, ran1
        // = 0.4 gives 0.01 + 0.015 * 0.4 = 0.016.
        float ran1 = UnityEngine.Random.Range(-1f, 1f);
        if (ran1 > 0)
            magineg.x = minmagnineg + (maxmagnineg - minmagnineg) * ran1;
        else
            magineg.x = -minmagnineg + (maxmagnineg - minmagnineg) * ran1;

        float ran2 = UnityEngine.Random.Range(-1f, 1f);
        if (ran2 > 0)
            magineg.y = minmagnineg + (maxmagnineg - minmagnineg) * ran2;
        else
            magineg.y = -minmagnineg + (maxmagnineg - minmagnineg) * ran2;

        float s = UnityEngine.Random.value;
        if (damage > 0)
        {
            m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
            missPos = m_impactPoint;
        }
        else
        {
            m_impactPoint.Set(m_target.position.x + magineg.x, 0, m_target.position.z + magineg.y);
            // The aim point uses a quarter of the offset, so a missing shot lands 0.0025 to
            // 0.00625 from the target on each axis.
            missPos.Set(m_target.position.x + magineg.x / 4f, 0, m_target.position.z + magineg.y / 4f);
        }
        m_targetPosition = GameUtils.GetVector3AssinHeight(missPos, transform.position.y);
        this.transform.LookAt(m_targetPosition);


        // For example, 4 units at speed 8 gives 0.5 seconds; speed must be positive.
        m_lifetime = (m_targetPosition - startPos).magnitude / speed;

      

        isEnable = true;
        isForceMiss = false;
    }

}
