/// <summary>
/// Bubble and tip data for one mission marker or dock repair.
/// </summary>
public class MissionTipData
{
    public bool isAble; // 前端已设的真正的准入条件
    public string m_key1; // 显示key
    public string m_key2; // 显示key
    /// <summary>
    /// Arguments are comma-separated and must be split before use.
    /// </summary>
    public string m_args; //!< 参数字符串。包含一个或多个任务参数，以逗号分隔
    public string m_extraArg;
    public double m_dbID; // 可接npcid 或 已接任务id
    public double m_endTime; // 任务持续时间  或 坞修结束时间
    public double m_startTime; // 任务开始时间 或 坞修开始时间
    public float m_offY; // 任务挂点的高度偏移
    public bool isNeedShow; // 可接任务接取条件满足就需要显示气泡，不需指引
    public bool isShowPBDebuff; //玩家出征debuff更新

}
