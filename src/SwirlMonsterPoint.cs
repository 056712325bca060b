/*
 * Runs a small state machine for a monster map point. SetState records the state and starts its
 * clip, and Update calls the handler for the current state each frame. Idle replays itself with a
 * random clip after a random wait, once the clip has stopped. The transition state moves to FIRE
 * when its clip ends, and FIRE and DEAD do nothing per frame. The Animation and the turned model
 * are looked up lazily under mesh and cached once found, and the Y turn is kept so it can be
 * reapplied after being zeroed.
 */
using UnityEngine;

public class SwirlMonsterPoint : ForDemoFakeBase
{
    public enum EState
    {
        IDLE = 0,
        IDLE_TO_FIRE = 1,
        FIRE = 2,
        DEAD = 3,
    }

    private const float IDLE_MAX_TIME1 = 4f;
    private const float IDLE_MAX_TIME2 = 10f;

    /// <summary>
    /// Assigning this directly switches the per-frame handler but plays no clip; SetState does
    /// both.
    /// </summary>
    public EState m_curState = EState.IDLE;
    /// <summary>
    /// Seconds left before idle may replay; PlayAnim sets it to 4 to 10 seconds and HandleIdleState
    /// counts it down.
    /// </summary>
    float m_idleTime;

    private string m_curAnimName;
    /// <summary>
    /// Last angle given to SetRotateY, reapplied by ResetRotateY after ResetRotateYToZero.
    /// </summary>
    private int rotateY = 0;

    private Animation m_monsterAnim;
    Animation monsterAnim
    {
        get
        {
            // The search runs only while nothing is cached, so a missing Animation is looked for
            // again on the next access.
            if (m_monsterAnim == null && mesh != null)
            {
                Animation anim = mesh.GetComponentInChildren<Animation>();
                if (anim != null)
                {
                    m_monsterAnim = anim;
                }
            }
            return m_monsterAnim;
        }
    }

    private Transform m_monsterMesh;
    Transform monsterMesh
    {
        get
        {
            if (m_monsterMesh == null && mesh != null)
            {
                // The turned model is taken as the first child of mesh.
                Transform trans = mesh.transform.GetChild(0);
                if (trans != null)
                {
                    m_monsterMesh = trans;
                }
            }
            return m_monsterMesh;
        }
    }

    void Awake()
    {
        init();
    }

    // Use this for initialization
	void Start()
	{
        SetState(EState.IDLE);
	}

    // Update is called once per frame
    void Update()
    {
        UpdateState();
    }

    public override void SendMessageToFlash()
    {
    }

    public override void HideText()
    {
    }

    public override void ShowText()
    {
    }

    public override void OnSpawn()
    {
        if (mesh != null)
        {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    public override void OnDespawn()
    {
        if (mesh != null)
        {
        }
        base.OnDespawn();
    }

    // 想怪物转身
    public void SetRotateY(int rotateY)
    {
        this.rotateY = rotateY;
        // When the model is not found yet, the angle is still stored for a later ResetRotateY.
        if (monsterMesh != null)
        {
            monsterMesh.localRotation = Quaternion.Euler(0, rotateY, 0);
        }
    }

    public void ResetRotateY()
    {
        if (monsterMesh != null)
        {
            monsterMesh.localRotation = Quaternion.Euler(0, rotateY, 0);
        }
    }

    public void ResetRotateYToZero()
    {
        if (monsterMesh != null)
        {
            monsterMesh.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    public bool CheckIsAnimPlaying()
    {
        // A missing Animation counts as not playing, which lets idle and the transition advance.
        if (monsterAnim == null)
            return false;
        return monsterAnim.isPlaying;
    }

    public void PlayAnim(EState state)
    {
        switch (state)
        {
            case EState.IDLE:
                {
                    // Reseeding with the frame count makes every call within one frame draw the
                    // same numbers.
                    Random.seed = Time.frameCount;
                    // Range(0, 100) gives 0 to 99: the values 21 to 99 (79 of them) pick idle1,
                    // and 0 to 20 (21 of them) pick idle2.
                    int num = Random.Range(0, 100);
                    if (num > 20)
                    {
                        monsterAnim.Play("idle1");
                    }
                    else
                    {
                        monsterAnim.Play("idle2");
                    }
                    // The float Range gives a wait of 4 to 10 seconds before the next idle pick.
                    m_idleTime = Random.Range(IDLE_MAX_TIME1, IDLE_MAX_TIME2);
                }
                break;
            case EState.IDLE_TO_FIRE:
                {
                    monsterAnim.Play("idle_to_fire");
                }
                break;
            case EState.FIRE:
                {
                    monsterAnim.Play("fire");
                }
                break;
            case EState.DEAD:
                {
                    monsterAnim.Play("dead");
                }
                break;
        }
    }

    // 更新状态
    public void UpdateState()
    {
        switch (m_curState)
        {
            case EState.IDLE:
                HandleIdleState();
                break;
            case EState.IDLE_TO_FIRE:
                HandleIdleToFireState();
                break;
            case EState.FIRE:
                HandleFireState();
                break;
            case EState.DEAD:
                HandleDeadState();
                break;
        }
    }

    // 切换状态
    public void SetState(EState state)
    {
        // The state is stored before the clip starts, so the next Update already runs the new
        // handler.
        m_curState = state;
        PlayAnim(m_curState);
    }

    public void HandleIdleState()
    {
        m_idleTime -= Time.deltaTime;
        // Both the wait and the clip must be over, so a clip longer than the wait delays the
        // replay.
        if (m_idleTime <= 0 && !CheckIsAnimPlaying())
        {
            SetState(EState.IDLE);
        }
    }

    public void HandleIdleToFireState()
    {
        if (!CheckIsAnimPlaying())
        {
            // The end of the transition clip moves the monster to FIRE.
            SetState(EState.FIRE);
        }
    }

    public void HandleFireState()
    {

    }

    public void HandleDeadState()
    {

    }
}
