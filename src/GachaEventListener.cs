/*
 * Small handlers that forward the end of a gacha to GachaMgr and switch a camera, particle systems
 * and a bloom effect, each doing nothing when its target is unset.
 */
using UnityEngine;

public class GachaEventListener : MonoBehaviour {

	public void OnGachaEnd()
    {
        Singleton<GachaMgr>.Instance.OnGachaEnd();
    }

    public Camera camera;
    public GameObject[] particleObj;
    public BGFXBloom bloom;

    public void EnableCamera(bool enable)
    {
        if(camera)
        {
            camera.enabled = enable;
        }
    }

    public void PlayParticle(int index)
    {
        // Indices outside particleObj, or a missing array, are ignored without error.
        if(particleObj == null || index < 0 || index >= particleObj.Length)
        {
            return;
        }
        var obj = particleObj[index];
        var particle = obj.GetComponent<ParticleSystem>();
        if(particle)
        {
            particle.Play(true);
        }
    }

    /// <summary>
    /// Takes a comma-separated list such as "0,2,x": it plays particles 0 and 2 and logs an error
    /// for x.
    /// </summary>
    char[] m_separator = new char[] { ',' };
    public void PlayParticles(string indexStr)
    {
        if (string.IsNullOrEmpty(indexStr))
            return;
        var lstStr = indexStr.Split(m_separator);
        for(int i=0,length=lstStr.Length;i<length;i++)
        {
            int index;
            if (int.TryParse(lstStr[i], out index))
            {
                PlayParticle(index);
            }
            else
            {
                DebugUtils.LogError("GachaEvent PlayParticle index is not type of int: " + lstStr[i]);
            }
        }
    }

    /// <summary>
    /// Any nonzero value enables bloom; 0 disables it.
    /// </summary>
    public void EnableBloom(int enable)
    {
        if(bloom)
        {
            bloom.enabled = enable != 0;
        }
    }

    public void SetDownSample(int downSample)
    {
        if(bloom)
        {
            bloom.downSample = downSample;
        }
    }
}
