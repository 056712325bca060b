/*
 * Holds a movement route as a list of positions with cumulative distances. CalcDistance fills in
 * each port's distance from the start and to the end, plus the total length, and Clone deep-copies
 * ports and paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCMovePort
{
	public Vector3 pos;
	//与path起点的距离
	public float toDistance;
	//与path终点的距离
	public float backDistance;

	public NPCMovePort()
	{
	}

	public NPCMovePort Clone()
	{
		NPCMovePort port = new NPCMovePort();
		port.pos = pos;
		port.toDistance = toDistance;
		port.backDistance = backDistance;

		return port;
	}
}

public class NPCMovePath
{
	/// <summary> path内部为NPC出生、巡逻、消亡的各种，里面包括每个点的position距离起始距离 </summary>
	public List<NPCMovePort> path;
	/// <summary> 对应NPC、AI里对应线路的id，若是随机生成类的路线，这里为-1 </summary>
	public int pathID;
	/// <summary> NPCMovePath总长度 </summary>
	public float distance;

	public NPCMovePath()
	{
	}

	/// <summary>
	/// 计算每个NPCMovePort与path起点、终点的距离
	/// </summary>
	public void CalcDistance()
	{
		// The forward pass sums segment lengths. For points (0,0,0), (3,0,0) and (3,4,0),
		// toDistance becomes 0, 3 and 7, and distance becomes 7. The backward pass then gives
		// backDistance 7, 4 and 0. An empty path leaves distance at its earlier value.
		for (int i = 0; i < path.Count; ++i)
		{
			NPCMovePort port = path[i];
			if (i==0)
			{
				port.toDistance = 0;

				distance = 0;
			}
			else
			{
				distance += Vector3.Distance(path[i - 1].pos, path[i].pos);
				
				path[i].toDistance = distance;
			}
		}
		
		for (int i = path.Count - 1; i > -1; --i)
		{
			NPCMovePort port = path[i];
			if (i == path.Count - 1)
			{
				port.backDistance = 0;
			}
			else
			{
				float p_dis = Vector3.Distance(path[i + 1].pos, path[i].pos);
				path[i].backDistance = p_dis + path[i + 1].backDistance;
			}
		}
	}

	public NPCMovePath Clone()
	{
		NPCMovePath movepath = new NPCMovePath();
		movepath.distance = distance;
		movepath.pathID = pathID;
		movepath.path = new List<NPCMovePort>();
		foreach (NPCMovePort port in path)
		{
			movepath.path.Add(port.Clone());
		}

		return movepath;
	}
}
