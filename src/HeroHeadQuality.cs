/*
 * Holds two head transform references, named for iPhone and iPad.
 */
using UnityEngine;

public class HeroHeadQuality: MonoBehaviour
{
    public Transform iphoneHead;
    public Transform ipadHead;
}
