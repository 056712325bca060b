/*
 * Shows the attacker's and defender's HP during a battle, both as two numbers and as a split bar
 * drawn by shifting a texture offset. SetHPContract records a new pair of targets. Update then
 * eases the displayed numbers from the previous pair toward that target over m_refreshTime seconds
 * and redraws about every half second.
 */
using UnityEngine;

//战斗时，填充代表双方剩余HP的进度条

public class MapBattleHPContract : MonoBehaviour
{
	public const float min_uvscale = -0.25f;
	public const float max_uvscale = 0.25f;

	public Renderer rend;
	public TxtBtn atkTxt;
	public TxtBtn defTxt;

	/// <summary>
	/// A value of -1 in m_atkHP or m_defHP means no value has been set yet.
	/// </summary>
	public int m_atkHP;
	public int m_atkHPLast;
	public int m_defHP;
	public int m_defHPLast;
	public int m_atkDisplay;
	public int m_defDisplay;
	public float m_t;
	public float m_refreshTime = 5;
	public float m_interval;

	void Start()
	{
		Init();
	}

	public void Init()
	{
		m_atkHP = -1;
		m_defHP = -1;
		m_atkDisplay = -1;
		m_defDisplay = -1; 
		m_t = 0;
		m_interval = 0;
	}

	void Update()
	{
		UpdateDisPlayHP();
	}

	public void SetHPContract(int atk_hp, int def_hp)
	{
		if (m_atkHP == -1 || m_defHP == -1)
		{
			//第一次，初始化Last为初始值，避免开场从0升到满血
			m_atkHPLast = atk_hp;
			m_defHPLast = def_hp;
		}
		else
		{
			m_atkHPLast = m_atkHP;
			m_defHPLast = m_defHP;
		}
		m_atkHP = atk_hp;
		m_defHP = def_hp;
		m_t = 0;
		m_interval = 0;
	}

	public void UpdateDisPlayHP()
	{
		// This also covers the -1 state before the first SetHPContract, so nothing is drawn until
		// then; once either side reaches 0 the display stays at its last value.
		if (m_atkHP <= 0 || m_defHP <= 0)
		{
			return;
		}

		// m_interval is zero only on the first update after SetHPContract and on the update after
		// each reset past 0.5 seconds, which limits how often the display is redrawn.
		if (m_interval == 0.0f)
		{
			// The lerp factor is clamped to 1, so after m_refreshTime the display holds at the target; at
			// t/refresh = 0.5 from 100 to 60 this shows 80.
			int my = (int)(m_atkHPLast + (m_atkHP - m_atkHPLast) * Mathf.Clamp01(m_t / m_refreshTime));
			int enemy = (int)(m_defHPLast + (m_defHP - m_defHPLast) * Mathf.Clamp01(m_t / m_refreshTime));
	
			if (my != m_atkDisplay || enemy != m_defDisplay)
			{
				m_atkDisplay = my;
				m_defDisplay = enemy;
				UpdateMapBattle(m_atkDisplay, m_defDisplay);
			}
		}
		m_t += Time.deltaTime;                                       // 递增我们的计数

		m_interval += Time.deltaTime;
		if (m_interval > 0.5f)
		{
			m_interval = 0.0f;
		}
	}

	/// <summary>
	/// Maps the attacker's share of the total HP onto an offset between 0.25 and -0.25. Equal HP
	/// gives 0, and 30 against 10 gives 0.25 - 30 * 0.5 / 40 = -0.125. The sum of both values must
	/// not be zero.
	/// </summary>
	public void UpdateMapBattle(int atk_hp, int def_hp)
	{
		//初始比例为0.5,使用uv偏移
		float f_ratio_distance = (max_uvscale - min_uvscale);
		float uv_y = max_uvscale - atk_hp * f_ratio_distance / (atk_hp + def_hp);
		atkTxt.SetText( string.Empty, atk_hp.ToString());
		atkTxt.SetColor(Color.red);
		defTxt.SetText(string.Empty, def_hp.ToString());
		defTxt.SetColor( Color.blue );
		rend.material.SetTextureOffset("_MainTex", new Vector2(0, uv_y));
	}

	public void SetVisible( bool b )
	{
		b = false; //初始战报去除，策划改了布局没有组件放置原有动画...
		rend.enabled = b;
		atkTxt.gameObject.SetActive(b);
		defTxt.gameObject.SetActive(b);
	}

	public bool IsVisible()
	{
		return rend.enabled;
	}

	/**
	 * 根据进入战斗的方位，来调节文字旋转
	 * */ 
	public void SetTextRotateByBattleDir(int dir)
	{
		// Down and Left turn both labels 180 degrees about Y, Up and Right clear the rotation, and
		// any other value leaves it unchanged.
		MapDefine.BattleDir choice = (MapDefine.BattleDir)dir;
		switch (choice)
		{
			case MapDefine.BattleDir.Up:
				{
					//用localRotation没问题，但是由于父物体的旋转会使文本看起来反向，让父物体用quaternionidentity就行了
					atkTxt.transform.localRotation = Quaternion.Euler(0, 0, 0);
					defTxt.transform.localRotation = Quaternion.Euler(0, 0, 0);	
				}
				break;
			case MapDefine.BattleDir.Down:
				{
					atkTxt.transform.localRotation = Quaternion.Euler(0, 180, 0);
					defTxt.transform.localRotation = Quaternion.Euler(0, 180, 0);	
				}
				break;
			case MapDefine.BattleDir.Left:
				{
					atkTxt.transform.localRotation = Quaternion.Euler(0, 180, 0);
					defTxt.transform.localRotation = Quaternion.Euler(0, 180, 0);			
				}
				break;
			case MapDefine.BattleDir.Right:
				{
					atkTxt.transform.localRotation = Quaternion.Euler(0, 0, 0);
					defTxt.transform.localRotation = Quaternion.Euler(0, 0, 0);
				}
				break;
			default:
				break;
		}
	}
}
