/*
 * Finds grid paths with A* over a byte map, where a cell is blocked when its byte ANDed with the
 * collision mask is non-zero. PathFinding_Init must run first: it stores the map and costs and
 * allocates fixed arrays for parents, open-list links, g, h and the path. PathFinding_Exec
 * searches a rectangle of the map. It keeps open nodes in a doubly linked list sorted by f = g +
 * h, marks closed nodes with g = -1, and charges a turn cost when a step's direction differs from
 * how the current node was entered. On success it stores the path in m_path as map indices, goal
 * first, which the PathFinding_GetPath* methods then read. PathFinding_Free releases the arrays.
 */
using System;
using UnityEngine;

public class PathFinding
{
	// /////////////////////////路径寻找////////////////////////////////////////
	// 注：参数中的x都是列， y都是行
	// ***警告***:结构单一目前應該只會初始化一份,若要多份就只能new物件來維護
	// 最大结点数量
	public const int pathfinding_MaxNode = 160000;

	// 节点父结点索引
	private int[] m_nodeParent;

	// 节点链表索引
	private int[] m_nodePrev, m_nodeNext;

	// g值,该节点到初始节点的代价
	private int[] m_nodeG;

	// h值,该节点到目标节点的估算代价
	private int[] m_nodeH;

	// 正交移动花费
	// 不可斜角越過障礙
	private int m_nCostMove;

	// 對角移動花費
	private int m_nCostMoveDiag;

	// 转向花费
	private int m_nCostChangeDir;

	// 使用几个方向寻路
	private int m_nUseDirectionCount;

	// 调试模式
	public const bool pathfinding_Debug = false;

	// 是否使用快速搜索
	public const bool pathfinding_UseTunnelingMoveCostFunc = false;


	// ------------------ 地图数据变量 ------------------
	// 地图列
	private int m_nMapW;

	// 地图行
	private int m_nMapH;

	// 图块数据
	private byte[] m_pPhysMap;

	// 取出指定障碍类型的掩码
	private int m_nPhysMapMask;


	// 路径结果
	private int[] m_path;

	// 路径点计数
	private int m_pathIdx;


	// 初始化
	private bool m_init = false;


	//
	// 圍繞一圈八個方向
	//
	public int[] kDirPrecalc = new int[]{
		// dx,  dy
		0, -1,
		0, 1,
		-1, 0,
		1, 0,
		-1, -1,
		1, -1,
		-1, 1,
		1, 1
	};

	/// <summary>
	/// Each constant d picks the (dx, dy) pair at kDirPrecalc[2d]. Rows grow downward, so Up has dy
	/// = -1. The four straight directions come first, so a direction count of 4 uses only those.
	/// </summary>
	public const int kDirUp = 0;
	public const int kDirDown = 1;
	public const int kDirLeft = 2;
	public const int kDirRight = 3;
	// diagonal
	public const int kDirUpLeft = 4;
	public const int kDirUpRight = 5;
	public const int kDirDownLeft = 6;
	public const int kDirDownRight = 7;

	// 开口列表
	private int m_openedSortedList;

	public PathFinding ()
	{
		m_init = false;
	}

	public int GetNodeIndex (int col, int row)
	{
		// Row-major layout. Example: with width 100, column 5 row 3 is 305, and GetNodeCol and
		// GetNodeRow return 5 and 3 from it.
		return (row) * (m_nMapW )+ (col);
	}

	public int GetNodeCol (int index)
	{
		return index % m_nMapW;
	}

	public int GetNodeRow (int index)
	{
		return index / m_nMapW;
	}

	public void PathFinding_SetMapSize (int nMapWidth, int nMapHeight)
	{
		// Changes only the width and height used for index conversion. The node arrays are not
		// resized.
		m_nMapW = nMapWidth;
		m_nMapH = nMapHeight;
	}

