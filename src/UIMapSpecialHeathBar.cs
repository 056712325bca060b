/*
 * Shows a fraction as the fill amount of one UI Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMapSpecialHeathBar : MonoBehaviour {
    public Image m_heathBar;

    public void SetHPValue(float val)
    {
        m_heathBar.fillAmount = val;
    }
}
