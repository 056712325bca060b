using UnityEngine;

/// <summary>
/// The name and state bar above an alliance building or a special point: player or alliance name,
/// state line, alliance icon. It stands at posOff above its point and lays the icon out beside
/// the name.
/// </summary>
public class AllianceBuildInfo : MonoBehaviour
{
    public GameObject unionIconBase;
    public GameObject playerTxt;
    public Transform nameBg;
    public Transform StateTxtBg;
    public GameObject StateTxt;
    public bool isTurret = false;

    public int pointType = -1;
    public Vector3 posOff = Vector3.zero;
    // Room between the name and the icon, in the bar's own units.
    public float iconSpace = 0.1f;

    public void SetPointType(int type)
    {
        pointType = type;
    }

    public void SetPosOff(Vector3 pos)
    {
        posOff = pos;
        transform.localPosition = posOff;
    }

    /// <summary>
    /// Puts the bar at its offset, with the state line hidden until a state is set.
    /// </summary>
    public void InitBuildInfo()
    {
        transform.localPosition = posOff;
        if (StateTxtBg != null)
        {
            StateTxtBg.gameObject.SetActive(false);
        }
        SetUnionIconAndLevelPos();
    }

    /// <summary>
    /// The alliance icon goes to the left of the name, the name's background as wide as the name.
    /// </summary>
    public void SetUnionIconAndLevelPos()
    {
        if (unionIconBase == null || playerTxt == null || playerTxt.renderer == null)
        {
            return;
        }
        Bounds txtBounds = playerTxt.renderer.bounds;
        float scaleX = transform.lossyScale.x != 0 ? transform.lossyScale.x : 1f;
        float txtWidth = txtBounds.size.x / scaleX;
        Vector3 txtPos = playerTxt.transform.localPosition;
        Vector3 iconPos = unionIconBase.transform.localPosition;
        unionIconBase.transform.localPosition = new Vector3(txtPos.x - txtWidth / 2 - iconSpace, iconPos.y, iconPos.z);
        if (nameBg != null)
        {
            nameBg.localScale = new Vector3(txtWidth, nameBg.localScale.y, nameBg.localScale.z);
        }
    }
}
