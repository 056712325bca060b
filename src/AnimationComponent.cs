using UnityEngine;

public class AnimationComponent : MonoBehaviour
{
    public bool m_isAnimPlay;
    public Animation m_anim;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Copied every frame so other scripts can poll whether the Animation is still playing.
        m_isAnimPlay = m_anim.isPlaying; 
	}

}