	// init
	// nMapWidth:		列
	// nMapHeight:		行
	// pPhysicalMap:	地图数据
	// nCostMove:		唯一方向移动的代价
	// nCostMoveDiag:	对角线移动的代价
	// nCostChangeDir:	改变方向的代价
	// nDirCount:		考虑几个方向
	public void  PathFinding_Init (int nMapWidth, int nMapHeight,byte[] pPhysicalMap, int nCostMove, int nCostMoveDiag, int nCostChangeDir, int nDirCount)
	{
		// A mask of int.MaxValue covers every bit a byte can hold, so any non-zero cell counts as
		// blocked.
		PathFinding_Init (nMapWidth, nMapHeight, pPhysicalMap, nCostMove, nCostMoveDiag, nCostChangeDir, nDirCount, int.MaxValue);
	}
	
	// init with collision mask
	public void PathFinding_Init (int nMapWidth, int nMapHeight, byte[] pPhysicalMap, int nCostMove, int nCostMoveDiag, int nCostChangeDir, int nDirCount, int nCollisionMask)
	{
		m_nMapW = nMapWidth;
		m_nMapH = nMapHeight;
		m_pPhysMap = pPhysicalMap;
		m_nPhysMapMask = nCollisionMask;
		m_nCostMove = nCostMove;
		m_nCostMoveDiag = nCostMoveDiag;
		m_nCostChangeDir = nCostChangeDir;
		m_nUseDirectionCount = nDirCount;
		
		// Every array is 160000 long whatever the map size, so a search window's width times
		// height must not exceed that.
		m_nodeParent = new int[pathfinding_MaxNode];
		m_nodePrev = new int[pathfinding_MaxNode];
		m_nodeNext = new int[pathfinding_MaxNode];
		m_nodeG = new int[pathfinding_MaxNode];
		m_nodeH = new int[pathfinding_MaxNode];
		
		m_openedSortedList = -1;
		
		m_path = new int[pathfinding_MaxNode];
		m_pathIdx = -1;
		
		m_init = true;
	}
	
	public void PathFinding_SetCollisionMask (int nCollisionMask)
	{
		m_nPhysMapMask = nCollisionMask;
	}

	/// <summary>
	/// Starts from the straight or diagonal step cost and adds 1000 times the move cost for a
	/// diagonal that cuts past a blocked flanking cell, or for entering a blocked cell from a clear
	/// one. Entering a blocked cell from a blocked one, other than the first node, adds only 10
	/// times. Example with costs 10 and 14: a diagonal past a wall costs 10014.
	/// </summary>
	int PathFinding_TunnelingMoveCost (int x, int y, int adj_x, int adj_y, int dir, bool isFirstNode)
	{
		// 计算该次的移动代价
		int nMoveCost = this.m_nCostMove;
		// 准备增加的代价值，像墙这样的阻碍
		int AddBlockCost = this.m_nCostMove * 1000;
		//OutlinePointRunAdjoinPenaltyCost
		int AdjoinBlockCost = this.m_nCostMove * 10;
		// 本次寻路是否造反出生在阻碍上
		bool IsOutline = !isFirstNode && ((m_pPhysMap [GetNodeIndex (x, y)] & m_nPhysMapMask) != 0);
		// 非正交移动
		if (dir >= 4) {
			nMoveCost = this.m_nCostMoveDiag;
			if (!IsOutline) {
				if (dir == 4) {
					// 左上走，检查左和上
					if ((m_pPhysMap [GetNodeIndex (x - 1, y)] & m_nPhysMapMask) != 0)
						nMoveCost += AddBlockCost; // 整個點無法通過
					else if ((m_pPhysMap [GetNodeIndex (x, y - 1)] & m_nPhysMapMask) != 0)
						nMoveCost += AddBlockCost;
				} else if (dir == 5) {
					// 檢查右和上
					if ((m_pPhysMap [GetNodeIndex (x + 1, y)] & m_nPhysMapMask) != 0)
						nMoveCost += AddBlockCost; // 整個點無法通過
					else if ((m_pPhysMap [GetNodeIndex (x, y - 1)] & m_nPhysMapMask) != 0)
						nMoveCost += AddBlockCost;
				} else if (dir == 6) {
					// 左+下检查
					if ((m_pPhysMap [GetNodeIndex (x - 1, y)] & m_nPhysMapMask) != 0)
						nMoveCost += AddBlockCost; // 整個點無法通過
					else if ((m_pPhysMap [GetNodeIndex (x, y + 1)] & m_nPhysMapMask) != 0)
						nMoveCost += AddBlockCost;
				} else if (dir == 7) {
					if ((m_pPhysMap [GetNodeIndex (x + 1, y)] & m_nPhysMapMask) != 0)
						nMoveCost += AddBlockCost; // 整個點無法通過
					else if ((m_pPhysMap [GetNodeIndex (x, y + 1)] & m_nPhysMapMask) != 0)
						nMoveCost += AddBlockCost;
				}
			}
		}

		// 如果该方向上下一点是阻碍
		if ((m_pPhysMap [GetNodeIndex (adj_x, adj_y)] & m_nPhysMapMask) != 0) {           
			// 如果眼前就是阻碍，惩罚系数小，下次就可以移动到墙内
			if (IsOutline) {
				// Example: with a move cost of 10, a step from one blocked cell into another adds
				// 100 rather than 10000, so a route can cross out of a blockage it began inside.
				nMoveCost += AdjoinBlockCost;
              
			} else if (nMoveCost < AddBlockCost) {
				// 否则，表示曲走
				nMoveCost += AddBlockCost;
			}
		}
      
		return nMoveCost;
	}

