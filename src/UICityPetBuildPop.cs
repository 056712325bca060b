/*
 * Switches a building pop between two child pops, both hidden on Awake. InitPop activates the
 * child named by its argument and hides the other, and showing animates whichever child is active.
 */
using UnityEngine;

public class UICityPetBuildPop : UICityPopBase
{
    public UICityPetInfoPop petOut;
    public UICityPopBase petHome;

    void Awake()
    {
        petOut.gameObject.SetActive(false);
        petHome.gameObject.SetActive(false);
    }

    public override void ShowWithAnimation()
    {
        if (petHome.gameObject.activeSelf)
            petHome.ShowWithAnimation();
        if (petOut.gameObject.activeSelf)
            petOut.ShowWithAnimation();
    }

    public override void InitPop(string popArg)
    {
        // Any other argument, or the named child already being active, leaves both children as
        // they are.
        if (popArg == "PetOut" && !petOut.gameObject.activeSelf)
        {
            petOut.gameObject.SetActive(true);
            petHome.gameObject.SetActive(false);
        }
        else if (popArg == "PetHome" && !petHome.gameObject.activeSelf)
        {
            petOut.gameObject.SetActive(false);
            petHome.gameObject.SetActive(true);
        }
    }
}
