using UnityEngine;
using XLuaStruct;

/// <summary>
/// The fog over a battle chapter map: a grid of cells around a centre tile, each cell covering
/// gridSize x gridSize tiles, every cell fogged until Lua gives it another state.
/// </summary>
public class MapCloud : MonoBehaviour
{
    public const int k_fogged = 1;

    private int m_startX;
    private int m_startY;
    private int m_width;
    private int m_height;
    private int m_gridSize = 1;
    private int[] m_states;

    public void InitGrid(int centerPosKey, int width, int height, int gridSize)
    {
        int x, y;
        WorldMapConfig.DecMapKey(centerPosKey, out x, out y);
        m_gridSize = Mathf.Max(1, gridSize);
        m_width = width;
        m_height = height;
        m_startX = x - (width / 2) * m_gridSize;
        m_startY = y - (height / 2) * m_gridSize;
        m_states = new int[width * height];
        for (int i = 0; i < m_states.Length; i++)
        {
            m_states[i] = k_fogged;
        }
    }

    /// <summary>
    /// Each entry sets the state of the cell holding its tile; tiles off the grid are ignored.
    /// </summary>
    public void SetGridMask(MapCloudGrid[] gridData)
    {
        if (m_states == null || gridData == null)
        {
            return;
        }
        for (int i = 0; i < gridData.Length; i++)
        {
            int x, y;
            WorldMapConfig.DecMapKey(gridData[i].posKey, out x, out y);
            int col = (x - m_startX) / m_gridSize;
            int row = (y - m_startY) / m_gridSize;
            if (x < m_startX || y < m_startY || col >= m_width || row >= m_height)
            {
                continue;
            }
            m_states[row * m_width + col] = gridData[i].state;
        }
    }
}
