/*
 * Makes a ship bob up and down on a looping curve. It lifts the boat quad, moves an optional
 * shoot-start parent with it, offsets the weapon parent by the lift alone and shrinks the shadow
 * as the lift grows. Update drives this each frame unless the handle asks for passive update, in
 * which case the owner calls SelfUpdate. All heights are multiples of the quad's height captured
 * in Awake. The pool's despawn hook turns the move particle off.
 */
using UnityEngine;
using System;

public class FVMotherShipIdle : MonoBehaviour 
{
    /// <summary>
    /// Without a handle this is false, so the component animates itself every frame.
    /// </summary>
    public bool isPassiveUpdate { 
        get { 
            if ( null == m_handle ) 
                return false; 
            
            return m_handle.m_isPassiveUpdate; 
        } 
    }
    
    void Awake()
    {
        PoolObject poolObject = GetComponent<PoolObject>();
        poolObject.Spawned += new EventHandler( OnSpawn );
        poolObject.Despawned += new EventHandler( OnDespawn );
    
        // Base height is read once; if the quad starts at y 0, every computed height is 0 and the
        // bob does nothing.
        m_initPosY = m_boatQuad.localPosition.y;

        isMove = false;
        // The move particle exists only when movePPoint is set: it is parented there with unit
        // scale and zero rotation, and hidden until SetMove(true).
        if(movePPoint!=null){
            moveParticle = Instantiate(moveParticlePrefab) as GameObject;
            Transform t=moveParticle.transform;
            t.position=movePPoint.position;
            t.parent=movePPoint;
            t.localScale=Vector3.one;
            t.eulerAngles=Vector3.zero;
            moveParticle.SetActive(false);
        }
    }
    public void OnSpawn( System.Object sender, EventArgs e ) {
    }
    public void OnDespawn( System.Object sender, EventArgs e ) {
        SetMove(false);
    }

    public void SetMove(bool b){
        // Returning on an unchanged value avoids calling SetActive again when a caller repeats the
        // same state every frame.
        if(b==isMove) return;
        isMove=b;
        if(moveParticle!=null){
            moveParticle.SetActive(b);
        }
    }

    void Update()
    {
        if (isPassiveUpdate) return;

        UpdateIdle();
    }

    public void SelfUpdate()
    {
        UpdateIdle();
    }

    void UpdateIdle()
    {
        // A negative m_t switches the idle animation off, because the timer never advances past
        // this check.
        if (m_t < 0f) return;

        m_t += Time.deltaTime;

        // The timer wraps to 0 once it passes one cycle, so eval stays in 0..1.
        if (m_t > m_idleCircle)
            m_t = 0;
            
        float eval = m_t / m_idleCircle;

        // With m_initPosY 1, factor 0.5 and a curve value of 0.4, the quad gets height 1.2, the
        // weapon 0.2 and the shadow scale 1 - 0.4 * shadowFactor.
        Vector3 target = GameUtils.GetVector3AssinHeight(m_boatQuad.localPosition, m_initPosY * (1f + m_posYAnim.Evaluate(eval) * factor));
        Vector3 weaPos = GameUtils.GetVector3AssinHeight(m_boatQuad.localPosition, m_initPosY * (m_posYAnim.Evaluate(eval) * factor));
        Vector3 scale = Vector3.one * (1f - m_posYAnim.Evaluate(eval) * shadowFactor);

        m_boatQuad.localPosition = target;
        if (null != m_shootStartParent)
            m_shootStartParent.localPosition = target;
        if (null != m_weaponParent)
            m_weaponParent.localPosition = weaPos;
        m_shadow.localScale = scale;
    }

    public FVMotherShipHandle m_handle;
    public Transform m_boatQuad;
    public Transform m_shootStartParent;
    public Transform m_shadow;
    public Transform m_weaponParent;
    public float m_idleCircle = 0f;
    public float m_t = 0f;
    public float m_initPosY = 0;
    public float factor;
    public float shadowFactor;
    public bool isMove=false;
    public Transform movePPoint;
    public GameObject moveParticlePrefab;
    public GameObject moveParticle;

    /// <summary>
    /// The default curve rises linearly from 0 to 1 with flat tangents at both keys.
    /// </summary>
    public AnimationCurve m_posYAnim = new AnimationCurve(new Keyframe(0, 0f, 0.0f, 0.0f), new Keyframe(1, 1f, 0.0f, 0.0f));
}
