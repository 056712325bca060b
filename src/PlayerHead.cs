using UnityEngine;
using System.IO;
using System;

public class PlayerHead : MonoBehaviour {
    public const float k_CityNameScaleOneHeight = 30;

    private const float maxScale = 3;
    private const float minScale = 2f;
    public const float TxtScale = 0.65f;
    public bool isMycity = false;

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

    public GameObject playerIcon;

    public Transform playerIconTrans;

    private Transform cameraTrans;
    private Transform _cachedTrans;

    public Vector3 playerIconOff = new Vector3(-0.75f, 0, 0.75f);
    public Bounds bounds;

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

    void Start()
    {
        cameraTrans = CameraUtils.Instance.mainCameraTrans;
    }
    private float standardDisFov = k_CityNameScaleOneHeight * CameraUtils.Instance.GetFovByCameraDis(k_CityNameScaleOneHeight);


    private const int customPlayerIcomIndex = 11;

    public GameObject customPlayerIcon;

    public string m_customAvater = string.Empty;

    public int curPlayerIconId = 0;

    public void SetHeadIcon(string HeadStr)
    {
        string[] HeadStrs = HeadStr.Split('\x0002');
        if (HeadStrs.Length == 1)
        {
            int index = int.Parse(HeadStrs[0]) - 1;

            curPlayerIconId = index + 1;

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

    public void SetCustomHeadIcon(string filename)
    {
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
        LoadCustomPlayerIconByIO(filename);
    }

    private void OnEnable()
    {
        InitPlayerInfo();
    }

    public void SetUnionIconAndLevelPos()
    {
        playerIconTrans.localPosition = new Vector3(0, playerIconTrans.localPosition.y, playerIconTrans.localPosition.z);
        SetFaceToCamera();
    }

    private float getLenth(Bounds b, Transform t, float one, float onesclae)
    {
        float sqrt2 = Mathf.Sqrt(2);

        Vector3 BGvector = b.size;

        float width = Mathf.Abs(BGvector.x * sqrt2 - one / onesclae * t.lossyScale.x);

        return width;
    }

    private void SetFaceToCamera()
    {
        if (cameraTrans == null)
        {
            cameraTrans = CameraUtils.Instance.mainCameraTrans;
            if (cameraTrans == null)
            {
                return;
            }
        }

        if (cameraTrans.hasChanged || cachedTrans.hasChanged)
        {
            cachedTrans.LookAt(cachedTrans.position + cameraTrans.forward, cameraTrans.up);
        }
    }

    public void InitPlayerInfo()
    {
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
            UnityEngine.Debug.Log(writeerror.ToString());
        }
    }
}
