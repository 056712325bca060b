/*
 * Moves one world-map NPC object from server time. In Travel mode it shuttles along a route from
 * NPCMgr, out on even legs and back on odd legs, each leg lasting travelTime ms. In Straight mode
 * it heads from its current spot to a destination tile and asks WorldMapMgr to destroy it after
 * endTime. Each frame the position is worked out again from elapsed time and applied through the
 * Rigidbody. Pool Spawned and Despawned events disable the script and reset the ship animation;
 * despawn and destroy also report back to NPCMgr.Remove.
 */
using UnityEngine;
using System;

public class NPCMoving : MonoBehaviour
{
    public int m_curIndex = -1;

    //非pool模式
    private NPCMovePath m_path;
    private int m_npcID;
    public MoveMode m_mode;
    public double m_startTime;
    public double m_travelTime;
    protected GameObject m_obj;
    protected ShipUVAnim m_ShipPos;

    //straight模式
    public double m_endTime;
    /// <summary>
    /// Start and end of the Straight leg, set by the Straight-mode Init.
    /// </summary>
    private Vector3 m_srcPos;
    private Vector3 m_destPos;
    private float m_distance;
    /// <summary>
    /// Distance per millisecond for the Straight leg.
    /// </summary>
    private float m_speed;

    private Transform mytransform;
    private Rigidbody m_rigidBody;
    /// <summary>
    /// When the object is pooled, spawn and despawn events are hooked here. The transform and
    /// Rigidbody that UpdatePos uses are also cached.
    /// </summary>
    private void Awake()
    {
        PoolObject poolObject = GetComponent<PoolObject>();
        if (!MiscUtils.IsNullComponent(poolObject))
        {
            poolObject.Spawned += OnSpawn;
            poolObject.Despawned += OnDespawn;
        }

        mytransform = transform;
        m_rigidBody = gameObject.GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (Camera.main != null && Loading.IsMap)
        {
            double curTime = GameUtils.ServerTimeMSec;
            // A start time in the future is clamped to zero elapsed time.
            double passedTime = Math.Max(curTime - m_startTime, 0);

            if (m_mode == MoveMode.Travel)
            {
                // Example with travelTime 10000: 25000 ms elapsed gives leg 2, so the NPC moves
                // forward 5000 ms into that leg, while 15000 ms gives leg 1 and moves back 5000 ms
                // in.
                int moveCount = (int)(passedTime / m_travelTime);
                if (moveCount % 2 == 1)
                {
                    UpdateMove(MoveDirection.Back, passedTime % m_travelTime);
                }
                else
                {
                    UpdateMove(MoveDirection.To, passedTime % m_travelTime);
                }
            }
            else if (m_mode == MoveMode.Straight)
            {
                // 没有出界
                if (curTime < m_endTime)
                {
                    // m_speed is the distance per millisecond, so this is the distance covered
                    // since the start.
                    float percent = (float)(m_speed * passedTime);
                    // UpdatePos divides this distance by m_distance to get the interpolation
                    // fraction.
                    UpdatePos(m_srcPos, m_destPos, percent, m_distance);
                }
                else
                {
                    WorldMapMgr.getInstance().DestroyPoint(gameObject);
                }
            }

            // The mesh's visibility follows NPCMgr's global flag and is set only when the two
            // differ.
            if (m_obj.activeSelf != NPCMgr.getInstance().NeedShowMovingNPC())
            {
                m_obj.SetActive(NPCMgr.getInstance().NeedShowMovingNPC());
            }
        }
    }

    public void Init(MoveMode mode, int npcID, int srcPos, int destPos, double startTime, NPCMovePath path, double travelTime)
    {
        this.m_obj = gameObject.GetComponent<ForDemoFakeBase>().mesh;
        this.m_ShipPos = this.m_obj.GetComponent<ShipUVAnim>();
        if (null != this.m_ShipPos)
        {
            this.m_ShipPos.Reset();
        }

        NPCEffect effect = this.m_obj.GetComponent<NPCEffect>();
        if (null != effect)
        {
            effect.SetEffect(InvokeLua.Instance.GetLuaConst("SA_MapNPCEffect.MovingWave"));
        }

        m_mode = mode;
        m_npcID = npcID;
        m_startTime = startTime;
        m_path = path.Clone();
        // Example: for srcPos 500 and destPos 200 the route was built from 200 to 500, so
        // reversing it makes it start at 500.
        if (destPos < srcPos)
        {
            m_path.path.Reverse();
        }
        // This runs after the reversal, so it sees the ports in travel order.
        m_path.CalcDistance();
        m_travelTime = travelTime;
        // The script is enabled here because the pool's spawn and despawn handlers disable it.
        m_curIndex = -1;

        // 没有这一句会导致Pool里面的效果也执行（在Despawn时候）
        this.enabled = true;
    }

