/*
 * Shows live progress on one star condition during a dungeon run. OnUpdate picks the
 * star-condition list of the current wonderland or regular dungeon and finds the entry whose Type
 * matches StarConType. It sets the icon from that entry and writes a value by type: time left,
 * remaining HP percent, or the crit, been-crit and dodge counts or hit rate. For the count and
 * hit-rate types, the title label is tinted with the matching public color. In mode None it
 * returns without changing anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_DungeonTrackItem : MonoBehaviour
{

    private Dictionary<string, UILabel> mLabels = null;
    private Dictionary<string, UISprite> mSprites = null;

    public PLAYER.VictoryConditionType VictoryConType;
    public PLAYER.StarConditionType StarConType;


    public Color CritColor;
    public Color BeenCritColor;
    public Color DodgeColor;
    public Color HitColor;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }
    public void OnUpdate()
    {

        List<PLAYER.StarCondition> mCons = null;

        if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.WonderLand)
        {
            mCons = PLAYER.CurWLDungeonInfo.StarCondition;
        }
        else if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Dungeon)
        {
            mCons = PLAYER.CurDungeonInfo.StarCondition;
        }
        else if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.None)
        {
            return;
        }

        PLAYER.StarCondition mCon = null;
        // The first entry with a matching type wins, and later entries of the same type are
        // ignored.
        foreach (var c in mCons)
        {
            if (StarConType == c.Type)
            {
                mCon = c;
                break;
            }
        }

        float CurValue = mCon.Num;
        mSprites["Icon"].spriteName = mCon.Icon;

        switch (StarConType)
        {
            case PLAYER.StarConditionType.Time:
                // Time left is the condition's Num minus the seconds since DungeonStartTime, and
                // shows "0" once that reaches zero. For example, Num 60 after 45.5 seconds shows
                // "14.50".
                System.TimeSpan span = Singleton<RefreshTimer>.inst.GetSyncTime() - PLAYER.DungeonStartTime;
                float TimeSpan = (float)span.TotalSeconds;
                if (CurValue - TimeSpan <= 0)
                {
                    mLabels["Content"].text = "0";
                }
                else
                {
                    mLabels["Content"].text = (CurValue - TimeSpan).ToString("f2");
                }
                break;
            case PLAYER.StarConditionType.RestBlood:
                // Current HP over max HP, expressed as a percentage with two decimals; for
                // example, 750 of 1000 shows "75.00".
                float restBlood = ((float)PLAYER.Nature[NatureType.CAL_HP]) / ((float)PLAYER.Nature[NatureType.PRO_MAX_HP]);
                restBlood *= 100;
                mLabels["Content"].text = restBlood.ToString("f2");
                break;
            case PLAYER.StarConditionType.CriticalTime:
                // Only the count and hit-rate types retitle and tint the title; Time and RestBlood
                // leave the title unchanged.
                mLabels["Title"].text = TEXT.LABEL("Crit");
                mLabels["Title"].color = CritColor;
                mLabels["Content"].text = PLAYER.CritCnt.ToString();
                break;
            case PLAYER.StarConditionType.BeenCriticalTime:
                mLabels["Title"].text = TEXT.LABEL("BeenCrit");
                mLabels["Title"].color = BeenCritColor;
                mLabels["Content"].text = PLAYER.BeenCritCnt.ToString();
                break;
            case PLAYER.StarConditionType.Dodge:
                mLabels["Title"].text = TEXT.LABEL("DodgeCnt");
                mLabels["Title"].color = DodgeColor;
                mLabels["Content"].text = PLAYER.DodgeCnt.ToString();
                break;
            case PLAYER.StarConditionType.HitRate:
                mLabels["Title"].text = TEXT.LABEL("HIT");
                mLabels["Title"].color = HitColor;
                // HitRate is scaled by 100 and truncated toward zero, so 0.876 shows "87%".
                mLabels["Content"].text = (((int)(PLAYER.HitRate * 100f))).ToString()+"%";
                break;
        }
    }


}
