/*
 * Holds inspector references for a shooting test setup: tracks, shoot point, target, projectile
 * and effect prefabs, and timing values.
 */
using System.Collections.Generic;
using UnityEngine;

public class FVShootTest : MonoBehaviour
{
	public List<TrackInfo> m_allTrack;

	public GameObject m_shootPoint;

	public GameObject m_target;

	public GameObject m_shootObj;

	public GameObject m_explodeObjPrefab;

	public GameObject m_shootParticlePrefab;

	public float intervalT;

	public float m_t;

	private void Shoot()
	{
	}
}
