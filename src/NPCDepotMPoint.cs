/*
 * World-map NPC point of type 19 whose info-bar state line shows a countdown. SetPointData copies
 * the state template, the end time (extraArgs[0]) and the recover time (extraArgs[1]). CheckUpdate
 * enables the countdown if either time is still ahead of server time. From then on, Update
 * rewrites the state line every frame. Both times are milliseconds compared against
 * GameUtils.ServerTimeMSec.
 */
using System;
using UnityEngine;

/// <summary>
/// 隔离墙堡垒
/// </summary>
public class NPCDepotMPoint : ForDemoFakeBase
{
    CPointNPCDepotM m_data;
    Color textColor;
    /// <summary>
    /// 地块信息条位置偏移量
    /// </summary>
    protected override Vector3 TileInfoPosOff
    {
        get { return new Vector3(2, 0, -2); }
    }

    void Awake()
    {
        init();
        m_type = 19;
    }

    /// <summary>
    /// 需要更新时间的标记
    /// </summary>
    bool canUpdateTime = false;
    /// <summary>
    /// Template whose "%1" is replaced with the remaining time.
    /// </summary>
    string stateText;    //!< 描述状态的两句话

    /// <summary>
    /// 结束时间
    /// </summary>
    double endTime = 0;
    /// <summary>
    /// 恢复时间
    /// </summary>
    double recoverTime = 0;

    /// <summary>
    /// 2小時 =》 ms
    /// </summary>
    private static readonly double TwoHours = 2000 * 60 * 60;//2小時

    /// <summary>
    /// 联盟建筑信息条
    /// </summary>
    public AllianceBuildInfo buildInfoBar
    {
        get { return m_buildInfoBar; }
        set { m_buildInfoBar = value; }
    }

    void Update()
    {
        UpdateTime();
    }

    public override void SendMessageToFlash()
    {

    }

    public override void HideText()
    {

    }

    public override void ShowText()
    {

    }

    /// <summary>
    /// 在世界地图中出现的时候被调用。用于动态创建对象的时候初始化数据
    /// </summary>
    public override void OnSpawn()
    {
        //用于动态创建对象的时候初始化数据
        if (mesh != null)
        {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    /// <summary>
    /// 在世界地图SERIVCE 减去的时候被调用，用于对象回池之前的数据data清空
    /// </summary>
    public override void OnDespawn()
    {
        //用于回池之前的数据data清空
        if (mesh != null)
        {

        }

        base.OnDespawn();
    }
    
    public override void InitBuildInfoBar()
    {
        bool isShow = true;

        base.InitBuildInfoBar(isShow);
        if (isShow)
        {
            SetBuildInfoBar();
        }
    }

    /// <summary>
    /// Reads m_data.name and textColor, so SetPointData and SetTextColor must run first.
    /// </summary>
    public void SetBuildInfoBar()
    {
        base.SetBuildName(textColor, m_data.name);
        base.SetBuildStateColor(textColor);
        base.SetBuildStateName(string.Empty);
        base.SetBuildUnionIcon("0");
        this.buildInfoBar.SetPointType(this.m_type);
        this.buildInfoBar.InitBuildInfo();
    }


    /// <summary>
    /// 设置NPC点位信息
    /// </summary>
    /// <param name="data"></param>
    public void SetPointData(CPointNPCDepotM data)
    {
        this.m_data = data;
        this.stateText = m_data.stateText;
        this.endTime = m_data.extraArgs[0];
        this.recoverTime = m_data.extraArgs[1];
    }

    public void SetTextColor(Color color)
    {
        this.textColor = color;
    }

    /// <summary>
    /// 客户端世界时间检测 是否需要 更新时间
    /// </summary>
    public void CheckUpdate()
    {
        // Only turns updating on. Nothing in this class turns it off again.
        double tick = GameUtils.ServerTimeMSec;
        if (recoverTime > tick || endTime > tick)
        {
            canUpdateTime = true;
        }
    }

    void UpdateTime()
    {
        if (canUpdateTime)
        {
            double nowTick = GameUtils.ServerTimeMSec;
            string time = string.Empty;
            bool kickOrNot = true;
            // An empty template writes an empty state line.
            if(stateText == string.Empty || stateText == string.Empty)
            {
                kickOrNot = false;
            }
            else if (nowTick <= recoverTime && (recoverTime - nowTick) <= TwoHours)
            {
                kickOrNot = true;
                time = this.stateText.Replace("%1", GameUtils.GetLeftTime(recoverTime));
            }
            else if (nowTick <= endTime && (endTime - nowTick) <= TwoHours)
            {
                kickOrNot = true;
                time = this.stateText.Replace("%1", GameUtils.GetLeftTime(endTime));
            }
            else
            {
                kickOrNot = false;
            }
            // Written every frame, including the empty string, so an expired countdown clears the
            // bar's state text.
            this.SetBuildStateName(time);
        }
    }
}
