/*
 * Tracks the bounding box of pushed integer points. Call Reset before pushing. Flush gives an
 * inclusive size, so a single point yields 1 by 1.
 */
using UnityEngine;

public struct RectUtil
{
	private int sx, sy, mx, my;
	
	public void Reset()
	{
		sx = sy = int.MaxValue;
		mx = my = int.MinValue;
	}
	public void Push(int x, int y)
	{
		sx = Mathf.Min(x, sx);
		sy = Mathf.Min(y, sy);
		mx = Mathf.Max(x, mx);
		my = Mathf.Max(y, my);
	}
	public void Flush(out int x, out int y, out int width, out int height)
	{
		x = sx;
		y = sy;
		width = mx - sx + 1;
		height = my - sy + 1;
	}
}
