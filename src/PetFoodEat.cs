/*
 * Holds the two apple variants PetFood activates to match colour.
 */
using UnityEngine;

public class PetFoodEat : MonoBehaviour 
{
    public GameObject greenApple;
    public GameObject redApple;
}
