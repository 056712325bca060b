/*
 * Shows three on-screen buttons that play upgrade clips on the first child carrying an Animation
 * component, one of them in reverse.
 */
using UnityEngine;

public class TestBuilding : MonoBehaviour
{

    private Animation m_fbxAnimation;

    // Use this for initialization
    void Start()
    {
        foreach (Transform child in gameObject.transform)
        {
            Animation anim = child.gameObject.GetComponent<Animation>();
            if (anim != null)
            {
                m_fbxAnimation = anim;                
                break;
            }
        }
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(10.0f, 10.0f, 200.0f, 100.0f), "Test1"))
        {
            PlayAnim("BuildingUpgrade_Start");
        }
        if (GUI.Button(new Rect(10.0f, 150.0f, 200.0f, 100.0f), "Test2"))
        {
            PlayAnim("BuildingUpgrade_Start", true);
        }
        if (GUI.Button(new Rect(10.0f, 300.0f, 200.0f, 100.0f), "Test3"))
        {
            PlayAnim("BuildingUpgrade_Upgrading");
        }
    }

    /// <summary>
    /// args[0] is the clip name, and an optional bool in args[1] reverses it: reverse play starts
    /// at the clip's length with speed -1 so it runs back to the start. Sample applies the reset
    /// time at once, before Play.
    /// </summary>
    void PlayAnim(params object[] args)
    {
        string name = args[0] as string;
        bool backword = false;
        if (args.Length >= 2)
        {
            backword = (bool)args[1];
        }

        if (!backword)
        {
            m_fbxAnimation[name].time = 0;
            m_fbxAnimation[name].speed = 1;
        }
        else
        {
            m_fbxAnimation[name].time = m_fbxAnimation[name].length;
            m_fbxAnimation[name].speed = -1;
        }

        m_fbxAnimation.Sample();
        m_fbxAnimation.Play(name);
    }
}