	public void PathFinding_Exec (int start_x, int start_y,int start_dir, int end_x, int end_y,bool useDirectionMask)
	{
		// The search window is the whole map.
		PathFinding_Exec (start_x, start_y, start_dir, end_x, end_y, 0, 0, m_nMapW, m_nMapH,useDirectionMask);
	}
	
	public void PathFinding_Exec (int start_x, int start_y,int start_dir, int end_x, int end_y)
	{
		PathFinding_Exec (start_x, start_y, start_dir, end_x, end_y, 0, 0, m_nMapW, m_nMapH,false);
	}
	
	/// <summary>
	/// Negative origins are clipped by shrinking the width or height. Inside the loop, node numbers
	/// are window-local (row * search_w + col) and become map indices by adding search_x and
	/// search_y back.
	/// </summary>
	public void PathFinding_Exec(int start_x, int start_y, int start_dir, int end_x, int end_y, int search_x, int search_y, int search_w, int search_h,bool useDirectionMask)
	{
		// 初始化变量
		if (search_x < 0) {
			search_w += search_x;
			search_x = 0;
		}
		if (search_y < 0) {
			search_h += search_y;
			search_y = 0;
		}
		
		int start_node_dir = start_dir;
		// All 160000 entries are reset on every call, whatever the window size, so leftovers from
		// an earlier search never leak in.
		for (int i = 0; i < pathfinding_MaxNode; i++) {
			m_nodeParent [i] = -1;
			m_nodePrev [i] = -1;
			m_nodeNext [i] = -1;
			m_nodeG [i] = 0;
			m_nodeH [i] = 0;
			m_path [i] = 0;
		}
		m_openedSortedList = -1;
		
		// Example: window origin (10, 20), width 50, start (12, 23) gives 3 * 50 + 2 = 152.
		int current_node = (start_y - search_y) * search_w + (start_x - search_x);
		int parent_node;
		
		int test_node;
		int test_node_x, test_node_y;
		
		// 存储每个四邻点的移动代价
		int test_node_g;		
		int test_node_h;
		int test_node_h_x, test_node_h_y;
		
		// 终点坐标
		int dest_x = end_x - search_x;
		int dest_y = end_y - search_y;
		
		int dir_x, dir_y;
		
		// 临时变量
		int a;
		int test_new_node_dir;
		// Each pass closes the current node, scores its neighbours, then takes the lowest-f open
		// node. The loop ends at the goal or when the open list runs empty.
		while (current_node != -1) {
			// 从开口链表中移除本结点
			listRem (current_node);
			
			// 获取该结点的节点值
			int g = m_nodeG [current_node];
			
			// 标记该结点为已访问过，设置g,h,为-1
			m_nodeG [current_node] = -1;
			// A g of -1 marks the node closed, and neighbours marked this way are skipped when
			// they are expanded.
			m_nodeH [current_node] = -1;
			
			// 计算该点坐标
			dir_x = current_node % search_w;
			dir_y = current_node / search_w;
			
			// 判断是否是目标点
			if (dir_x == dest_x && dir_y == dest_y) {
				// 找到目标点，退出循环
				break;
			}
			
			// 围绕检查周围点
			for (int i = 0; i < m_nUseDirectionCount; ++i) {
				// With the direction mask on, the current cell's own byte decides the exits: bit
				// i, also set in the collision mask, allows direction i. Example: a byte of 5
				// allows only Up and Left. The neighbour blocking check below is skipped in this
				// mode.
				if (useDirectionMask && 
					(m_pPhysMap[GetNodeIndex(dir_x + search_x, dir_y + search_y)] & m_nPhysMapMask & (1 << i)) == 0) 
				{
					continue;
				}

				// 像旁边点 (dir_x + kDirPrecalc[i << 1], dir_y + kDirPrecalc[(i << 1) + 1])
				test_node_x = dir_x + kDirPrecalc [i << 1];
				//kDirPrecalc [(i << 1) + 1]围绕一圈增量表
				test_node_y = dir_y + kDirPrecalc [(i << 1) + 1];
				
				// 不能移动到屏幕外去
				if (test_node_x < 0 || test_node_x >= search_w)
					continue;
				if (test_node_y < 0 || test_node_y >= search_h)
					continue;
				
				// 是否是已经访问过的点
				test_node = test_node_y * search_w + test_node_x;
				if (m_nodeG [test_node] == -1)
					continue;

				// 移动代价
				int moveDistCost = m_nCostMove;
				// 对角方向移动
				if (i >= 4) {
					// A diagonal step is refused when either straight cell beside the corner is
					// blocked. For example, UpLeft needs both the left and the upper cell clear.
					moveDistCost = m_nCostMoveDiag;
					// fix：mouse dir always 8 dir
					if (!useDirectionMask) {
						int curDirX = current_node % search_w;
						int curDirY = current_node / search_w;
						if (i == 4) {
							if ((m_pPhysMap[GetNodeIndex(curDirX - 1  + search_x, curDirY  + search_y)] & m_nPhysMapMask) != 0)
								continue;
							if ((m_pPhysMap[GetNodeIndex(curDirX  + search_x, curDirY - 1  + search_y)] & m_nPhysMapMask) != 0)
								continue;
						} else if (i == 5) {
							if ((m_pPhysMap[GetNodeIndex(curDirX + 1  + search_x, curDirY  + search_y)] & m_nPhysMapMask) != 0)
								continue;
							if ((m_pPhysMap[GetNodeIndex(curDirX  + search_x, curDirY - 1  + search_y)] & m_nPhysMapMask) != 0)
								continue;
						} else if (i == 6) {
							if ((m_pPhysMap[GetNodeIndex(curDirX - 1  + search_x, curDirY  + search_y)] & m_nPhysMapMask) != 0)
								continue;
							if ((m_pPhysMap[GetNodeIndex(curDirX  + search_x, curDirY + 1  + search_y)] & m_nPhysMapMask) != 0)
								continue;
						} else if (i == 7) {
							if ((m_pPhysMap[GetNodeIndex(curDirX + 1  + search_x, curDirY  + search_y)] & m_nPhysMapMask) != 0)
								continue;
							if ((m_pPhysMap[GetNodeIndex(curDirX  + search_x, curDirY + 1  + search_y)] & m_nPhysMapMask) != 0)
								continue;
						}
					}
				}

				if (!useDirectionMask) {
					if ((m_pPhysMap [GetNodeIndex(test_node_x + search_x, test_node_y + search_y)] & m_nPhysMapMask) != 0) {
						continue;
					}
				}
				
				// 方向改变的计算次数
				if (start_node_dir == i) {
					test_new_node_dir = 0;
				} else {
					test_new_node_dir = m_nCostChangeDir;
				}
				
				// 总耗费
				test_node_g = g + moveDistCost + test_new_node_dir;

				// 估值代价
				test_node_h_x = Mathf.Abs (test_node_x - dest_x);
				test_node_h_y = Mathf.Abs (test_node_y - dest_y);
				// The estimate is Manhattan distance with four directions and octile distance with
				// eight. Example with costs 10 and 14, dx = 5, dy = 2: 14 * 2 + 10 * 3 = 58.
				if (this.m_nUseDirectionCount == 4) {
					test_node_h = m_nCostMove * (test_node_h_x + test_node_h_y);
				} else if (test_node_h_x > test_node_h_y) {
					test_node_h = m_nCostMoveDiag * (test_node_h_y) + m_nCostMove * (test_node_h_x - test_node_h_y);
				} else {
					test_node_h = m_nCostMoveDiag * (test_node_h_x) + m_nCostMove * (test_node_h_y - test_node_h_x);
				}
				
				// 該點没有在vertical list中且没在close list中
				if (m_nodePrev [test_node] == -1 && m_nodeNext [test_node] == -1 && m_openedSortedList != test_node) {
					m_nodeParent [test_node] = current_node;
					m_nodeG [test_node] = test_node_g;
					m_nodeH [test_node] = test_node_h;
					
					listAdd (test_node);
				} else if (m_nodeG [test_node] > test_node_g) {
					// found a better route that also goes t owards destination
					m_nodeParent [test_node] = current_node;
					m_nodeG [test_node] = test_node_g;
					// After g is lowered, the node is removed and re-inserted so the list stays
					// sorted by f. h is unchanged.
					listRem (test_node);
					listAdd (test_node);
				}
			}
			
			// 從陣列中選出f(x)最小(完成度最好)的node
			current_node = m_openedSortedList;

			if (current_node != -1) {
				parent_node = m_nodeParent [current_node];
				// The entry direction is taken from the column change first, so a diagonal step is
				// recorded as Left or Right. Example: parent column 4, current column 5 gives 3
				// (Right).
				if (current_node % search_w != parent_node % search_w) {
					if (current_node % search_w > parent_node % search_w)
						start_node_dir = 3;
					else
						start_node_dir = 2;
				} else if (current_node / search_w != parent_node / search_w) {
					start_node_dir = current_node / search_w > parent_node / search_w ? 1 : 0;
				} else
					start_node_dir = 0;
			}
		}
		
		// 沒有找到path
		if (current_node == -1) {
			// A failed search leaves the path length at 0.
			m_pathIdx = -1;
			return;
		}
		
		// 比對出有更新過path, 所以最後使用的path需要放進來
		if (pathfinding_Debug == false) {
			// 不需要看搜尋順序的除錯, 只需要路徑
			m_pathIdx = 0;
			// Walks parent links from the goal to the start, whose parent is -1. After the loop,
			// m_pathIdx is one past the last entry, and the decrement below points it at the start
			// cell. Example: 3 cells written gives 3, then 2, and a length of 3.
			while (current_node != -1) {
				a = current_node % search_w + search_x;
				test_node = current_node / search_w + search_y;
				m_path [m_pathIdx++] = GetNodeIndex (a, test_node);
				current_node = m_nodeParent [current_node];
			}
			
			// 這個材做會遇到有最後一個Point又加進來的狀況
			m_pathIdx--;
		}
	}

