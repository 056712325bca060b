/*
 * Drives a boat's Animator and forwards animation events to its shooter. While the attack flag is
 * set, only "fire" can be played. SetAttackAnim takes an int, where 0 clears the flag and any
 * other value sets it. PlayJump and PlayFall require the shooter to be a ShootTorpedos.
 */
using UnityEngine;

public class boat_anims : MonoBehaviour
{
    public Animator m_anim;
    public bool isAttackAnim = false;
    public ShootBase m_shootBase;

    void Awake()
    {
        SetAttackAnim(0);
    }

    public void SwitchAnim(string anim_name)
    {
        if (!isAttackAnim || anim_name == "fire")
            m_anim.Play(anim_name);
    }

    public void SetAttackAnim(int b)
    {
        if (b == 0)
            isAttackAnim = false;
        else
            isAttackAnim = true;
    }

    public void ShootEvent(int shootindex)
    {
        m_shootBase.ShootTargetByAnim(shootindex);
    }

    public void PlayJump()
    {
        (m_shootBase as ShootTorpedos).PlayJump();
    }

    public void PlayFall()
    {
        (m_shootBase as ShootTorpedos).PlayFall();
    }
}
