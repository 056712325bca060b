/*
 * Applies userAmb as ambient light only while this camera renders, restoring the previous value
 * afterwards.
 */
using UnityEngine;

public class HeroIconShow : MonoBehaviour
{
    private Color preAmb;
	
	public Color userAmb;
	
    void OnPreRender()
    {
        preAmb = RenderSettings.ambientLight;
		RenderSettings.ambientLight = userAmb;
    }
	
    void OnPostRender()
    {
        RenderSettings.ambientLight = preAmb;
    }
}
