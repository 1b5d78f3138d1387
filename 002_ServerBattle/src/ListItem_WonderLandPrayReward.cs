using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prayer rewards of the player's current pray map, one row per prayer degree (1 to 3): the
/// gold, virtue, wisdom and item amounts of that degree, and its multiple.
/// </summary>
public class ListItem_WonderLandPrayReward : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
    }

    public void OnInvalidate()
    {
        mLabels["Title"].text = TEXT.LABEL("PrayRewardTitle");
        int mapID = PLAYER.GetPrayMapID();
        if (mapID <= 0 || mapID > PLAYER.WLMap.Length)
            return;

        Dictionary<int, PrayReward> rewards = PLAYER.WLMap[mapID - 1].PrayRewardInfo;
        for (int degree = 1; degree <= 3; degree++)
        {
            PrayReward reward;
            if (!rewards.TryGetValue(degree, out reward))
                continue;
            mLabels["Multiple" + degree].text = "x" + reward.Multiple;
            mLabels["Gold" + degree].text = RewardNum(reward, PLAYER.RewardInfo.RewardType.GOLD);
            mLabels["Virtue" + degree].text = RewardNum(reward, PLAYER.RewardInfo.RewardType.VIRTUE);
            mLabels["Wisdom" + degree].text = RewardNum(reward, PLAYER.RewardInfo.RewardType.WISDOM);
            mLabels["Item" + degree].text = RewardNum(reward, PLAYER.RewardInfo.RewardType.ITEM);
        }
    }

    static string RewardNum(PrayReward reward, PLAYER.RewardInfo.RewardType type)
    {
        PLAYER.RewardInfo info;
        return reward.RewardList.TryGetValue(type, out info) ? info.Num : "0";
    }
}
