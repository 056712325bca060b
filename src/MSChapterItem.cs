/*
 * Holds a clickable chapter item's type string, id and selection object.
 */
using UnityEngine;

public class MSChapterItem : MonoBehaviour
{
    public string type;
    public int id;
    public GameObject select;

    public void SetItemID(int _id)
    {
        id = _id;
    }
}
