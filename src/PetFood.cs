/*
 * Handles a thrown apple reaching the current stage pet: SetAppleColor picks red or green, and
 * DestroyFood gives an EatApple of the same colour to the pet's eat hand, plays its animation, and
 * returns the thrown apple to the pool.
 */
using UnityEngine;

public class PetFood : MonoBehaviour 
{
    public GameObject greenApple = null;
    public GameObject redApple = null;
    public GameObject eatApple = null;

    public void DestroyFood()
    {
        // When m_eatHand is null, only the despawn at the end runs.
        Transform tsTarget = PetStageShowMgr.getInstance().m_petStage.m_curPet.GetComponent<PetHighBase>().m_eatHand;
        if (tsTarget != null)
        {
            // The eat apple is built once per PetFood; after its 1-second Destroy has run, Unity's
            // null check is true again and a new one is made.
            if (eatApple == null)
            {
                eatApple = Object.Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "EatApple", true)) as GameObject;
                eatApple.transform.parent = tsTarget;
                eatApple.transform.localPosition = Vector3.zero;
                eatApple.transform.localRotation = Quaternion.Euler(Vector3.zero);

                PetFoodEat pfe = eatApple.GetComponent<PetFoodEat>();
                if (greenApple.activeSelf)
                {
                    pfe.greenApple.SetActive(true);
                }
                else if (redApple.activeSelf)
                {
                    pfe.redApple.SetActive(true);
                }

                PetHighBase pet = PetStageShowMgr.getInstance().m_petStage.m_curPet.GetComponent<PetHighBase>();
                if (pet != null)
                {
                    pet.AddToEatAppleArray(eatApple);
                }

                Destroy(eatApple, 1f);
            }

            Animation a = eatApple.GetComponent<Animation>();
            a.Play("EatApple2");
        }

        PoolManager.Despawn(gameObject);
    }

    public void SetAppleColor(bool isSelf)
    {
        // true selects the red apple, false the green one.
        greenApple.SetActive(!isSelf);
        redApple.SetActive(isSelf);
    }
}
