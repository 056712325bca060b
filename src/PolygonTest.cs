/*
 * Load test that spawns copies of chosen prefabs at sea level across the screen, shows the count
 * and frame rate, and cycles textures across the spawned objects. Spawn points follow a screen
 * cursor that steps right by a pixel interval, wraps to the next row, and returns to the origin
 * after the last row. The step is recomputed whenever the cursor is at the origin. ReSet destroys
 * every spawned object and restarts the cursor and count.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PolygonTest : MonoBehaviour {

    public static PolygonTest Instance
    {
        get { return _instance; }
    }

    public Text numText;
    public Text fpsText;

    public float createHeight;
    public float interval = 1f;

    public GameObject[] testTypes;
    public Texture[] textures;
    public int total;    
    public int numPerAdd = 5;

    private int intervalInPixels = 1;

    private List<GameObject> goList = new List<GameObject>();

    private int CurrentPosX;
    private int CurrentPosY;

    private Camera _MainCam;

    private int textureCurrentIndex = 0;
    private static PolygonTest _instance = null;

    void Awake()
    {
        // The last instance to wake becomes Instance.
        _instance = this;
    }

    void Destroy()
    {
        _instance = null;
    }

    // Use this for initialization
    void Start () {
        CurrentPosX = 0;
        CurrentPosY = 0;
        
        // CacluateIntervalInPixels reads this camera, so spawning needs Start to have run first.
        _MainCam = GameObject.Find("NewMainCamera").GetComponent<Camera>();
    }

    public void ShowFPS(string fpsStr)
    {
        if(fpsText)
        {
            fpsText.text = fpsStr;
        }
    }

    public void ReSet()
    {
        foreach(GameObject go in goList)
        {
            GameObject.Destroy(go);
        }
        goList.Clear();

        CurrentPosX = 0;
        CurrentPosY = 0;
        total = 0;

        if (numText)
        {
            numText.text = 0.ToString();
        }

        System.GC.Collect();
    }

    public void AddType(int index)
    {
        // Indexes at or beyond the array length are ignored; otherwise numPerAdd copies of that
        // prefab are spawned.
        if(testTypes != null && testTypes.Length > index)
        {
            for(int i=0;i<numPerAdd;++i)
            {
                Add(testTypes[index]);
            }
        }
    }

    void Add(GameObject go)
    {
        if(go)
        {
            GameObject newGo = GameObject.Instantiate(go, GetPos(createHeight), Quaternion.identity) as GameObject;

            goList.Add(newGo);

            ++total;

            if (numText)
            {
                // The label shows the count times 1000, e.g. 3 spawned objects display 3000.
                numText.text = (total * 1000).ToString();
            }

            Renderer renderer = newGo.GetComponent<Renderer>();
			string shader = renderer.material.shader.name;

            // The texture property depends on the shader name; objects with any other shader keep
            // their texture, but the texture index still advances.
            switch (shader)
            {
				case "Diffuse":
                {
					renderer.material.SetTexture("_MainTex", textures[textureCurrentIndex]);
					break;
				}
				case "Particles/Additive":
                {
					renderer.material.SetTexture("_MainTex", textures[textureCurrentIndex]);
					break;
				}
				case "N1/N1BasePBRLOD1":
                {
					renderer.material.SetTexture("_AlbedoTex", textures[textureCurrentIndex]);
					break;
				}
            }
            ++textureCurrentIndex;
            // Wraps so textures are assigned in round-robin order.
            if(textureCurrentIndex >= textures.Length)
            {
                textureCurrentIndex = 0;
            }
        }
    }

    Vector3 GetPos(float height)
    {        
        // The position is taken at the cursor before it advances, so the first object lands at
        // screen point (0,0).
        Vector3 pos = CameraUtils.Instance.CalcSeaLevelPos(CurrentPosX, CurrentPosY, height);

        CacluateIntervalInPixels(pos);

        CurrentPosX += intervalInPixels;
        // With a 20 pixel step on a 1920 wide screen, X runs 0, 20, ..., 1920, then 1940 wraps to
        // X 0 on the next row; past the screen height both reset to 0.
        if(CurrentPosX > Screen.width)
        {
            CurrentPosX = 0;
            CurrentPosY += intervalInPixels;
            if (CurrentPosY > Screen.height)
            {
                CurrentPosY = 0;
                CurrentPosX = 0;
            }
        }

        return pos;
    }

    /// <summary>
    /// 计算屏幕上的间距，单位像素
    /// </summary>    
    /// <param name="prevPos">
    /// 上一个位置，在它附近找个同等海拔的点，取得它在屏幕上的x坐标
    /// </param>
    /// <remarks>
    /// 内部利用interval找的同等海拔的点，而不是利用CalcSeaLevelPos计算的点，是因为
    /// CalcSea...是根据屏幕统一计算的，间隔算出来就是interval，不一定得到的结果就能与屏幕像素
    /// 一致
    /// </remarks>
    void CacluateIntervalInPixels(Vector3 prevPos)
    {
        // Runs only with the cursor at the origin: at the first spawn, after ReSet, and after each
        // full-screen wrap.
        if (CurrentPosX != 0 || CurrentPosY != 0)return;

        // Offsetting X and Z by 0.707 times interval moves the point about interval world units
        // diagonally; its screen x, truncated to an int, becomes the pixel step.
        float horOff = interval * 0.707f;
        Vector3 worldPos = new Vector3(prevPos.x - horOff, prevPos.y , prevPos.z - horOff);
        Vector3 screenPos = _MainCam.WorldToScreenPoint(worldPos);
        int result = (int)screenPos.x;
        intervalInPixels = result;
    }
}
