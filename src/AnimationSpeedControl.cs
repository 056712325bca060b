/*
 * Sets the speed of every state in the assigned Animation once in Awake; a speed of 2 plays clips
 * twice as fast.
 */
using UnityEngine;

public class AnimationSpeedControl : MonoBehaviour
{
    public Animation m_anim;
    public float m_speed;

    void Awake()
    {
        foreach (AnimationState state in m_anim)
        {
            state.speed = m_speed;
        }
    }
}
