using UnityEngine;
using System;
using System.Collections.Generic;
using Message.Server.Game.Protocol;
/// <summary>
/// TimeList holds DateTime arrays, and GetCurTimeAry and GetNextTimeAry each return one such array.
/// InitState sets the state and the time arrays. Invalidate takes a pushed PKS_ZC_QUEST packet.
/// </summary>
public interface IActivityQuest
{
    /// <summary>
    /// ID
    /// </summary>
    int Id { get; }

    /// <summary>
    /// 名称
    /// </summary>
    string Name { get; }

    /// <summary>
    /// 当前角色在本区间内活跃度加成
    /// </summary>
    int Value { get; }

    /// <summary>
    /// 当前角色今日可支持完成的次数
    /// </summary>
    int Count { get; }

    /// <summary>
    /// 最大完成次数
    /// </summary>
    int CountMax { get; }

    /// <summary>
    ///  活动类型： 0 全服活动， 1 个人活动
    /// </summary>
    int ActiveType { get; }

    /// <summary>
    /// 是否是过期的活动
    /// </summary>
    bool IsTimeUp { get; }

    /// <summary>
    /// 返回今天完成次数： 今日完成次数/总完成次数  Count/ CountMax
    /// </summary>
    string ResCnt { get; }

    /// <summary>
    /// 活动的开启时间
    /// </summary>
    List<DateTime[]> TimeList { get; }

    /// <summary>
    /// 距离活动结束的倒计时
    /// </summary>
    int RestDay { get; }

    /// <summary>
    /// 距离周结束的倒计时
    /// </summary>
    int WeekRestDay { get; }

    /// <summary>
    /// 第一排序值
    /// </summary>
    int FirOrder { get; }

    /// <summary>
    /// 第二排序值
    /// </summary>
    int Order { get; }

    /// <summary>
    /// PanelID
    /// </summary>
    int PanelID { get; }

    /// <summary>
    /// ActivityState
    /// </summary>
    ActivityState MyState { get; }

    /// <summary>
    /// OpenLevel
    /// </summary>
    int OpenLevel { get; }

    /// <summary>
    /// OpenTaskId
    /// </summary>
    int OpenTaskId { get; }

    /// <summary>
    /// 检测活动是否可以领取体力
    /// </summary>
    bool CanGetPhysical { get; }

    //获取完成该活动的相应奖励
    void GetRes(NET.Callback_Request<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_ACTIVITY_REWARD> callback = null);
    /// <summary>
    /// Takes the reply to GetRes. IActivityBox.GetRewardResult uses the same
    /// PKS_ZC_GET_ACTIVITY_REWARD packet type.
    /// </summary>
    void GetResResult(Message.Server.Game.Protocol.ZC.PKS_ZC_GET_ACTIVITY_REWARD msg);

    //推送任务
    void Invalidate(Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST msg);

    //初始化任务状态，以及开启轴
    void InitState();

    //获得当前的时间轴
    DateTime[] GetCurTimeAry();

    //获取下一轮的时间轴
    DateTime[] GetNextTimeAry();
}
