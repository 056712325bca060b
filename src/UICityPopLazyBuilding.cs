/*
 * Speech-bubble pop whose background width follows its text. The width grows with the text length,
 * while the height stays the same.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICityPopLazyBuilding : UICityPopBase {

    public const float TxtScale = 0.65f;

    public GameObject Pop;
    public Transform popBg;
    public Transform popTail;
    public Transform Txt;

    public void SetBgWithTxt( string text ){
        // Does nothing when no background is assigned.
        if( popBg == null ){
            return ;
        }
        var textC = Txt.GetComponent<Text>();
        textC.text = text;
        // The width is 60 plus 12 per character, so a 10-character text gives 180.
        popBg.GetComponent<RectTransform>().sizeDelta = new Vector2( 60f + 12 * text.Length, 
                                                                   popBg.GetComponent<RectTransform>().rect.height
                                                               );

    }
}
