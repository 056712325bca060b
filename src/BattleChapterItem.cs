/*
 * A chapter node on the battle map: SetItemData pushes a data record through the setters for the
 * flag material, star icons and level text. A tap that reaches OnClick sends the node index and a
 * viewport position to the Lua side, then tells BattleChapterMgr which world position was
 * selected.
 */
using UnityEngine;

public class BattleChapterItem : MonoBehaviour {

    public TextMesh txtLevel;
    public TextMesh txtLevelShadow;
    public Transform flag;

    public BattleChapterStar[] stars;

    public Material[] flagMats;

    public Transform mainShipPos;

    public Transform starHolder;
    public Transform camera;

    int index;
    int id;
    int state;
    int level;
    int star;

    public void SetItemData(LuaBattleChapterUtils.ChapterItemData data)
    {
        this.index = data.index;
        this.id = data.id;
        SetShowState(data.state);
        SetShowStar(data.starCnt);
        SetShowLevel(data.level,data.color,data.colorShadow);
    }

    void SetMat(Transform tran,Material mat)
    {
        // GetComponentsInChildren also returns the root's own renderers, so the flag object itself
        // is recolored as well.
        Renderer[] renders = tran.GetComponentsInChildren<Renderer>();
        
        foreach(Renderer item in renders)
        {
            item.material = mat;
        }
    }

    public void SetShowState(int s)
    {
        this.state = s;

        // Locked is recognised by comparing with a constant read from Lua; flagMats needs at least
        // two entries, with index 1 for locked and index 0 for every other state.
        if(InvokeLua.Instance.GetLuaConst("SA_BaseState.Locked") == state)
        {
            SetMat(flag,flagMats[1]);
        }
        else
        {
            SetMat(flag,flagMats[0]);
        }
    }

    public void SetShowStar(int s)
    {
        this.star = s;
        // Always walks three star slots: with 2 stars, slots 0 and 1 get false and slot 2 gets
        // true, so stars must hold at least three entries.
        for(int i = 0; i < 3; i++)
        {
            if(i < star)
            {
                stars[i].SetStarState(false);
            }
            else
            {
                stars[i].SetStarState(true);
            }
        }
    }

    public void SetShowLevel(int l,string color,string colorShadow)
    {
        level = l;
        txtLevel.text = level.ToString();
        txtLevelShadow.text = level.ToString();

        txtLevel.color = GameUtils.HexToColor(color,1);
        txtLevelShadow.color = GameUtils.HexToColor(colorShadow,1);
    }

    public void OnClick(float viewX,float viewY)
    {
        LuaMessageMgr.SendMessage("ShowChapterPopInfo",index + "\u0001" + viewX + "\u0001" + viewY);
        
        BattleChapterMgr.OnSelectItem(this.transform.position);
    }

    public Transform GetMainShipPos()
    {
        return mainShipPos;
    }

    void Start()
    {
        camera = BattleChapterMgr.GetCameraTrans();
    }
}
