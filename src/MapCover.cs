/*
 * Renders a square coverage mask onto a renderer's material. ReSetTexturePos scales the transform
 * from the per-type table, then makes or reuses a raduis-square texture and fills it white. It
 * expands each stored grid position into pixel blocks through ReCalRealPosList and GetRealPosList,
 * paints those pixels black and binds the result as _MaskTex. Cover type and raduis must be set
 * before that call.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using XLuaStruct;

public class MapCover: MonoBehaviour
{

	[SerializeField]
	public static Dictionary<coverType, float[]> coverData = new Dictionary<coverType, float[]> {
		{coverType.BattleChapterSceneLevel3,new float[]{135f,13,14} },
		{coverType.BattleChapterSceneLevel2,new float[]{109f,4,0} },
		};

	public List<CoverData> show_pos;

	public List<Vector2> show_pos_editor;

	public enum coverType
	{
		BattleChapterSceneLevel3,
		BattleChapterSceneLevel2,
	};

	public coverType m_coverType = coverType.BattleChapterSceneLevel2;

	/// <summary>
	/// Texture side length in pixels. raduis / 32 is the side of the pixel block that one grid cell
	/// becomes, so values below 32 produce no pixels.
	/// </summary>
	public int raduis = 0;

	public Renderer render;

	private Texture2D texture;
	private Color[] colors;

	void OnDestroy()
	{
		// Edit-mode teardown needs DestroyImmediate, because Destroy is only allowed while
		// playing.
		if (Application.isPlaying)
			Destroy(texture);
		else
			DestroyImmediate(texture);
	}

	public float[] GetTypeData()
	{
		return coverData[m_coverType];
	}


	/// <summary>
	/// 获得实际坐标pos
	/// </summary>
	/// <param name="pos"></param>
	/// <returns></returns>
	public List<CoverData> GetRealPos(CoverData pos)
	{
		return GetRealPosList(pos.x, pos.y);
	}
	/// <summary>
	/// 获得实际坐标pos
	/// </summary>
	/// <param name="pos"></param>
	/// <returns></returns>
	public List<CoverData> GetRealPos(Vector2 pos)
	{
		return GetRealPosList((int)pos.x, (int)pos.y);
	}

	public List<CoverData> GetRealPosList(int posx, int posy)
	{
		var offxy = GetTypeData();
		List<CoverData> outPos = new List<CoverData>();

		if (m_coverType == coverType.BattleChapterSceneLevel2)
		{
			// Level2 ignores posy: posx selects a band of four pos_y indices across all 32 pos_x
			// columns. With raduis 256 the block is 8, so posx 1 covers pos_y 4 to 7, and pos_y 4
			// maps to x = (4 + 4) * 8 + i, which is pixels 64 to 71.
			int raduisMul = raduis / 32;
			int gin_posy = posx * 4;
			for (int pos_y = gin_posy; pos_y < (gin_posy + 4); pos_y++)
			{
				for (int pos_x = 0; pos_x < 32; pos_x++)
				{
					for (int i = 0; i < raduisMul; i++)
					{
						for (int j = 0; j < raduisMul; j++)
						{
							int x = (int)(pos_y + offxy[1]) * (raduis / 32) + i;//y也要做坐标转换
							int y = (int)(pos_x + offxy[2]) * (raduis / 32) + j;

							outPos.Add(new CoverData(x, y));
						}
					}
				}
			}
		}
		else
		{
			// Level3 maps a single cell. With raduis 256 and pos (2, 3), offsets 13 and 14 give x
			// 120 to 127 and y 136 to 143.
			int raduisMul = raduis / 32;

			for (int i = 0; i < raduisMul; i++)
			{
				for (int j = 0; j < raduisMul; j++)
				{
					int x = (int)(posx + offxy[1]) * (raduis / 32) + i;
					int y = (int)(posy + offxy[2]) * (raduis / 32) + j;

					outPos.Add(new CoverData(x, y));
				}
			}
		}
		return outPos;
	}

	/// <summary>
	/// 计算实际需要的位置
	/// </summary>
	/// <returns></returns>
	public List<CoverData> ReCalRealPosList(bool editor = false)
	{
		List<CoverData> resultPos = new List<CoverData>();
		int posCount = editor ? show_pos_editor.Count : show_pos.Count;
		for (int i = 0; i < posCount; i++)
		{
			List<CoverData> posList;
			if (editor)
			{
				posList = GetRealPos(show_pos_editor[i]);
			}
			else
			{
				posList = GetRealPos(show_pos[i]);
			}
			resultPos.AddRange(posList);
		}
		return resultPos;
	}


	/// <summary>
	/// 设置放缩大小
	/// </summary>
	public void SetScale()
	{
		var offXY = GetTypeData();
		transform.localScale = new Vector3(offXY[0], 1, offXY[0]);
	}

	/// <summary>
	/// 设置类型
	/// </summary>
	/// <param name="type"></param>
	public void SetType(coverType type)
	{
		m_coverType = type;
	}

	/// <summary>
	/// 设置入队坐标
	/// </summary>
	/// <param name="datas"></param>
	public void SetShowPos(CoverData[] datas)
	{
		show_pos = new List<CoverData>(datas);
	}

	/// <summary>
	/// 重置坐标点
	/// </summary>
	public void ReSetTexturePos(bool editor = false)
	{
		//设置放大倍数
		SetScale();
		//创建贴图
		CreateMaskTexture();
		//重置所有点
		ClearMaskTexture(Color.white);
		//获得实际显示坐标
		List<CoverData> realPos = ReCalRealPosList(editor);

		// Each x and y must lie within 0 to raduis - 1, where y picks the row and x the column of
		// the flat buffer.
		int maxCount = realPos.Count;
		for (int i = 0; i < maxCount; i++)
		{
			int x, y;
			x = realPos[i].x;
			y = realPos[i].y;
			colors[y * texture.width + x] = Color.black;
		}

		texture.SetPixels(colors);
		texture.Apply();
		render.sharedMaterial.SetTexture("_MaskTex", texture);
	}

	/// <summary>
	/// 重置贴图的颜色
	/// </summary>
	/// <param name="clearColor"></param>
	void ClearMaskTexture(Color clearColor)
	{
		for (int i = 0; i < texture.height; i++)
		{
			for (int j = 0; j < texture.width; j++)
			{
				colors[i * texture.width + j] = clearColor;
			}
		}
	}

	/// <summary>
	/// rt转tex2d
	/// </summary>
	/// <returns></returns>
	Texture2D TextureToTexture2D()
	{
		// Copies a raduis-square temporary render texture into a new Texture2D, restoring the
		// previously active render texture before the temporary one is released.
		int w = raduis;
		int h = raduis;

		Texture2D t = new Texture2D(w, h, TextureFormat.ARGB32, false);
		RenderTexture currentRT = RenderTexture.active;

		RenderTexture renderTex = RenderTexture.GetTemporary(w, h, 32);
		RenderTexture.active = renderTex;

		Rect rect = new Rect(0, 0, renderTex.width, renderTex.height);
		t.ReadPixels(rect, 0, 0);
		t.Apply();
		RenderTexture.active = currentRT;
		RenderTexture.ReleaseTemporary(renderTex);
		return t;
	}

	/// <summary>
	/// 创建一个简单的单色贴图
	/// </summary>
	void CreateMaskTexture()
	{
		int w = raduis;
		int h = raduis;


		// The texture and colors are reused when the size is unchanged, so the buffer keeps
		// earlier black pixels until ClearMaskTexture overwrites it.
		if (texture == null || texture.width != w || texture.height != h)
		{
			texture = new Texture2D(w, h, TextureFormat.ARGB32, false);
			colors = new Color[w * h];
		}
	}
}
