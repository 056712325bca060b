/*
 * Connects UI toggles to minimap layer visibility. Each toggle is identified by its object name
 * and drives either the alliance layer through MiniMapMgr or the resource layer through
 * NewMiniMapMgr. Every click also sets MiniMapMgr's isTouchSwitchLayer flag. ShowSwitchLayer
 * re-applies each toggle's current state when shown, and when hidden it forces alliance on and
 * resources off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class MiniMapSwitchLayer : MonoBehaviour {
    public Toggle[] toggles;


	void Awake () 
	{
	    AddListener();
	}

    void AddListener()
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            // Copying the toggle into t gives each listener its own toggle. A lambda capturing the
            // loop variable i would see its final value, Length, when clicked.
            Toggle t = toggles[i];
            t.onValueChanged.AddListener((value) => { OnToggleClick(t, value); });
        }
    }

    public static void OnToggleClick(Toggle toggle, bool value)
    {
        Singleton<MiniMapMgr>.Instance.isTouchSwitchLayer = true;
        // A toggle with any other name only sets the touch flag.
        if (toggle.transform.name == "AllianceLayer")
        {
            SetShowAlliance(value);
        }
        else if (toggle.transform.name == "ResLayer")
        {
            SetShowRes(value);
        }
    }

    public static void SetShowAlliance(bool value)
    {
        Singleton<MiniMapMgr>.Instance.SetShowAlliance(value);
    }

    public static void SetShowRes(bool value)
    {
        NewMiniMapMgr.Instance.SetMiniMapResShow(value);
    }

    public void ShowSwitchLayer(bool value)
    {
        if (value )
        {
            for (int i = 0; i < toggles.Length; i++)
            {
                Toggle t = toggles[i];
                if (t.transform.name == "AllianceLayer")
                {
                    SetShowAlliance(t.isOn);
                }
                else if (t.transform.name == "ResLayer")
                {
                    SetShowRes(t.isOn);
                }
            }
        }
        else
        {
            // When the switch panel is hidden, the toggle states are ignored and the defaults of
            // alliance shown and resources hidden are applied.
            SetShowAlliance(true);
            SetShowRes(false);
        }
    }
}
