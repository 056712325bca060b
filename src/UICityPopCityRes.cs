/*
 * Resource-collection pop. It shows a resource icon on a fixed background, displays the collected
 * amount as "+N", and can play a sprite-animation burst or turn off its box collider.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICityPopCityRes : UICityPopBase {

    public GameObject Pop;
    public Image PopLogo;
    public Image PopBg;
    public Text NumText;
    public GameObject Boom;

    /// <summary>
    /// Returns without showing anything when WorldMapMgr reports that the player is outside their
    /// own map.
    /// </summary>
    public void SetShowCityResUI(string name)   
    {
        //判断是否与关闭的方法同时调用
        if (!WorldMapMgr.getInstance().isInMyMap())
        {
            return;
        }
        Pop.SetActive(true);
        SetCityResPop(name);
    }

    private void SetCityResPop(string name)
    {
        SetPopBg("CricleBox");
        SetPopLogo(name);
    }

    private void SetPopBg( string PopBgName )
    {
        PopBg.sprite = UIManager.GetInstance().GetSprite(PopBgName);
    }

    private void SetPopLogo(string PopLogoName)
    {
        PopLogo.sprite = UIManager.GetInstance().GetSprite(PopLogoName);
    }

    public void SetCollectNum(int collectNum)
    {
        // For example, 25 is shown as "+25".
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
