/*
 * Cycles a pet icon through sprite IDs split from a string separated by the control character
 * \x02. Update moves to the next ID every m_interval seconds, but only while more than one ID is
 * held.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UICityPetInfoPop : UICityPopBase
{
    public Image PetLogo;   
    public Image PetStateLogo;
    public string[] petIDs;

    public float m_interval;
    public float m_t;
    public int petIndex;

    void Awake()
    {
        m_interval = 5;
        petIndex = 0;
        m_t = 0;
    }

    /// <summary>
    /// Example with three IDs and an interval of 5: just after 5 s petIDs[0] is shown and petIndex
    /// becomes 1, and later swaps show 1, then 2, then wrap to 0.
    /// </summary>
    void Update()
    {
        if (petIDs.Length > 1)
        {
            m_t += Time.deltaTime;
            if (m_t > m_interval)
            {
                var i = petIDs.Length;
                PetLogo.sprite = UIManager.GetInstance().GetSprite(petIDs[petIndex]);
                m_t = 0;
                petIndex = (petIndex + 1) % i;
            }
        }
    }

    /// <summary>
    /// Resets the cycle again after Awake and sets the fixed status icon, so a freshly started pop
    /// always begins at index 0.
    /// </summary>
    void Start()
    {
        PetStateLogo.sprite = UIManager.GetInstance().GetSprite("MiniMapTroopStatus1");
        m_interval = 5;
        petIndex = 0;
        m_t = 0;
    }

    public override void InitPop(string popArg)
    {
        string[] arr = popArg.Split('\x02');
        petIDs = arr;
    }

    public void RefreshOutPetIDs(string popArg)
    {
        string[] arr = popArg.Split('\x02');

        // The list is only replaced when the IDs differ, so an identical set is
        // ignored. Index 0 is shown now, which is why cycling resumes at 1.
        if (!petIDs.SequenceEqual(arr))
        {
            petIDs = arr;
            PetLogo.sprite = UIManager.GetInstance().GetSprite(petIDs[0]);
            m_t = 0;
            petIndex = 1;
        }
    }
}
