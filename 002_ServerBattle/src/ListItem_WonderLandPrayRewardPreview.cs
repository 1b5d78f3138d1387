/*
 * Previews pray rewards for three consecutive wonderland maps around the player's pray map.
 * OnInvalidate uses GetCurPosInPreview to place the current map first, middle or last in the
 * window. For each of three columns it fills gold, virtue, wisdom and item slots from that map's
 * reward entry. Awake loads the map table, whose row count marks the last map.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class ListItem_WonderLandPrayRewardPreview : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private DataList mDataList;
    private DataList mMapDataList;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mDataList = DataListManager.inst.GetDataList("UnrealPrayReward");
        mMapDataList = DataListManager.inst.GetDataList("WonderLandMap");
    }

    public void OnInvalidate()
    {
        // A map ID of zero or less leaves every label untouched.
        int mapID = PLAYER.GetPrayMapID();
        if (mapID > 0)
        {
            mLabels["RewardPreview"].text = TEXT.LABEL("PrayRewardPreview");
            mLabels["Degree1"].text = TEXT.LABEL("PrayDegree1");
            mLabels["Degree2"].text = TEXT.LABEL("PrayDegree2");
            mLabels["Degree3"].text = TEXT.LABEL("PrayDegree3");

            // All three columns read the same PrayRewardInfo key, 4.
            int index = 4;
            // With 10 maps, mapID 1 shows maps 1-3, mapID 5 shows 4-6 and mapID 10 shows 8-10.
            // Column j runs 1 to 3 and selects the widget suffix. A position of -1 draws nothing.
            int curPosInPreivew = GetCurPosInPreview(mapID);
            if (curPosInPreivew == 0)
            {
                for (int i = mapID, j = 1; i <= mapID + 2; i++, j++)
                {
                    PrayReward reward = PLAYER.WLMap[i].PrayRewardInfo[index];
                    UpdateDegreeReward("ReputationVal" + j, PLAYER.RewardInfo.RewardType.GOLD, reward);
                    UpdateDegreeReward("VirtuesVal" + j, PLAYER.RewardInfo.RewardType.VIRTUE, reward);
                    UpdateDegreeReward("Intelligence" + j, PLAYER.RewardInfo.RewardType.WISDOM, reward);
                    UpdateDegreeReward("Book" + j, PLAYER.RewardInfo.RewardType.ITEM, reward);
                }
            }
            else if (curPosInPreivew == 1)
            {
                for (int i = mapID - 1, j = 1; i <= mapID + 1; i++, j++)
                {
                    PrayReward reward = PLAYER.WLMap[i].PrayRewardInfo[index];
                    UpdateDegreeReward("ReputationVal" + j, PLAYER.RewardInfo.RewardType.GOLD, reward);
                    UpdateDegreeReward("VirtuesVal" + j, PLAYER.RewardInfo.RewardType.VIRTUE, reward);
                    UpdateDegreeReward("Intelligence" + j, PLAYER.RewardInfo.RewardType.WISDOM, reward);
                    UpdateDegreeReward("Book" + j, PLAYER.RewardInfo.RewardType.ITEM, reward);
                }
            }
            else if (curPosInPreivew == 2)
            {
                for (int i = mapID - 2, j = 1; i <= mapID; i++, j++)
                {
                    PrayReward reward = PLAYER.WLMap[i].PrayRewardInfo[index];
                    UpdateDegreeReward("ReputationVal" + j, PLAYER.RewardInfo.RewardType.GOLD, reward);
                    UpdateDegreeReward("VirtuesVal" + j, PLAYER.RewardInfo.RewardType.VIRTUE, reward);
                    UpdateDegreeReward("Intelligence" + j, PLAYER.RewardInfo.RewardType.WISDOM, reward);
                    UpdateDegreeReward("Book" + j, PLAYER.RewardInfo.RewardType.ITEM, reward);
                }
            }
        }
    }

    /// <summary>
    /// Only updates when the reward has this type; otherwise the slot keeps whatever it showed
    /// before. The sprite is resized to its atlas size when the atlas has it.
    /// </summary>
    private void UpdateDegreeReward(string str, PLAYER.RewardInfo.RewardType type, PrayReward reward)
    {
        if (reward.RewardList.ContainsKey(type))
        {
            mLabels[str].text = reward.RewardList[type].Num;
            mSprites[str].spriteName = GetIconName(type);
            UISpriteData spriteData = mSprites[str].atlas.GetSprite(mSprites[str].spriteName);
            if (spriteData != null)
                mSprites[str].SetDimensions(spriteData.width, spriteData.height);
        }
    }

    /// <summary>
    /// IDs are treated as running 1..Count: 1 maps to 0, interior IDs to 1, Count to 2 and anything
    /// else to -1.
    /// </summary>
    private int GetCurPosInPreview(int mapID)
    {
        int mapCount = mMapDataList.Count;
        if (mapID == 1)
            return 0;
        else if (mapID > 1 && mapID < mapCount)
            return 1;
        else if (mapID == mapCount)
            return 2;
        return -1;
    }

    /// <summary>
    /// Types without an icon, such as ITEM, get an empty sprite name.
    /// </summary>
    private string GetIconName(PLAYER.RewardInfo.RewardType type)
    {
        switch (type)
        {
            case PLAYER.RewardInfo.RewardType.GOLD:
                return "Coin";
            case PLAYER.RewardInfo.RewardType.PRESTIGE:
                return "Credit";
            case PLAYER.RewardInfo.RewardType.VIRTUE:
                return "Virtue";
            case PLAYER.RewardInfo.RewardType.WISDOM:
                return "IQ";
            default:
                return string.Empty;
        }

    }
}
