/*
 * Extends the pet with a temporary black material. PetSwapBoomMat(true) puts a fresh copy of
 * m_blackMat on every renderer. UpdateMat, run each frame after the base state machine, holds it
 * for one second, fades its _LerpFactor from 1 to 0 over three seconds, then restores the
 * materials saved in Start and destroys the copy.
 */
using UnityEngine;

public class PetHighTortoise : PetHighBase
{
    public Renderer[] allRenders;

    private Material[] allMats;

    
    //切状态会闪的黑问题
    bool m_isSwapMat = false;
    public Material m_blackMat;
    Material m_blackMatInstance;
    //切换材质
    const float k_matFadeTime = 3;
    const float k_matHoldTime = 1;
    float m_matSwapTime = 0;




    // Use this for initialization
    void Start ()
    {
        SavePreMats();
	}
	
	// Update is called once per frame
	void Update()
    {
        base.Update();
        UpdateMat();
    }

    void SavePreMats()
    {
        allMats = new Material[2];
        allMats[0] = allRenders[0].sharedMaterial;
        allMats[1] = allRenders[1].sharedMaterial;
    }

    void UpdateMat()
    {
        if (m_isSwapMat)
        {
            m_matSwapTime += Time.deltaTime;
            // At 2.5 s, for example, the factor is 1 - (2.5 - 1) / 3 = 0.5; during the first
            // second it stays at the 1 set by the swap.
            if (m_matSwapTime <= k_matHoldTime + k_matFadeTime && m_matSwapTime > 1)
            {
                //LerpFactor由1开始减
                float newFactor = 1 - ((m_matSwapTime - k_matHoldTime) / k_matFadeTime);
                for (int i = 0; i < allRenders.Length; i++)
                {
                    allRenders[i].sharedMaterial.SetFloat("_LerpFactor", newFactor);
                }
            }
            else if(m_matSwapTime > k_matHoldTime + k_matFadeTime)
            {
                m_matSwapTime = 0;
                PetSwapBoomMat(false);
                Destroy(m_blackMatInstance);
                //渐变完成，已看不见
            }
        }
    }

    //宠物切黑色炸屎效果,变宠物前切过去，变出壳子后切回来
    public void PetSwapBoomMat(bool isSwap)
    {
        if (isSwap)
        {
            m_isSwapMat = true;
            m_matSwapTime = 0;
            m_blackMatInstance = new Material(m_blackMat);
            m_blackMatInstance.SetFloat("_LerpFactor", 1);
            for (int i = 0; i < allRenders.Length;i++)
            {
                allRenders[i].sharedMaterial = m_blackMatInstance;
            }
        }
        else
        {
            m_isSwapMat = false;
            for(int i = 0;i < allRenders.Length;i++)
            {
                // Restores by renderer index from the two materials SavePreMats saved.
                allRenders[i].sharedMaterial = allMats[i];
            }
        }
    }

    void OnDestroy()
    {
        // Destroys the copy if the object goes away before the fade finishes.
        Destroy(m_blackMatInstance);
    }
}
