/*
 * Drives the octopus model on an alliance boss map point. Callers set an EOctopusState, and
 * PlayOctopusAnim turns the old and new state into a clip on the mesh's OctopusBase. When each
 * clip ends, AnimCallBack starts the next one, so idle and angry loop, attack returns to idle and
 * death hides the mesh. curState is the shared state: it is Null after Awake and is replayed from
 * OnEnable once it has been set. SetIcon shows or hides the alliance icon.
 */
using UnityEngine;

public class AllianceBossPoint : ForDemoFakeBase
{
    public override GameObject ObjlevelNumber { get { return m_ObjLevelNumber; } }


    public UnionIcon icon = null;
    public OctopusHpInfo mapHp = null;
    public EOctopusState curState = EOctopusState.Null;

    public GameObject m_ObjLevelNumber = null;
    // Use this for initialization

    void Awake()
    {
        init();
        curState = EOctopusState.Null;
        m_type = WorldMapConfig.MapPointTypeAllianceBoss;
    }

    void OnEnable()
    {
        // Replays curState with the same value as old and new state, so the Idle to Angry
        // transition clip is never chosen here and the looping clip for that state starts instead.
        if (curState != EOctopusState.Null && mesh != null)
        {
            SetBossState(curState, true);
        }
    }


    public override void OnSpawn()
    {
        if (null != mesh)
        {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    public override void OnDespawn()
    {
        base.OnDespawn();
    }

    public void SetBossState(EOctopusState state, bool force = false)
    {
        // The previous curState is passed before it is overwritten, because PlayOctopusAnim needs
        // the old and new pair to pick the transition clip.
        PlayOctopusAnim(curState, state);
        curState = state;
    }

    /// <summary>
    /// This is the completion handler for every PlayAnim call. Idle, Angry, Attack and the two
    /// transitions each start another clip with this same handler, which keeps the model animating;
    /// Die ends the chain.
    /// </summary>
    public void AnimCallBack(OctopusBase sender, EOctopusAnim sta)
    {
        if (sta == EOctopusAnim.Idle)
        {

            sender.PlayAnim(EOctopusAnim.Idle, AnimCallBack);
        }

        if (sta == EOctopusAnim.Idle_to_angry)
        {
            sender.PlayAnim(EOctopusAnim.Angry, AnimCallBack);
        }
        else if (sta == EOctopusAnim.Angry_to_idle)
        {
            sender.PlayAnim(EOctopusAnim.Idle, AnimCallBack);
        }
        else if (sta == EOctopusAnim.Die)
        {
            // Die hides the mesh and plays the death effect with no further clip. A later OnEnable
            // with curState still Die replays Die.
            mesh.SetActive(false);
            sender.PlayEffect(EOctopusEffect.Die, false);
        }
        else if (sta == EOctopusAnim.Attack)
        {
            sender.PlayAnim(EOctopusAnim.Idle, AnimCallBack);
            sender.PlayEffect(EOctopusEffect.Attack, false);
        }
        else if (sta == EOctopusAnim.Angry)
        {
            sender.PlayAnim(EOctopusAnim.Angry, AnimCallBack);
        }
    }

    private void PlayOctopusAnim(EOctopusState lastState, EOctopusState curState)
    {

        OctopusBase boss = mesh.GetComponent<OctopusBase>();

        if (boss == null)
        {
            return;
        }

        // Only an Idle to Angry change uses the transition clip. Any other change into Angry, for
        // example from Attack, jumps straight to the looping Angry clip.
        if (lastState == EOctopusState.Idle && curState == EOctopusState.Angry)
        {
            boss.PlayAnim(EOctopusAnim.Idle_to_angry, AnimCallBack);
        }
        else if (curState == EOctopusState.Attack)
        {
            boss.PlayAnim(EOctopusAnim.Attack, AnimCallBack);
        }
        else if (curState == EOctopusState.Die)
        {
            boss.PlayAnim(EOctopusAnim.Die, AnimCallBack);
        }
        else if (curState == EOctopusState.Idle)
        {
            boss.PlayAnim(EOctopusAnim.Idle, AnimCallBack);
        }

        else if (curState == EOctopusState.Angry)
        {
            boss.PlayAnim(EOctopusAnim.Angry, AnimCallBack);
        }
    }

    public void SetLevelText(string level)
    {
    }

    public void SetHP(int percent)
    {
    }

    public void SetIcon(bool isShow, int logoIndex)
    {
        if (isShow)
        {
            icon.gameObject.SetActive(true);
            // A positive logoIndex draws the alliance logo through WorldMapMgr. Zero or a negative
            // value shows the fallback icon SetIcon(-1, 16), tinted red in both colors.
            if (logoIndex > 0)
            {
                WorldMapMgr.SetUnionIcon(icon, logoIndex);
            }
            else
            {
                icon.SetIcon(-1, 16);
                icon.SetColor(Color.red, Color.red);
            }
        }
        else
        {
            icon.gameObject.SetActive(false);
        }
    }

    public void SetBossStateByHpPercent(int hpPercent = 0)
    {
        SetBossState(EOctopusState.Idle);
    }
}
