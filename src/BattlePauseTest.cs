/*
 * Pressing P toggles pause on every active mother-ship handle: each handle is switched to passive
 * updating and given a pause value of 100 or 0, and isPause then flips.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlePauseTest : MonoBehaviour {
    public List<FVHandleBase> m_motherShips;

    public bool isPause;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            TestPause();
        }
    }

    private void TestPause()
    {
        for (int i = 0; i < m_motherShips.Count; ++i)
        {
            FVHandleBase etHandle = m_motherShips[i];
            if (etHandle && etHandle.gameObject.activeSelf)
            {
                if (etHandle.m_isPassiveUpdate == false)
                {
                    etHandle.m_isPassiveUpdate = true;
                }
                // isPause is read before it flips, so the first press sends 100 and the next press
                // sends 0.
                if (isPause)
                    etHandle.SetPassiveUpdatePause(0);
                else
                    etHandle.SetPassiveUpdatePause(100);
            }
        }
        isPause = !isPause;
    }
}
