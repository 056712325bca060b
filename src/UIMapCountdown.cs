/*
 * Shows a seconds countdown on two texts and plays the attached animation while server time is
 * within keepTime before m_endTime. Outside that window it hides the base object. OnEnable,
 * PlayEnd and a roughly once-per-second check in Update all go through ReStartPlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMapCountdown : MonoBehaviour
{
    public Text m_baseText;
    public Text m_effectText;
    public GameObject m_baseObj;
    /// <summary>
    /// -1 marks an unset end time, which Update treats as nothing to count.
    /// </summary>
    double m_endTime = -1;
    public double keepTime = 10;
    double m_t = 1;

    public void SetEndTime(double endTime)
    {
        m_endTime = endTime;
    }

    public void ReStartPlay()
    {
        double now = GameUtils.ServerTimeMSec;
        // keepTime is subtracted directly from m_endTime, so it is in the same units as
        // ServerTimeMSec.
        if (now <= m_endTime && now >= m_endTime - keepTime)
        {
            GameUtils.TrySetAcitve(m_baseObj, true);
            StartPlay();
        }
        else
        {
            GameUtils.TrySetAcitve(m_baseObj,false);
        }
    }

    public void StartPlay()
    {
        double now = GameUtils.ServerTimeMSec;
        // The remaining milliseconds are floored to whole seconds, so 4700 ms shows 4.
        float sec = Mathf.Floor((float)(m_endTime - now) / 1000);
        SetText(sec.ToString());
        animation.Play();
    }

    void Update()
    {
        // An end time at or below zero, or one already passed, stops all further checks.
        if (m_endTime <= 0)
        {
            return;
        }

        double now = GameUtils.ServerTimeMSec;
        if (now > m_endTime)
        {
            return;
        }

        // m_t counts down real seconds, so the window check runs about once per second instead of
        // every frame. It is reset to 1 even when the check finds the time outside the window.
        m_t -= Time.deltaTime;
        if (m_t > 0)
        {
            return;
        }

        if (now <= m_endTime && now >= m_endTime - keepTime)
        {
            ReStartPlay();
        }

        m_t = 1;
    }

    void OnEnable()
    {
        ReStartPlay();
    }

    public void SetText(string txt)
    {
        m_baseText.text = txt;
        m_effectText.text = txt;
    }

    public void PlayEnd()
    {
        ReStartPlay();
    }
}
