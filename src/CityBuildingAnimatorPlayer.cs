/*
 * Exposes a "Play" call to Lua that plays a named state on the first child Animator found in
 * Awake; with no such child, Play does nothing.
 */
using UnityEngine;

public class CityBuildingAnimatorPlayer : CSharpClass
{

    private Animator animator;

    public CityBuildingAnimatorPlayer()
    {

    }

    public override void Start()
    {
    }

    public override void Awake()
    {
        foreach (Transform child in transform)
        {
            // Assigned on every child, so after a loop without a match the field is null.
            animator = child.gameObject.GetComponent<Animator>();
            if (animator != null)
            {
                break;
            }
        }

        MyVoidDelegate func = new MyVoidDelegate(Play);
        m_funcVoidList.Add("Play", func);
    }

    public override void Update()
    {

    }

    void Play(params object[] args)
    {
        string clipName = (string)args[0];
        if (animator != null)
        {
            animator.Play(clipName);
        }
    }
}
