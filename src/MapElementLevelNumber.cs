/*
 * Shows a level number on a TextMesh. It hides the object for levels of zero or below and shows
 * "???" from LEVEL_MAX upward. SetLevelPosition moves the transform two levels up, so it needs two
 * ancestors.
 */
using UnityEngine;

public class MapElementLevelNumber : MonoBehaviour {

    public const int LEVEL_MAX = 1000000;

    public TextMesh m_text = null;

    public void SetLevelNum(int level)
    {
        this.gameObject.SetActive(level > 0);

        if (level > 0)
        {
            m_text.text = level < LEVEL_MAX ? level.ToString() : "???";
        }
    }

    public void SetLevelPosition(Vector3 vec3)
    {
        this.gameObject.transform.parent.parent.localPosition = vec3;
    }
}
