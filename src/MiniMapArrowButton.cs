/*
 * Hooks a UI button so a click sets MiniMapMgr's arrow-touch flag. Only for a button object named
 * ArrowIcon does it also flip NewMiniMapMgr's real-minimap open flag and resize the minimap.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 点击地图箭头处理
/// </summary>
public class MiniMapArrowButton : MonoBehaviour
{
    public Button button;        // 按钮

    void Awake()
    {
        AddListener();
    }

    void AddListener()
    {
        if (button != null)
        {
            button.onClick.AddListener(() => { OnClick(button); });
        }
    }

    public static void OnClick(Button button)
    {
        Singleton<MiniMapMgr>.Instance.isTouchArrowButton = true;
        string butName = button.gameObject.name;
        if (butName == "ArrowIcon"){
            ResetRealMiniMap();
        }
    }

    public static void ResetRealMiniMap(){
        // The flag is flipped before the resize, so ResetRealMiniMapSize sees the new open state.
        NewMiniMapMgr.Instance.IsOpenRealMiniMap = !NewMiniMapMgr.Instance.IsOpenRealMiniMap;
        NewMiniMapMgr.Instance.ResetRealMiniMapSize();
    }
}
