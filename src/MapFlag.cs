using UnityEngine;
using System;
using System.Security.Cryptography;
using System.IO;

public class MapFlag : MonoBehaviour {
    private const int customPlayerIcomIndex = 9;
    public GameObject m_base;
    public GameObject[] allHeadIcon;
    public GameObject customPlayerIcon;
    public GameObject garrisonIcon;
    public Texture2D myFlag;
    public Texture2D friendFlag;
    public Texture2D enemyFlag;
    public Texture2D blueFlag;
    public Texture2D redFlag;
    public Texture2D myGarrison;
    public Texture2D friendGarrison;
    public Texture2D enemyGarrison;
    public Texture2D myCapture;
    public Texture2D friendCapture;
    public Texture2D enemyCapture;
    public GameObject[] threeResourceIcon;
    public GameObject resourceParent;
    private GameObject currentResource = null;

    private string m_customAvater = string.Empty;

    public string TexturPath
    {
        get
        {
            string url = null;
#if UNITY_IPHONE
            url = CustomResManager.docResPath+"/data2/portraits/";
#else
            url = CustomResManager.docResPath + "/data2/portraits/";
#endif
            return url;
        }
    }

    public void SetOwnerHeadIcon(string HeadStr)
    {
        if (HeadStr == string.Empty)
        {
            return;
        }

        string[] HeadStrs = HeadStr.Split('\x0002');

        if (HeadStrs.Length == 1)
        {
            int index = int.Parse(HeadStrs[0]) - 1;

            if (index < 0)
            {
                index = 0;
            }

            for (int i = 0; i < allHeadIcon.Length; i++)
            {
                if (i != index)
                {
                    allHeadIcon[i].SetActive(false);
                }
                else
                {
                    allHeadIcon[i].SetActive(true);
                }
            }
        }

        if (HeadStrs.Length == 2)
        {
            string[] strs = HeadStrs;
            string fileName = strs[1];

            m_customAvater = fileName;

            for (int i = 0; i < allHeadIcon.Length; i++)
            {
                if (i != customPlayerIcomIndex)
                {
                    allHeadIcon[i].SetActive(false);
                }
                else
                {
                    allHeadIcon[i].SetActive(true);
                }
            }
            LoadCustomPlayerIconByIO(fileName);
        }
    }

    public void SetResourceIcon(int iconIndex)
    {
        currentResource = threeResourceIcon[iconIndex];
        currentResource.SetActive(true);
        m_base.SetActive(false);
    }

    public void SetResourceIconVisible(bool visible)
    {
        if (currentResource != null)
            currentResource.transform.parent.gameObject.SetActive(visible);
    }

    public void SetResourceIconPosition(Vector3 pos)
    {
        resourceParent.transform.localPosition = pos;
    }

    public void SetResourceIconScale(Vector3 pos)
    {
        resourceParent.transform.localScale = pos;
    }

    private void LoadCustomPlayerIconByIO(string filename)
    {
        try
        {
            FileStream fs = new FileStream(TexturPath + filename, FileMode.Open, FileAccess.Read);
            fs.Seek(0, SeekOrigin.Begin);
            byte[] bytes = new byte[fs.Length];

            int temp = fs.Read(bytes, 0, (int)fs.Length);
            fs.Close();
            fs.Dispose();
            fs = null;

            int width = 200;
            int hight = 200;

            Texture2D texture = new Texture2D(width, hight);
            texture.LoadImage(bytes);

            customPlayerIcon.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", texture);
        }
        catch (IOException writeerror)
        {
            Debug.Log(writeerror.ToString());
        }
    }

    public void SetMapFlagPosOffset(Vector3 posOffset)
    {
        transform.localPosition = posOffset;
    }

    public void SetFlagRootScale(float scale)
    {
        transform.localScale = new Vector3(scale, scale, scale);
    }

    public void SetGarrisonIconShow(bool show)
    {
        garrisonIcon.SetActive(show);
    }

    public Material GetGarrisonMaterial()
    {
        return garrisonIcon.renderer.material;
    }

    public void SetGarrisonDis(Texture2D texture)
    {
        Material iconMat = GetGarrisonMaterial();
        if (iconMat.mainTexture != texture)
            iconMat.mainTexture = texture;
    }
}
