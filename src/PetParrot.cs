/*
 * Switches a parrot's renderers between their original shared materials and a new copy of
 * m_flyMat. Start caches the originals. PetFlyMat(true) makes a fresh copy and puts it on every
 * renderer, and PetFlyMat(false) restores the cached materials by renderer index. OnDestroy
 * destroys the last copy made.
 */
using UnityEngine;

public class PetParrot : PetBase
{
    private bool m_isFlyMat = false;
    public Renderer[] allRenders;
    private Material[] allMats;
    public Material m_flyMat;
    private Material m_flyMatInstance;

    private void Start()
    {
        SavePreMats();
    }

    private void SavePreMats()
    {
        // Only the first two renderers are cached, and the restore loop reads allMats at each
        // renderer's index, so allRenders is expected to hold exactly two renderers.
        allMats = new Material[2];
        allMats[0] = allRenders[0].sharedMaterial;
        allMats[1] = allRenders[1].sharedMaterial;
    }

    public void PetFlyMat(bool isFly)
    {
        if (isFly)
        {
            m_isFlyMat = true;
            m_flyMatInstance = new Material(m_flyMat);
            for (int i = 0; i < allRenders.Length; ++i)
            {
                allRenders[i].sharedMaterial =
                    m_flyMatInstance;
            }
        }
        else
        {
            m_isFlyMat = false;
            for (int i = 0; i < allRenders.Length; ++i)
            {
                allRenders[i].sharedMaterial = allMats[i];
            }
        }
    }

    private void OnDestroy()
    {
        // .material generate an instance which need to be destroy when no any use
        GameObject.Destroy(m_flyMatInstance);
    }
}
