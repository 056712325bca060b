/*
 * Makes a tile blink by pulsing an _Alpha value on two materials, one tinted with the friend color
 * and one red, while SetTileValid picks which one the tile shows. Init must run before SetMat or
 * blinking starts.
 */
using UnityEngine;


public class AllianceTurretTileSelected : MonoBehaviour
{
	const float m_blinkTime = 2.0f;
	public Transform m_tile;
	public bool m_startBlink = false;

	private Material m_mat;
	private Material m_matCopy;
	private bool m_start = false;

	private float m_t = 0;

	public void Init()
	{
		// This edits the shared material, so every renderer using it also gets the friend color.
		m_mat = m_tile.renderer.sharedMaterial;
		m_mat.SetColor(PropertyToId.Property_ID_COLOR, ForDemoFakeHeadQuaters.friendColor);

		m_matCopy = new Material(m_mat);
		m_matCopy.SetColor(PropertyToId.Property_ID_COLOR, Color.red);
	}

	void Update()
	{
		updateBlink ();
	}

	public void StartAllianceTurretBlink ()
	{
		GameUtils.TrySetAcitve (m_tile.gameObject, true);
		SetMat (0f);
		m_startBlink = true;
		m_t = 0;
	}

	public void StopAllianceTurretBlink()
	{
		m_startBlink = false;
		m_t = 0;
	}

	/// <summary>
	/// Reports m_startBlink, whether the tile is currently blinking.
	/// </summary>
	public bool isBlink ()
	{
		return m_startBlink;
	}

	public void SetMat(float mt)
	{
		m_mat.SetFloat ("_Alpha", mt);
		m_matCopy.SetFloat ("_Alpha", mt);
	}

	public void SetTileValid(bool isValid)
	{
		if (m_tile == null)
			return;

		m_tile.renderer.sharedMaterial = !isValid ? m_matCopy : m_mat;
	}

	void updateBlink ()
	{
		if (m_startBlink)
		{
			m_t += Time.deltaTime;
			if( m_t < m_blinkTime )
			{
				// Alpha follows |sin(t·π/2)|: 0 at t=0, 1 at t=1, back to 0 at t=2, where t
				// resets.
				SetMat( Mathf.Abs( Mathf.Sin ( m_t * Mathf.PI / 2) ) );
			}
			else
			{
				m_t = 0;
			}
		}
	}
}
