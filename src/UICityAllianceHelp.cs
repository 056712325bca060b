/*
 * Shows the argument string unchanged in numText, both on first display and on every refresh.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class UICityAllianceHelp : UICityPopBase
{
    public Text numText;

    public override void InitPop(String popArg)
    {
        numText.text = popArg;
    }

    public override void UpdateExtraInfo(String popArg)
    {
        numText.text = popArg;
    }
}
