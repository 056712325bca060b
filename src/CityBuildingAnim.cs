/*
 * Lets Lua play animations on a building's model: Awake registers PlayAnim as "PlayAnim", and
 * Start finds the first child with an Animator and starts "Idle" at a random normalized time.
 */
using UnityEngine;

public class CityBuildingAnim : CSharpClass
{

    private Animator m_fbxAnimator;

    public CityBuildingAnim()
    {

    }

    public override void Start()
    {
        foreach (Transform child in gameObject.transform)
        {
            Animator anim = child.gameObject.GetComponent<Animator>();
            if (anim != null)
            {
                m_fbxAnimator = anim;
                break;
            }
        }

        PlayAnim("Idle", UnityEngine.Random.value);
    }

    public override void Awake()
    {
        MyVoidDelegate func = new MyVoidDelegate(PlayAnim);
        m_funcVoidList.Add("PlayAnim", func);
    }

    public override void Update()
    {

    }

    void PlayAnim(params object[] args)
    {
        string animationName = args[0] as string;
        float offset = 0;
        if(args.Length >= 2)
        {
            // A direct unbox, so the offset must be passed as a boxed float; a double or int
            // throws InvalidCastException.
            offset = (float)args[1];
        }
        m_fbxAnimator.Play(animationName, 0, offset);
    }

}
