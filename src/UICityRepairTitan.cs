/*
 * Progress pop that parses a current and a maximum value, separated by \x02. It shows them as
 * "current/max" and fills the bar by their ratio, on both init and refresh.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class UICityRepairTitan : UICityPopBase
{
    public Image bg;
    public Text numText;

    public override void InitPop(String popArg)
    {
        SetInfo(popArg);
    }

    public override void UpdateExtraInfo(String popArg)
    {
        SetInfo(popArg);
    }

    public void SetInfo(String popArg)
    {
        var arr = popArg.Split('\x02');
        var cm = float.Parse(arr[0]);
        var maxCm = float.Parse(arr[1]);
        // For example, "30\x0260" shows "30/60" and sets a fill of 0.5.
        var scale = cm / maxCm;
        numText.text = cm + "/" + maxCm;
        bg.fillAmount = scale;
    }
}
