/*
 * Scroll-list item that adds a text label and a set of flag models whose material shows an unlock
 * state.
 */
using UnityEngine;

public class MSChapterItemScroll : MSChapterItem
{
    public TextMesh txt;
    public Transform[] flags;
    public Material[] flagMats;
    public Transform curFlag;

    public void SetText(string _txt)
    {
        txt.text = _txt;
    }

    /// <summary>
    /// t picks the only flag to show; a t outside flags hides them all and sets no material.
    /// </summary>
    public void SetShowState(int t, int s)
    {
        curFlag = null;
        for (var i = 0; i < flags.Length; i++)
        {
            if (i == t)
            {
                curFlag = flags[i];
                GameUtils.TrySetAcitve(flags[i].gameObject, true);
            }
            else
            {
                GameUtils.TrySetAcitve(flags[i].gameObject, false);
            }
        }
        if (null != curFlag)
        {
            // flagMats holds three materials per flag, in the order locked, can-unlock, other, so
            // t = 2 uses index 6, 7 or 8.
            if (InvokeLua.Instance.GetLuaConst("SA_BaseState.Locked") == s) //Locked
            {
                SetMat(curFlag, flagMats[t * 3 + 0]);
            }
            else if (InvokeLua.Instance.GetLuaConst("SA_BaseState.CanUnlock") == s) //CanUnlock
            {
                SetMat(curFlag, flagMats[t * 3 + 1]);
            }
            else
            {
                SetMat(curFlag, flagMats[t * 3 + 2]);
            }
        }
    }

    private void SetMat(Transform tran, Material mat)
    {
        // Assigns the material to every renderer under the flag, nested children included.
        Renderer[] rs = tran.GetComponentsInChildren<Renderer>();
        foreach (var r in rs)
        {
            r.material = mat;
        }
    }
}
