/*
 * Shows a union emblem as two UI images, loading logo and background sprites by index and hiding
 * either image when its index is negative.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUnionIcon : MonoBehaviour
{
	public Image logo;

	public Image bg;

	private bool isShow = true;

	private int curLogoIndex = int.MaxValue;

	private int curLogoBGIndex = int.MaxValue;

	private Color m_ColorBG = Color.white;

	private Color m_ColorLOGO = Color.white;

	public void SetShowIcon(bool isShow)
	{
		base.gameObject.SetActive(isShow);
		this.isShow = isShow;
	}

	public void SetColor(Color logoColor, Color BGColor)
	{
		logo.color = logoColor;
		// The background is drawn fully opaque, whatever alpha the caller passes.
		BGColor.a = 1f;
		bg.color = BGColor;
	}

	public void SetIcon(int logoIndex, int bgIndex)
	{
		if (curLogoIndex == logoIndex && curLogoBGIndex == bgIndex)
		{
			return;
		}
		if (logoIndex >= 0)
		{
			GameUtils.TrySetAcitve(logo.gameObject, true);
			// Sprite names are built from the index, e.g. logo index 3 loads GUIunionIcon_3.
			logo.sprite = UIManager.GetInstance().GetSprite("GUIunionIcon_" + logoIndex);
		}
		else
		{
			logo.gameObject.SetActive(false);
		}
		if (bgIndex >= 0)
		{
			GameUtils.TrySetAcitve(bg.gameObject, true);
			bg.sprite = UIManager.GetInstance().GetSprite("GUI_union_bg_" + bgIndex);
		}
		else
		{
			bg.gameObject.SetActive(false);
		}
	}
}
