/*
 * Writes a string into the Text component on textObj when textObj is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetFeedEFX : MonoBehaviour 
{
    public GameObject textObj;
	
    public void SetTextNum(string text)
    {
        if (textObj != null)
        {
            Text txt = textObj.GetComponent <Text>();
            txt.text = text;
        }
    }
}
