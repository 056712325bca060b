using UnityEngine;

// for art working, change the shadow direction back to a const 
[ExecuteInEditMode]
public class ShadowConstDirection : MonoBehaviour {
    bool m_is_for_art_working = false;
    float m_rot = 15;

    /// <summary>
    /// The y rotation is fixed at 15 degrees on load, including in the editor.
    /// </summary>
    void Awake() {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, m_rot, transform.eulerAngles.z);
    }
}
