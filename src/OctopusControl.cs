using UnityEngine;

/// <summary>
/// The octopus as a battle ship of a group: switches the model's animation with the boss state
/// (as AllianceBossPoint does on the map) and pauses it with the battle.
/// </summary>
public class OctopusControl : MonoBehaviour
{
    public GameObject mesh;
    public bool isSwitch;
    public EOctopusState curState = EOctopusState.Null;

    void OnEnable()
    {
        isSwitch = false;
    }

    public void SetBossState(EOctopusState state, bool force = false)
    {
        if (curState == state && !force)
        {
            return;
        }
        OctopusBase boss = mesh != null ? mesh.GetComponent<OctopusBase>() : null;
        if (boss != null)
        {
            if (curState == EOctopusState.Idle && state == EOctopusState.Angry)
            {
                boss.PlayAnim(EOctopusAnim.Idle_to_angry, AnimCallBack);
            }
            else if (state == EOctopusState.Attack)
            {
                boss.PlayAnim(EOctopusAnim.Attack, AnimCallBack);
            }
            else if (state == EOctopusState.Idle)
            {
                boss.PlayAnim(EOctopusAnim.Idle, AnimCallBack);
            }
        }
        curState = state;
    }

    /// <summary>
    /// Attack and the transitions lead back into their loops; the attack ends in idle.
    /// </summary>
    public void AnimCallBack(OctopusBase sender, EOctopusAnim sta)
    {
        if (sta == EOctopusAnim.Attack)
        {
            sender.PlayEffect(EOctopusEffect.Attack, false);
            curState = EOctopusState.Idle;
            isSwitch = false;
            sender.PlayAnim(EOctopusAnim.Idle, AnimCallBack);
        }
        else if (sta == EOctopusAnim.Idle_to_angry || sta == EOctopusAnim.Angry)
        {
            sender.PlayAnim(EOctopusAnim.Angry, AnimCallBack);
        }
        else if (sta == EOctopusAnim.Idle || sta == EOctopusAnim.Angry_to_idle)
        {
            sender.PlayAnim(EOctopusAnim.Idle, AnimCallBack);
        }
    }

    /// <summary>
    /// Pauses (speed 0) or resumes (speed 1) the model's clips.
    /// </summary>
    public void SetAniSpeed(bool isPause)
    {
        if (mesh == null)
        {
            return;
        }
        Animation anim = mesh.GetComponent<Animation>();
        if (anim == null)
        {
            return;
        }
        foreach (AnimationState state in anim)
        {
            state.speed = isPause ? 0 : 1;
        }
    }
}