    /// <summary>
	/// Straights模式
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="startTime"></param>
    /// <param name="endTime"></param>
	/// <param name="destPos"></param>
    public Vector3 Init(MoveMode mode, double startTime, double endTime, int destPos)
    {
        this.m_obj = gameObject.GetComponent<ForDemoFakeBase>().mesh;
        this.m_ShipPos = this.m_obj.GetComponent<ShipUVAnim>();
        if (null != this.m_ShipPos)
        {
            this.m_ShipPos.Reset();
        }
        // The start point comes from the travel route and must be read before m_startTime is
        // overwritten. This uses the old start time and travelTime, so the NPC must already have
        // been set up in Travel mode.
        Vector3 pos = GetPostion(startTime);
        m_startTime = startTime;

        m_mode = mode;
        m_endTime = endTime;
        m_srcPos = pos;
        Vector2 destTile = WorldMapConfig.CoordinateToPos(destPos);
        m_destPos = new Vector3(destTile.x, 0, destTile.y);
        m_distance = Vector3.Distance(m_srcPos, m_destPos);
        // Example: 30 units over 60000 ms gives a speed of 0.0005 units per ms.
        m_speed = (float)(m_distance / (endTime - startTime));

        return pos;
    }

    public void Init(double startTime)
    {
        // Only the timer restarts; the mesh comes from NPCPoint here, while the other Init
        // overloads read it from ForDemoFakeBase.
        this.m_obj = gameObject.GetComponent<NPCPoint>().mesh;
        this.m_ShipPos = this.m_obj.GetComponent<ShipUVAnim>();
        if (null != this.m_ShipPos)
        {
            this.m_ShipPos.Reset();
        }

        m_startTime = startTime;
    }


    private Vector3 UpdateMove(MoveDirection d, double passTime)
    {
        // Example: 2500 ms into a 10000 ms leg on a route 40 units long gives m = 10.
        double rate = passTime / m_travelTime;
        float m = (float)(rate * m_path.distance);

        if (d == MoveDirection.To)
        {
            // Going forward, the first port whose toDistance exceeds m ends the current segment,
            // and the NPC is interpolated from the previous port to that one.
            for (int i = 0; i < m_path.path.Count; i++)
            {
                if (m < m_path.path[i].toDistance)
                {

                    return UpdatePos(m_path.path[i - 1].pos, m_path.path[i].pos, m - m_path.path[i - 1].toDistance, m_path.path[i].toDistance - m_path.path[i - 1].toDistance);
                }
            }
        }
        else if (d == MoveDirection.Back)
        {
            // Going back, the ports are scanned from the last one down, and the first whose
            // backDistance exceeds m closes a segment that starts at the following port.
            for (int i = m_path.path.Count - 1; i >= 0; i--)
            {
                if (m < m_path.path[i].backDistance)
                {
                    return UpdatePos(m_path.path[i + 1].pos, m_path.path[i].pos, m - m_path.path[i + 1].backDistance, m_path.path[i].backDistance - m_path.path[i + 1].backDistance);
                }
            }
        }
        // When no segment matches, the NPC is not moved and zero is returned.
        return Vector3.zero;
    }

    private Vector3 UpdatePos(Vector3 srcPos, Vector3 destPos, float m, float distance)
    {
        // The NPC faces along the segment, and the fraction m/distance places it on the segment.
        Quaternion dir = Quaternion.LookRotation(destPos - srcPos, Vector3.up);
        m_rigidBody.MoveRotation(dir);
		m_rigidBody.MovePosition(Vector3.Lerp(srcPos, destPos, m / distance));

        if (null != this.m_ShipPos)
        {
            this.m_ShipPos.SetMatAndRot(mytransform.rotation.eulerAngles.y);
        }

		return m_rigidBody.position;
    }

