/*
 * Switches a tortoise's boom material and turns on an eating particle on a pet model.
 */
using UnityEngine;

public class PetEvents : MonoBehaviour 
{
    public Transform[] EatingParticles;

    public void SwapBoomMat(int isSwap)
    {
        // A PetHighTortoise on this object comes first, else the parent's PetTortoise; 1 means
        // swap, any other value means not.
        PetHighTortoise mat = GetComponent<PetHighTortoise>();
        if(mat != null)
        {
            mat.PetSwapBoomMat(isSwap == 1);
        }
        else
        {
            PetTortoise shellMat = transform.parent.GetComponent<PetTortoise>();
            if(shellMat != null)
            {
                shellMat.PetSwapBoomMat(isSwap == 1);
            }
        }
    }

    public void ShowFeedParticle()
    {
        PetHighBase pet = GetComponent<PetHighBase>();
        if (pet != null)
        {
            // Index 1 is the hungry-feed particle, index 0 the normal one.
            if (pet.m_isHungryToFeed)
            {
                EatingParticles[1].gameObject.SetActive(true);
            }
            else
            {
                EatingParticles[0].gameObject.SetActive(true);
            }
        }
    }
}
