using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// The result of a family dungeon fight: the player's damage in the fight and in all, his place,
/// the deaths, and the stage's best fighter; Confirm leaves the dungeon.
/// </summary>
public class Panel_FamilyDungeonRes : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_FamilyDungeonRes>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Confirm"].gameObject).onClick = OnConfirmClick;
    }

    /// <summary>
    /// isBreak: the boss fell in this fight. The best fighter is shown by level, camp title,
    /// damage, name and camp; parts is his look (weapon, head, mount...).
    /// </summary>
    public void Init(int deadCount, ulong damage, ulong accumulateDamage, bool isBreak, int damageRank,
        int level, string peerage, ulong topDamage, string name, CampType camp, int[] parts)
    {
        mLabels["Dead"].text = string.Format(TEXT.LABEL("FamilyDungeonDead"), deadCount);
        mLabels["Damage"].text = damage.ToString();
        mLabels["Total"].text = accumulateDamage.ToString();
        mLabels["Rank"].text = damageRank > 0 ? damageRank.ToString() : TEXT.LABEL("WeiShangBang");
        mSprites["Break"].enabled = isBreak;
        mLabels["TopName"].text = name;
        mLabels["TopLevel"].text = "Lv." + level;
        mLabels["TopPeerage"].text = peerage;
        mLabels["TopDamage"].text = topDamage.ToString();
        mSprites["TopCamp"].spriteName = camp == CampType.camp1 ? "zylm" : camp == CampType.camp2 ? "hjwd" : string.Empty;
    }

    private void OnConfirmClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        SetVisible(false);
        if (FamilyDungeonManager.Inst.IsInFamilyDungeon())
            FamilyDungeonManager.Inst.RequestLeaveDungeon();
    }
}