	/// 获取路径结果，长度
	public int PathFinding_GetPathLength ()
	{
		// Returns 0 after a failed search or after a Free that drops the path.
		return m_pathIdx + 1;
	}

	/// 获取路径结果，位置
	public int PathFinding_GetPathPosition (int nIndex)
	{
		return m_path [nIndex];
	}

	public int  PathFinding_GetPathPositionX(int nIndex)
	{
		// Uses the map width, not the search window, so the results are map coordinates.
		return GetNodeCol(m_path[nIndex]);
	}
	
	public int PathFinding_GetPathPositionY (int nIndex)
	{
		return GetNodeRow(m_path[nIndex]);
	}
	
	public int[] PathFinding_GetPath()
	{
		// This is the whole backing array; only the first PathFinding_GetPathLength() entries
		// belong to the path.
		return m_path;
	}

	public void PathFinding_SetPath(short[] data, int length)
	{
		// Array.Copy widens each short to int. m_path must still exist, so call this after Init,
		// or after a Free that kept the path.
		Array.Copy(data, m_path, length);
		
		m_pathIdx = length - 1;
	}

	// 内存清理
	public void PathFinding_Free (bool bKeepLastPath)
	{
		// The node arrays and the map are dropped, so Exec cannot run until Init is called again.
		// Keeping the last path leaves m_path and m_pathIdx readable.
		m_init = false;
		m_nodeParent = null;
		m_nodePrev = null;
		m_nodeNext = null;
		m_nodeG = null;
		m_nodeH = null;
		m_pPhysMap = null;
		
		if (!bKeepLastPath) {
			m_pathIdx = -1;
			m_path = null;
		}
	}

