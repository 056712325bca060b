/*
 * Keeps exactly one of the global shader keywords WATER_VERTEX_DISPLACEMENT_ON and
 * WATER_VERTEX_DISPLACEMENT_OFF enabled, matching whether this component is enabled; Awake applies
 * the current state once at load.
 */
using UnityEngine;

[RequireComponent (typeof (WaterBase))]
[ExecuteInEditMode]
public class Displace : MonoBehaviour
{
    public void Awake()
    {
        if(this.enabled)
        {
            OnEnable();
        }
        else
        {
            OnDisable();
        }
    }

	public void OnEnable() {
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
		Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
	}
	
    public void OnDisable() {
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
		Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
	}
}
