/*
 * Plays or stops a building's animations and rescales its railings and cranes: railings take the
 * given scale at their local origin, while cranes stay at 1.4.
 */
using UnityEngine;

public class BuildingEffectAnim : MonoBehaviour
{
	public Animation[] anims;
	public GameObject[] railings;
	public GameObject[] cranes;

	public void SetAnimPlay( bool play )
	{
		for( int a = 0; a < anims.Length; a++ )
		{
			if( play )
			{
				anims[a].Play();
			}
			else
			{
				anims[a].Stop();
			}
		}
	}

	public void SetChildScale( float scale )
	{
		for( int a = 0; a < railings.Length; a++ )
		{
			railings[a].transform.localScale = new Vector3( scale, scale, scale );
			railings[a].transform.localPosition = Vector3.zero;
		}

		Vector3 s = new Vector3( 1.4f, 1.4f, 1.4f );
		for( int a = 0; a < cranes.Length; a++ )
		{
			cranes[a].transform.localScale = s;

			// At scale 1.0 this gives 0.4, so crane 0 sits at z = -0.52 and crane 1 at z = 0.236,
			// and cranes past index 1 are only rescaled.
			float scaleDis = 1.4f - scale;
			if( a == 0 )
			{
				cranes[a].transform.localPosition = new Vector3( 0f, 0f, scaleDis * -1.3f );
			}
			else if( a == 1 )
			{
				cranes[a].transform.localPosition = new Vector3( 0f, 0f, scaleDis * 0.59f );
			}
		}
	}
}
