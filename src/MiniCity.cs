/*
 * Holds one inspector reference to a city object and has no logic.
 */
using UnityEngine;

public class MiniCity : MonoBehaviour
{
    public GameObject city;       //城市对象
}