    // 把真实的时间转化为页面内时间
    private Vector3 GetPostion(double time)
    {
        // Time is measured from the current m_startTime, with the same odd/even leg rule that
        // Update uses.
        double passTime = time - this.m_startTime;
        int moveCount = (int)(passTime / m_travelTime);
        if (moveCount % 2 == 1)
        {
            return UpdateMove(MoveDirection.Back, passTime % m_travelTime);
        }
        else
        {
            return UpdateMove(MoveDirection.To, passTime % m_travelTime);
        }
    }

    // 如果离当前Tile过远，删除掉自己
    private void CheckPos()
    {
        int tileKey = WorldMapMgr.getInstance().GetCurViewTileKey();

        Vector2 tilePos = WorldMapConfig.PosToCoordinate(new Vector2(mytransform.position.x, mytransform.position.z));
        int posKey = WorldMapConfig.GetMapKey((int)tilePos.x, (int)tilePos.y);
        int curTile = WorldMapConfig.PosToViewTile(posKey);

        int curX = 0;
        int curY = 0;
        WorldMapConfig.DecMapKey(tileKey, out curX, out curY);

        int dstX = 0;
        int dstY = 0;
        WorldMapConfig.DecMapKey(curTile, out dstX, out dstY);

        // Example: with the view tile at (10,10), an NPC in tile (13,10) is destroyed, because its
        // tiles are more than 2 apart on one axis.
        if (Mathf.Abs(curX - dstX) > 2 || Mathf.Abs(curY - dstY) > 2)
        {
            WorldMapMgr.getInstance().DestroyPoint(gameObject);
        }
    }

    public void OnDestroy()
    {
        // NPCMgr drops its entry only if that entry still holds this object.
        NPCMgr.getInstance().Remove(m_path.pathID, m_npcID, gameObject);
    }

    public void OnMovingNPCSpawn()
    {
        // The mesh's collider is off while the NPC moves and is turned back on by
        // OnMovingNPCDespawn.
        if (m_obj)
        {
            BoxCollider collider = m_obj.GetComponent<BoxCollider>();
            if (collider)
            {
                collider.enabled = false;
            }
        }
    }


    public void OnMovingNPCDespawn()
    {
        if (m_obj)
        {
            BoxCollider collider = m_obj.GetComponent<BoxCollider>();
            if (collider)
            {
                collider.enabled = true;
            }
        }
    }

    public void OnSpawn(object sender, EventArgs e)
    {
        // 注意这里，Spawn时候一定设置成false。
        // 不要忘了。因为，对于旋动物体，比如坦克，你可能会看到一个黑点是因为沿Y轴旋转了。
        //这凸显了一个好习惯:如果脚本动画不应立即开始就把脚本关掉，直到相关方法的另一次调用需要播放才打开。
        // 我们建议您禁用所有不必要的脚本(不只是移动脚本，也包括游戏控制脚本等等)以节省处理时间。
        this.enabled = false;
        if (null != this.m_ShipPos)
        {
            this.m_ShipPos.Reset();
        }
        OnMovingNPCSpawn();
    }

    public void OnDespawn(object sender, EventArgs e)
    {
        // 注意这里，Despawn时候一定设置成false。
        // 不要忘了。因为，对于旋动物体，比如坦克，你可能会看到一个黑点是因为沿Y轴旋转了。
        //这凸显了一个好习惯:如果脚本动画不应立即开始就把脚本关掉，直到相关方法的另一次调用需要播放才打开。
        // 我们建议您禁用所有不必要的脚本(不只是移动脚本，也包括游戏控制脚本等等)以节省处理时间。
        this.enabled = false;

        if (null != this.m_ShipPos)
        {
            this.m_ShipPos.Reset();
        }

        // The NPC unregisters and its collider comes back before m_obj is cleared, since
        // OnMovingNPCDespawn reads m_obj.
        NPCMgr.getInstance().Remove(m_path.pathID, m_npcID, gameObject);
        OnMovingNPCDespawn();
        this.m_obj = null;
    }

    public void GetNPCInfo(out int pathID, out int npcID)
    {
        // The path ID is read from the route, so Init must have run first.
        pathID = m_path.pathID;
        npcID = m_npcID;
    }
}
