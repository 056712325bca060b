/*
 * Places two marker effects over configured area items, selectEFX for the chosen area and
 * tempLeftEFX for another, each picked by a 1-based index.
 */
using UnityEngine;

public class MSChapterArea : MonoBehaviour
{
    public MSChapterItem[] areas;
    public GameObject selectEFX;
    public GameObject tempLeftEFX;

    public void SetAreaData(int index)
    {
        bool bShow = false;
        int i = 0;
        // Looks for the item at position index - 1; an index of 0 or past the array leaves bShow
        // false, which hides the effect and skips placement.
        for (int j = 0; j < areas.Length; j++)
        {
            if (index == (j + 1))
            {
                i = j;
                bShow = true;
            }
        }
        GameUtils.TrySetAcitve(selectEFX, bShow);
        if (bShow && (areas[i] != null))
        {
            // The first area gets the effect at its exact position, while every other area shifts
            // it by -0.35 on x and 0.42 on z.
            if (i == 0)
            {
                selectEFX.transform.position = areas[i].gameObject.transform.position;
            }
            else
            {
                selectEFX.transform.position = areas[i].gameObject.transform.position + new Vector3(-0.35f, 0, 0.42f);
            }
        }
    }

    /// <summary>
    /// Same lookup and placement as SetAreaData, applied to tempLeftEFX.
    /// </summary>
    public void SetTempLeft(int index)
    {
        bool bShow = false;
        int i = 0;
        for (int j = 0; j < areas.Length; j++)
        {
            if (index == (j + 1))
            {
                i = j;
                bShow = true;
            }
        }
        GameUtils.TrySetAcitve(tempLeftEFX, bShow);
        if (bShow && (areas[i] != null))
        {
            if (i == 0)
            {
                tempLeftEFX.transform.position = areas[i].gameObject.transform.position;
            }
            else
            {
                tempLeftEFX.transform.position = areas[i].gameObject.transform.position + new Vector3(-0.35f, 0, 0.42f);
            }
        }
    }
}
