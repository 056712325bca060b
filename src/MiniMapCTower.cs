/*
 * Places a minimap marker on the world map from a packed tile key, shows a text label on it, and
 * scales its base object on X and Z. Start caches the base's current X scale so that SetScale can
 * skip writes when the value has not changed.
 */
using UnityEngine;

public class MiniMapCTower : MonoBehaviour
{
    public GameObject icon;
    public TextMesh gameText;
    public GameObject objBase;//必要
    

    float scale;

    void Start()
    {
        scale = objBase.transform.localScale.x;
    }

    public void SetPos(int tilePos)
    {
        int x;
        int y = 0;
        // The key is split into tile x and y. The tile's 2D position is then mapped so that its y
        // becomes the world Z, and the marker sits at height 0.
        WorldMapConfig.DecMapKey(tilePos, out x, out y);
        Vector2 worldPos = WorldMapConfig.CoordinateToPos(x, y);
        this.gameObject.transform.position = new Vector3(worldPos.x, 0, worldPos.y);
    }

    public void SetText(string txt)
    {
        txt = GameUtils.ConverCharArrayToUnicode(txt);
        gameText.gameObject.SetActive(true);
        gameText.text = txt;
    }

    public void SetIcon(int logoIndex)
    {
    }

    public void SetScale(float s)
    {
        // This is an exact float comparison, so only an identical value is skipped. The Y scale is
        // always written as 1.
        if (s == scale) return;
        scale = s;
        objBase.transform.localScale = new Vector3(s, 1, s);
    }
}
