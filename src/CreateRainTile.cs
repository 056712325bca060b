/*
 * Keeps a width × height ring of rain tiles around a point, using the same slot scheme as the
 * ocean ring in CreateOceanTile. Awake registers the instance as WeatherMgr.RainTile.
 * CreateRainBuffer instantiates a tile per slot and records the particle system on each tile's
 * first child. UpdateCenterPoint, forwarded from CreateOceanTile.MoveOceanBuffer, moves only the
 * tiles that scrolled out. SetDimplesNum plays, stops and sets the emission rate of all the tiles'
 * particles together.
 */
using UnityEngine;

public class CreateRainTile : MonoBehaviour
{
    /// <summary>
    /// 宽
    /// </summary>
    public int width = 11;
    /// <summary>
    /// 高
    /// </summary>
    public int height = 11;
    /// <summary>
    /// 一个海洋模块的尺寸
    /// </summary>
    public int tileSize = 16;
    /// <summary>
    /// 海洋模块 16X16单位尺寸的瓦片  目前使用这张
    /// </summary>
    public GameObject raintTile = null;

    /// <summary>
    /// 海洋缓冲区
    /// </summary>
    private Transform[,] oceanBuffer;

    private ParticleSystem[] allDimples;
    /// <summary>
    /// 海洋缓冲区左下角瓦片的位置
    /// </summary>
    private int startX = 0, startY = 0;
    /// <summary>
    /// 海洋缓冲区中心瓦片的位置
    /// </summary>
    private int centerX = 0, centerY = 0;
    /// <summary>
    /// 海洋尺寸中心偏移
    /// </summary>
    private int nX = 0, nY = 0;
    /// <summary>
    /// 是否瓦片中点对齐
    /// </summary>
    private bool isAlignMeshCenter = false;
    /// <summary>
    /// The last rate accepted by SetDimplesNum; it is -1 before the first call and 0 while all
    /// particles are stopped.
    /// </summary>
    private int m_dimplesNum = -1;
    // Use this for initialization
    void Start()
    {
        // With an even width, UpdateBuffer offsets tiles half a tile in x and z.
        isAlignMeshCenter = width % 2 == 0;
    }

    void Awake()
    {
        WeatherMgr.RainTile = this;
    }

    /// <summary>
    /// 创建海洋缓冲（瓦片）
    /// </summary>
    public void CreateRainBuffer(float x, float y)
    {
        // Must run before UpdateCenterPoint or SetDimplesNum, because it allocates the slots and
        // the particle array they use.
        oceanBuffer = new Transform[width, height];
        allDimples = new ParticleSystem[width*height];
        CalcOceanCenterPoint(x, y, ref centerX, ref centerY);

        startX = centerX - (width / 2) * tileSize;
        startY = centerY - (height / 2) * tileSize;
        nX = startX / tileSize;
        nY = startY / tileSize;

        UpdateBuffer(startX, width * tileSize, startY, height * tileSize, true);
    }

    /// <summary>
    /// 计算海洋模块中心点， 这个中心点是以传入的点为中心向外展开一个瓦片
    /// </summary>
    /// <param name="x">相机中心点X</param>
    /// <param name="y">相机中心点Z</param>
    /// <param name="cx">海洋模块中心点X</param>
    ///<param name="cy">海洋模块中心点Z</param>
    private void CalcOceanCenterPoint(float x, float y, ref int cx, ref int cy)
    {
        // Same snapping as CreateOceanTile: toward zero, to the largest multiple of tileSize below
        // the input's magnitude, and 0 within one tile of the origin. With tileSize 16, 40 maps to
        // 32 and -20 maps to -16.
        if (Mathf.Abs(x) <= tileSize)
        {
            cx = 0;
        }
        else if (x > 0)
        {
            cx = Mathf.CeilToInt((x - tileSize) / tileSize) * tileSize;
        }
        else
        {
            cx = Mathf.FloorToInt((x + tileSize) / tileSize) * tileSize;
        }

        if (Mathf.Abs(y) <= tileSize)
        {
            cy = 0;
        }
        else if (y > 0)
        {
            cy = Mathf.CeilToInt((y - tileSize) / tileSize) * tileSize;
        }
        else
        {
            cy = Mathf.FloorToInt((y + tileSize) / tileSize) * tileSize;
        }
    }