	public void PathFinding_FreeNodeInfo ()
	{
		// Unlike PathFinding_Free, this keeps m_init and the last path.
		m_nodeParent = null;
		m_nodePrev = null;
		m_nodeNext = null;
		m_nodeG = null;
		m_nodeH = null;
		m_pPhysMap = null;
	}

	// 按f值由小到大插入开口列表
	void listAdd (int e_idx)
	{
		// An empty list takes the node as its head. Its links are already -1, because new nodes
		// and removed nodes always have cleared links.
		if (m_openedSortedList == -1) {
			// 开口链表为空，加入链表
			m_openedSortedList = e_idx;
			return;
		}
		
		int tf = m_nodeG [e_idx] + m_nodeH [e_idx];
		for (int tt = m_openedSortedList; tt != -1; tt = m_nodeNext [tt]) {
			int lf = m_nodeG [tt] + m_nodeH [tt];
			
			// Because the test is strictly less-than, a new node goes after nodes with an equal f,
			// so ties are expanded in arrival order.
			if (tf < lf) {
				if (m_nodePrev [tt] == -1) {
					// 前驱没有,则加到开口列表的头部
					m_openedSortedList = e_idx;
				} else {
					int prev = m_nodePrev [tt];
					m_nodeNext [prev] = e_idx;
				}
				
				m_nodePrev [e_idx] = m_nodePrev [tt];
				m_nodeNext [e_idx] = tt;
				m_nodePrev [tt] = e_idx;
				return;
			}
			
			// The tail was reached without finding a larger f, so the node is appended.
			if (m_nodeNext [tt] == -1) {
				// 末端没有表示新节点比其他节点的H值大，此时加到连表尾
				m_nodeNext [tt] = e_idx;
				m_nodePrev [e_idx] = tt;
				return;
			}
		}
	}

	// 该节点从开口列表中移除
	void listRem (int e_idx)
	{
		// Unlinks the node from both neighbours and moves the head forward if it was the head.
		// Resetting its links to -1 is what lets the "never opened" test in PathFinding_Exec treat
		// it as free again.
		if (m_nodeNext [e_idx] != -1) {
			int next = m_nodeNext [e_idx];
			m_nodePrev [next] = m_nodePrev [e_idx];
		}
		if (m_openedSortedList == e_idx) {
			m_openedSortedList = m_nodeNext [e_idx];
		} else if (m_nodePrev [e_idx] != -1) {
			int prev = m_nodePrev [e_idx];
			m_nodeNext [prev] = m_nodeNext [e_idx];
		}
		m_nodePrev [e_idx] = -1;
		m_nodeNext [e_idx] = -1;
	}


	void listDisplay ()
	{
	}
}
