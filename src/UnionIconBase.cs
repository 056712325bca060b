/*
 * Forwards a union's logo and background ids to its UnionIcon.
 */
using UnityEngine;

public class UnionIconBase : MonoBehaviour
{
    public UnionIcon unionIcon;

    public void SetUnionIcon(int logo, int bg)
    {
        this.unionIcon.SetIcon(logo, bg);
    }
}
