/*
 * An activity reward box: the player's activity value within its range, the rewards it gives, and
 * its claim state.
 */
using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.ZC;
using System.Collections.Generic;
using Share;
using static NET;

public interface IActivityBox
{
    /// <summary>
    /// 当前角色在该活跃度区间内的活跃度值
    /// </summary>
    int MyActivityValue { get; }

    /// <summary>
    /// 奖励列表
    /// </summary>
    List<CardInfo> RewardList { get; }

    /// <summary>
    /// 当前活跃值获得的状态
    /// </summary>
    ActivityBoxState MyState { get; }
    /// <summary>
    /// GetReward and GetRewardResult form a request and reply pair, and the optional callback is
    /// typed on the same PKS_ZC_GET_ACTIVITY_REWARD packet.
    /// </summary>
    void GetReward(Callback_Request<PKS_ZC_GET_ACTIVITY_REWARD> callback = null);
    void GetRewardResult(PKS_ZC_GET_ACTIVITY_REWARD msg);
}
