/*
 * Ship-collection pop. It builds an icon sprite name from a numeric asset ID, using a static type
 * table plus a level tier, and shows it only inside the player's own map. Like the resource pop,
 * it displays the count as "+N" and can play a burst or disable its collider.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICityPopCollectShip : UICityPopBase {

    public GameObject Pop;
    public Image PopLogo;
    public Image PopBg;
    public Text NumText;
    public GameObject Boom;

    static Dictionary<string, string> ShipNameTranslation = new Dictionary<string, string>() 
    {
        {"4001", "V4_icon_destroyerT"},
        {"4002", "V4_icon_submarineT"},
        {"4003", "V4_icon_battleshipT"},
        {"4004", "V4_icon_carrierT"},
    };

    public void SetShowCollectShipUI(string assertID)
    {
        //判断是否与关闭的方法同时调用
        if (!WorldMapMgr.getInstance().isInMyMap())
        {
            return;
        }
        // int.Parse throws on a non-numeric ID. The lookup throws KeyNotFoundException when
        // GetAssetMain yields anything other than 4001 to 4004.
        string name = ShipNameTranslation[GameUtils.GetAssetMain(int.Parse(assertID)).ToString()];
        // Integer division pairs levels into tiers. Levels 1–2 give 1 and levels 3–4 give 2, so
        // type 4002 at level 3 yields "V4_icon_submarineT2".
        string level = ((GameUtils.GetBoatLevel(int.Parse(assertID)) + 1) / 2).ToString();
        string assertName = name + level;
        Pop.SetActive(true);
        SetCityResPop(assertName);
    }

    private void SetCityResPop(string name)
    {
        SetPopBg("CricleBox");
        SetPopLogo(name);
    }

    private void SetPopBg(string PopBgName)
    {
        PopBg.sprite = UIManager.GetInstance().GetSprite(PopBgName);
    }

    private void SetPopLogo(string PopLogoName)
    {
        PopLogo.sprite = UIManager.GetInstance().GetSprite(PopLogoName);
    }

    public void SetCollectNum(int collectNum)
    {
        NumText.text = "+" + collectNum;
    }

    public void PlayBoomAnimation()
    {
        UISpriteAnimation spriteAnimation = Boom.GetComponent<UISpriteAnimation>();
        if (spriteAnimation != null)
        {
            spriteAnimation.Play();
        }
    }

    public void CloseCityResCollider()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;
    }
	
    public override void InitPop(string popArg) {

    }
}
