/*
 * Drives a name label built from two TextMesh objects, one for the name and one for the union
 * text, and sizes a background to the rendered name width. SetText writes the text with a white
 * colour, or dark red when isMine is set. It then refreshes the parent PlayerInfo and rescales the
 * background. SetColor overrides both meshes with a stored colour, which ReSetColor and ChangeName
 * reapply.
 */
using UnityEngine;

public class TxtBtn : MonoBehaviour
{
    public Font m_usedFont;
    public GameObject m_unionTxt;
    public GameObject m_txt;
    private Vector3 m_BgoldScale;
    public string m_name;
    public string m_unionName;
    public bool isMine;

    public Transform nameBgTrans;
    public GameObject nameBg;
    public Transform txtTrans;
    public Transform baseTrans;

    private Color m_color = Color.white;

    private Transform _cachedTrans;

    private PlayerInfo _playerInfo;

    void Awake()
    {
        _cachedTrans = transform;
        // Requires a parent transform; if the parent lacks PlayerInfo, the refresh calls are
        // skipped.
        _playerInfo = _cachedTrans.parent.GetComponent<PlayerInfo>();
    }

	// Use this for initialization
    void Start()
    {
        SetColor(m_color);
	}
	
    public void ChangeName(string unionTxt, string txt)
    {
        m_name = txt;
        m_unionName = unionTxt;
        SetText(m_unionName, m_name,true);
        // This runs after SetText so that the stored colour replaces the white or red colour
        // SetText just set.
        SetColor(m_color);

        if (_playerInfo != null)
        {
            _playerInfo.InitPlayerInfo();
        }
    }

    public void SetText(string unionTxt, string txt, bool isNeedCovertUnicode = true) 
    {
        if (isNeedCovertUnicode)
    	    txt = GameUtils.ConverCharArrayToUnicode(txt);
        
        if (m_txt != null)
        {
            TextMesh t = m_txt.GetComponent<TextMesh>();
            t.font = m_usedFont;
            t.text = txt;
            t.characterSize = 0.2F;
            t.tabSize = 4F;
            t.color = new Color(1F, 1F, 1F, 1F);
            if (isMine)
            {
                t.color = new Color(0.64F, 0F, 0F, 1F);
            }
            m_name = txt;

            Bounds b = m_txt.renderer.bounds;
            Vector3 v = b.size;
            int txtLength = txt.Length;
        }
        else
        {
            // Without a name mesh, the text is still kept in m_name, converted when
            // isNeedCovertUnicode is true.
            m_name = txt;
        }

        if (m_unionTxt != null)
        {
            TextMesh t = m_unionTxt.GetComponent<TextMesh>();
            t.text = unionTxt;

            t.characterSize = 0.2f;
            t.tabSize = 4;
            t.color = new Color(1f, 1f, 1f, 1f);
            if (isMine)
            {
                t.color = new Color(0.64f, 0f, 0f, 1f);
            }
        }

        if (_playerInfo != null)
        {
            _playerInfo.InitPlayerInfo();
        }
        SetBgTrans();
    }


    public void SetBgTrans() 
    {
        if (nameBg == null)
        {
            return;
        }

        // The y scale is reset to 0.18 on every call; only x is derived from the text width below.
        nameBgTrans.localScale = new Vector3(1, 0.18f, 1);


        //测量legth
        float test_x_scale = 0.35f;
        float test_y_scale = 1f;
        float tempWideOne = 0.072f;
        Vector3 tempScale = baseTrans != null ? baseTrans.lossyScale : Vector3.one;

        // The extra terms reduce to a fixed 0.072 offset. For name bounds 2 units wide, text lossy
        // x scale 1 and base scale 1, the width is |2 × 1.414 − 0.072| ≈ 2.756.
        float nameLen = GetLenth(txtTrans.renderer.bounds, txtTrans, test_x_scale * tempWideOne, test_x_scale * test_y_scale) / tempScale.x;
        nameBgTrans.localScale = new Vector3(nameLen, nameBgTrans.localScale.y, nameBgTrans.localScale.z);
    }

    /// <summary>
    /// Returns the absolute value of the bounds width times √2, minus (one / onesclae) scaled by
    /// the transform's world x scale.
    /// </summary>
    float GetLenth(Bounds b,Transform t, float one,float onesclae) 
    { 
        float xishu = Mathf.Sqrt(2);
        float lenth = Mathf.Abs(b.size.x *xishu - (one / onesclae) * t.lossyScale.x);
        return lenth;
    }

    public void ReSetColor()
    {
        SetColor(m_color);
    }

    public void SetColor(Color c)
    {
        if (m_txt != null)
        {
            TextMesh t = m_txt.GetComponent<TextMesh>();
            t.color = c;
            // m_color is stored in both branches, so later ReSetColor calls restore it even when
            // no name mesh exists.
            m_color = c;
        }
        else
        {
            m_color = c;
        }
        if (m_unionTxt != null)
        {
            TextMesh t = m_unionTxt.GetComponent<TextMesh>();
            t.color = c;
        }
    }
}
