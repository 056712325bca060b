/*
 * Runs a tortoise's timed "boom" look. PetSwapBoomMat(true) puts a fresh copy of m_blackMat, with
 * _LerpFactor at 1, on every renderer. Update then holds it for one second and fades _LerpFactor
 * to 0 over three seconds. After that it restores the cached original materials and destroys the
 * copy.
 */
using UnityEngine;

public class PetTortoise : PetBase
{
    private bool m_isSwapMat = false;
    public Renderer[] allRenders;
    private Material[] allMats;
    public Material m_blackMat;
    private Material m_blackMatInstance;
    private float m_matSwapTime;
    private const float k_matFadeTime = 3.0f;
    private const float k_matHoldTime = 1.0f;

    private void Start()
    {
        SavePreMats();
    }

    private void Update()
    {
        UpdateMat();
    }

    private void SavePreMats()
    {
        // Exactly the first two renderers are cached, and the restore loop indexes allMats by
        // renderer index, so allRenders is expected to hold two renderers.
        allMats = new Material[2];
        allMats[0] = allRenders[0].sharedMaterial;
        allMats[1] = allRenders[1].sharedMaterial;
    }

    private void UpdateMat()
    {
        if (m_isSwapMat)
        {
            m_matSwapTime += Time.deltaTime;
            // The first second is a hold with no change. After that, t falls linearly. For
            // example, at 2.5 s t = 1 − (2.5 − 1)/3 = 0.5, and at 4 s t reaches 0.
            if (m_matSwapTime <= (k_matFadeTime + k_matHoldTime) && m_matSwapTime > k_matHoldTime)
            {
                float t = 1.0f - (m_matSwapTime - k_matHoldTime)/k_matFadeTime;
                for (int i = 0; i < allRenders.Length; ++i)
                {
                    // During the swap every renderer shares the same copy, so each pass of the
                    // loop writes to that one material.
                    allRenders[i].sharedMaterial.SetFloat("_LerpFactor", t);
                }
            }
            else if (m_matSwapTime > (k_matFadeTime + k_matHoldTime))
            {
                m_matSwapTime = 0.0f;
                PetSwapBoomMat(false);
                // The originals are restored before the copy is destroyed, so no renderer is left
                // pointing at a destroyed material.
                Destroy(m_blackMatInstance);
            }
        }
    }

    public void PetSwapBoomMat(bool isSwap)
    {
        if (isSwap)
        {
            m_isSwapMat = true;
            m_matSwapTime = 0.0f;
            // A new swap during a running one restarts the timer and replaces the copy with a new
            // one.
            m_blackMatInstance = new Material(m_blackMat);
            m_blackMatInstance.SetFloat("_LerpFactor", 1.0f);
            for (int i = 0; i < allRenders.Length; ++i)
            {
                allRenders[i].sharedMaterial =
                    m_blackMatInstance;
            }
        }
        else
        {
            m_isSwapMat = false;
            for (int i = 0; i < allRenders.Length; ++i)
            {
                allRenders[i].sharedMaterial = allMats[i];
            }
        }
    }

    private void OnDestroy()
    {
        // .material generate an instance which need to be destroy when no any use
        Destroy(m_blackMatInstance);
    }
}
