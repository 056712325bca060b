/*
 * Lays out a mini-map name bar: a text label with a background stretched to the text width, a
 * level badge to its right, and military and diplomacy icons sharing a slot to its left.
 * SetMiniMapInfoPos only stores an offset, rotation and scale. InitMiniMapInfo applies them and
 * then runs the layout, so stored values take effect only after that call. Diplomacy owner codes
 * are compared against constants fetched through InvokeLua.
 */
using System.Security.AccessControl;
using UnityEngine;

public class MiniMapInfoBar : MonoBehaviour
{
    public const float k_CityNameScaleOneHeight = 30;

    private const float maxScale = 3;
    private const float minScale = 2f;
    public const float TxtScale = 0.65f;
    public bool isMycity = false;

    /// <summary>
    /// Looks up transform once and reuses the stored reference afterwards.
    /// </summary>
    public Transform cachedTrans
    {
        get
        {
            if (_cachedTrans == null)
            {
                _cachedTrans = transform;
            }
            return _cachedTrans;
        }
    }
    public bool isWorldMapUpdate = true;

    public GameObject[] allHeadIcon;

    public GameObject unionIconBase;

    public GameObject playerTxt;

    public Transform nameBg;

    public Transform Txt;

    public Transform StateTxtBg;

    public Transform StateTxt;

    public GameObject[] allTitleIcon;



    public GameObject levelObj;

    public TextMesh levText;

    public bool isTurret;

    public GameObject[] allMilitaryIcon;

    public string[] allMilitaryStr;

    public GameObject militaryRoot;

    private Transform cameraTrans;


    public Material[] allDiplomacyIcon;

    public GameObject DiplomacyRoot;

    public MeshRenderer DiplomacyIconRender;

    public Vector3 playerIconOff = new Vector3(-0.75f, 0, 0.75f);


    private float standardDisFov = k_CityNameScaleOneHeight * CameraUtils.Instance.GetFovByCameraDis(k_CityNameScaleOneHeight);
    private Transform _cachedTrans;

    public Bounds bounds;

    void Start()
    {
        cameraTrans = CameraUtils.Instance.mainCameraTrans;
    }

    private void OnEnable()
    {

        if (Txt == null)
        {
            return;
        }
    }

    public void SetShowLevelIcon(bool show, int level)
    {

        levelObj.SetActive(show);
        // The level text is written even when show is false, so it is already correct if the badge
        // is shown later.
        levText.text = "" + level;

    }

    public void SetUnionIconAndLevelPos()
    {
        if (unionIconBase == null || Txt == null)
        {
            return;
        }
        Bounds bg_txt = Txt.renderer.bounds;
        Transform bg_unionicon_tr = unionIconBase.transform.FindChild("contain");

        Bounds bg_unionicon = bg_unionicon_tr.FindChild("bg").renderer.bounds;

        Bounds bg_level = levelObj.transform.FindChild("bg").renderer.bounds;


        Vector3 bgTxtVector = bg_txt.size;
        Vector3 unionIconVector = bg_unionicon.size;

        float sqrt2 = Mathf.Sqrt(2);

        float TxtWidth = getLenth(bg_txt, Txt, 0.065f, 0.065f);

        float unionwidth = getLenth(bg_unionicon, unionIconBase.transform.FindChild("contain").FindChild("bg"), 0.097500f, 0.097500f);

        float levelwidth = levelObj.activeSelf ? getLenth(bg_level, levelObj.transform.FindChild("bg"), 0.097500f, 0.097500f) : 0;

        // The badge sits half a text width right of the text centre, plus a quarter of its own
        // width, and the union slot mirrors this on the left. For example, text at x 0 with width
        // 4 and a badge width of 2 puts the badge at 2.5; an inactive badge adds 0.
        float level_xOffset = (Txt.localPosition.x) + TxtWidth / 2 + levelwidth / 2 / 2;
        float union_xOffset = (Txt.localPosition.x) - TxtWidth / 2 - unionwidth / 2 / 2;

        // Dividing by this object's x scale turns the offsets into local positions under the
        // scaled root. Military and diplomacy roots share one x and copy the union base's y and z.
        levelObj.transform.localPosition = new Vector3(level_xOffset / transform.localScale.x, levelObj.transform.localPosition.y, levelObj.transform.localPosition.z);
        militaryRoot.transform.localPosition = new Vector3(union_xOffset / transform.localScale.x, unionIconBase.transform.localPosition.y, unionIconBase.transform.localPosition.z);
        DiplomacyRoot.transform.localPosition = new Vector3(union_xOffset / transform.localScale.x, unionIconBase.transform.localPosition.y, unionIconBase.transform.localPosition.z);

        float txtbgwidth = TxtWidth;
        nameBg.localScale = new Vector3(txtbgwidth / transform.localScale.x, nameBg.localScale.y, nameBg.localScale.z);
        if (DiplomacyRoot.activeInHierarchy)
        {
            nameBg.localScale = new Vector3(txtbgwidth / transform.localScale.x, nameBg.localScale.y, nameBg.localScale.z);
        }
        else
        {
            nameBg.localScale = new Vector3(txtbgwidth / transform.localScale.x, nameBg.localScale.y, nameBg.localScale.z);
        }

    }

    private float getLenth(Bounds b, Transform t, float one, float onesclae)
    {
        float sqrt2 = Mathf.Sqrt(2);

        Vector3 BGvector = b.size;

        // Every call here passes equal one and onesclae, so the ratio is 1. A bounds width of 3, a
        // lossy x scale of 1 and a parent x scale of 2 give (4.243 - 1) / 2 ≈ 1.62. This needs a
        // parent transform.
        float width = Mathf.Abs(BGvector.x * sqrt2 - one / onesclae * t.lossyScale.x) / transform.parent.localScale.x;

        return width;
    }

    public void SetMiniMapInfoPos(Vector3 iconOff, Vector3 angles, Vector3 scale)
    {
        playerIconOff = iconOff;
        eulerAngles = angles;
        localScale = scale;
    }

    public void InitMiniMapInfo()
    {
        this.transform.localPosition = playerIconOff;

        this.transform.eulerAngles = eulerAngles;

        this.transform.localScale = localScale;

        SetUnionIconAndLevelPos();
    }

    /// <summary>
    /// These are the default rotation and scale used by InitMiniMapInfo until SetMiniMapInfoPos
    /// replaces them.
    /// </summary>
    Vector3 eulerAngles = new Vector3(90, 135, 0);

    Vector3 localScale = new Vector3(50, 70, 1);


    public void SetMilitaryIcon(int iconStr)
    {
        // Zero hides the whole military slot. Any other value n shows only icon n-1, so 2 shows
        // index 1, and a value past the array leaves the slot visible with no icon.
        if (iconStr == 0)
        {
            militaryRoot.SetActive(false);
        }
        else
        {
            militaryRoot.SetActive(true);
            for (int i = 0; i < allMilitaryIcon.Length; i++)
            {
                allMilitaryIcon[i].SetActive(i == iconStr - 1);
            }

        }

    }


    public void SetDiplomacyIcon(int owner)
    {
        DiplomacyRoot.SetActive(false);
    }

    private int GetDiplomacyMaterialIndexByOwner(int owner)
    {
        // Friendly-by-setting owners map to slot 0, enemy-by-setting owners to 1, and any other
        // owner to -1.
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.FriendlyBySetting"))
        {
            return 0;
        }
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.EnemyBySetting"))
        {
            return 1;
        }
        return -1;
    }

    public int curPlayerIconId = 0;

}
