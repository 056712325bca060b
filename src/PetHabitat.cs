/*
 * Holds the unlocked and locked habitat objects and returns each through its own getter.
 */
using UnityEngine;

public class PetHabitat : MonoBehaviour
{
    public GameObject petHabitatUnLock = null;

    public GameObject petHabitatLocked = null;

    public GameObject GetPetHabitatUnLock()
    {
        return petHabitatUnLock;
    }

    public GameObject GetpetHabitatLocked()
    {
        return petHabitatLocked;
    }
}
