/*
 * Shows a union emblem on two mesh quads by pointing their UVs at one cell of a 4×4 texture atlas,
 * and tints them through vertex colours. The last applied index and colour of each quad are cached
 * so repeated calls with the same values do nothing. SetIcon runs Init itself, so it works even if
 * called before Start.
 */
using UnityEngine;

public class UnionIcon : MonoBehaviour
{
	public const int k_rectCount = 4;

	private const float k_off = 0.25f;

	public GameObject logo;

	public GameObject bg;

	private Mesh m_meshBG;

	private Mesh m_meshLOGO;

	private Vector2[] uv;

	private bool isShow = true;

	private int curLogoIndex = int.MaxValue;

	private int curLogoBGIndex = int.MaxValue;

	private Color m_ColorBG = Color.white;

	private Color m_ColorLOGO = Color.white;

	private Color m_color = NewMiniMapMgr.Instance.cHydra;

	private void Start()
	{
		Init();
	}

	private void Init()
	{
		if (uv == null)
		{
			MeshFilter logoFilter = logo.GetComponent<MeshFilter>();
			Vector2[] quadUV = logoFilter.mesh.uv;
			this.uv = new Vector2[quadUV.Length];
			for (int i = 0; i < quadUV.Length; i++)
			{
				// Scaling the logo quad's UVs by a quarter makes them cover one atlas cell; this
				// base set is reused for the background quad too.
				this.uv[i] = quadUV[i] / 4f;
			}
		}
	}

	public void SetShowIcon(bool isShow)
	{
		base.gameObject.SetActive(isShow);
		this.isShow = isShow;
		// When the grandparent carries a PlayerInfo, it is rebuilt after the icon is shown or
		// hidden.
		if (base.transform.parent.parent.GetComponent<PlayerInfo>() != null)
		{
			base.transform.parent.parent.GetComponent<PlayerInfo>().InitPlayerInfo();
		}
	}

	public void SetColor(Color logoColor, Color BGColor)
	{
		SetLOGOColor(logoColor);
		SetBGColor(BGColor);
	}

	public void SetLOGOColor(Color LOGOColor)
	{
		// m_ColorLOGO starts as white in this class, so white is not applied until another
		// colour has been set.
		if (!(m_ColorLOGO == LOGOColor))
		{
			if (m_meshLOGO == null)
			{
				// MeshFilter.mesh gives this object its own mesh instance, so tinting leaves other
				// users of the shared mesh unchanged; a mesh without vertex colours yields an
				// empty array, which is replaced by one sized to the vertex count.
				m_meshLOGO = logo.GetComponent<MeshFilter>().mesh;
			}
			Color[] colors = m_meshLOGO.colors;
			int vertexCount = m_meshLOGO.vertexCount;
			if (colors == null || colors.Length == 0)
			{
				colors = new Color[vertexCount];
			}
			for (int i = 0; i < vertexCount; i++)
			{
				colors[i] = LOGOColor;
			}
			m_meshLOGO.colors = colors;
			m_ColorLOGO = LOGOColor;
		}
	}

	public void SetBGColor(Color BGColor)
	{
		if (!(m_ColorBG == BGColor))
		{
			if (m_meshBG == null)
			{
				m_meshBG = bg.GetComponent<MeshFilter>().mesh;
			}
			Color[] colors = m_meshBG.colors;
			int vertexCount = m_meshBG.vertexCount;
			if (colors == null || colors.Length == 0)
			{
				colors = new Color[vertexCount];
			}
			for (int i = 0; i < vertexCount; i++)
			{
				colors[i] = BGColor;
			}
			m_meshBG.colors = colors;
			m_ColorBG = BGColor;
		}
	}

	public void SetIcon(int logoIndex, int bgIndex)
	{
		Init();
		if (curLogoIndex == logoIndex && curLogoBGIndex == bgIndex)
		{
			return;
		}
		if (logoIndex >= 0)
		{
			logo.SetActive(true);
			Vector2[] logoUV = new Vector2[uv.Length];
			for (int i = 0; i < uv.Length; i++)
			{
				// Indices are one-based cells read row by row: index 6 gives column (6-1)%4 = 1
				// and row (6-1)/4 = 1, an offset of (0.25, 0.25).
				logoUV[i] = uv[i] + new Vector2(k_off * ((logoIndex - 1) % 4), k_off * ((logoIndex - 1) / 4));
			}
			MeshFilter logoFilter = logo.GetComponent<MeshFilter>();
			logoFilter.mesh.uv = logoUV;
			curLogoIndex = logoIndex;
		}
		else
		{
			logo.SetActive(false);
			curLogoIndex = logoIndex;
		}
		if (bgIndex >= 0)
		{
			bg.SetActive(true);
			Vector2[] bgUV = new Vector2[uv.Length];
			for (int j = 0; j < uv.Length; j++)
			{
				if (base.gameObject.transform.parent.name == "flagPoint")
				{
					// Under a parent named flagPoint the background is taken two rows higher in
					// the atlas, a further 0.5 in v.
					bgUV[j] = uv[j] + new Vector2(k_off * ((bgIndex - 1) % 4), k_off * ((bgIndex - 1) / 4) + 0.5f);
				}
				else
				{
					bgUV[j] = uv[j] + new Vector2(k_off * ((bgIndex - 1) % 4), k_off * ((bgIndex - 1) / 4));
				}
			}
			MeshFilter bgFilter = bg.GetComponent<MeshFilter>();
			bgFilter.mesh.uv = bgUV;
			curLogoBGIndex = bgIndex;
		}
		else
		{
			bg.SetActive(false);
			curLogoBGIndex = bgIndex;
		}
	}
}