    /// <summary>
    /// 移动海洋缓冲区， 检查缓冲区是否要更新， 大于30和原点跳转
    /// </summary>
    public void UpdateCenterPoint(float x, float y)
    {
        //获取当前海洋中心
        int cx = 0, cz = 0;
        CalcOceanCenterPoint(x, y, ref cx, ref cz);

        //获取海洋缓冲区映射零点
        int sx = cx - (width / 2) * tileSize;
        int sy = cz - (height / 2) * tileSize;

        //获取海洋中心偏移值
        int differenceX = Mathf.Abs(cx - centerX);
        int differenceY = Mathf.Abs(cz - centerY);

        // Same scheme as CreateOceanTile.UpdateCenterPoint. Example: moving one tile left from
        // centre 0, with width 11 and tileSize 16, gives sx = i = -96 and differenceX 16, so one
        // column strip is moved.
        int i = (centerX >= cx) ? sx : (startX + width * tileSize);
        int j = (centerY >= cz) ? startY : sy;
        int fixeI = (centerX >= cx) ? startX : sx;
        int fixeJ = (centerY >= cz) ? sy : (startY + height * tileSize);

        int conflictI = i;
        int conflictJ = fixeJ;
        // With nothing shared after a jump this wide, the starts collapse to the new corner, and
        // the calls below together cover the whole window.
        if (differenceX > width * tileSize)
        {
            i = sx;
            fixeI = sx;
            conflictI = sx;
            differenceX = width * tileSize;
        }
        if (differenceY > height * tileSize)
        {
            j = sy;
            fixeJ = sy;
            conflictJ = sy;
            differenceY = height * tileSize;
        }

        //创建新的缓冲区
        if (startX != sx)
        {
            UpdateBuffer(i, differenceX, j, height * tileSize - differenceY);
        }
        if (startY != sy)
        {
            UpdateBuffer(fixeI, width * tileSize - differenceX, fixeJ, differenceY);
        }
        if (startX != sx && startY != sy)
        {
            UpdateBuffer(conflictI, differenceX, conflictJ, differenceY);
        }

        //保存海洋模块缓冲区参数
        startX = sx;
        startY = sy;
        centerX = cx;
        centerY = cz;
    }
    public void UpdateBuffer(int x, int w, int y, int h, bool isCreate = false)
    {
        for (int i = x; i < x + w; i += tileSize)
        {
            for (int j = y; j < y + h; j += tileSize)
            {
                //瓦片索引
                int m = (i / tileSize % width + width) % width;
                int n = (j / tileSize % height + height) % height;

                Vector3 tilePos = new Vector3(i, 0, j);
                //海洋模块是否中心对齐
                if (isAlignMeshCenter)
                {
                    tilePos.Set(tilePos.x + tileSize * 0.5f, 0, tilePos.z + tileSize * 0.5f);
                }

                if (isCreate)
                {//海洋模块实例化
                    oceanBuffer[m, n] = (Instantiate(raintTile, tilePos, Quaternion.identity) as GameObject).transform;
                    oceanBuffer[m, n].parent = transform;//海洋模块 创建
                    // Particles sit on the tile's first child and are indexed n*width + m, which
                    // covers every slot.
                    allDimples[n * width + m] = oceanBuffer[m, n].GetChild(0).particleSystem;
                    oceanBuffer[m, n].gameObject.SetActive(true);
                    // New tiles start with their particles stopped; moving a tile later leaves its
                    // play state and emission rate unchanged.
                    allDimples[n * width + m].Stop();
                }
                else
                {
                    oceanBuffer[m, n].position = tilePos;//海洋模块位置
                }
            }
        }
    }

    public void SetDimplesNum(int num)
    {
        // Repeats and negative values are ignored. From the initial -1: 5 plays all and sets rate
        // 5, 8 only changes the rate, 0 stops all, and then 3 plays them again.
        if (num == m_dimplesNum || num < 0)
        {
            return;
        }
        int sum = width * height;
        if (num == 0)
        {
            for (int i = 0; i < sum; ++i)
            {
                allDimples[i].Stop();
            }
            m_dimplesNum = 0;
        }
        else
        {
            for (int i = 0; i < sum; ++i)
            {
                // Play is only called when leaving the stopped state, including the starting
                // value -1.
                if (m_dimplesNum <= 0)
                {
                    allDimples[i].Play();
                }
                allDimples[i].emissionRate = num;
            }
            m_dimplesNum = num;
        }
    }
}
