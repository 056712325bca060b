/*
 * A linked waypoint holding x and y; clear unlinks the whole chain after this node by recursing to
 * its end.
 */
using UnityEngine;

public class WayPoint {
	public WayPoint m_next;
	public float m_x = -1;
	public float m_y = -1;
	
	public void clear() {
		if(m_next != null) {
			m_next.clear();
			m_next = null;
		}
	}
}
