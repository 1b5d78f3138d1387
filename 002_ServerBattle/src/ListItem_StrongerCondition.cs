/*
 * Shows one "stronger" guide row and fills it from a StrongerItemInfo. Init stores the info and
 * calls UpdateInfo, which picks UpdateEquip, UpdateSkill or UpdatePet by Info.Parent.Name. Each of
 * these first sets the pass look on the Pass, Bg and PassTitle sprites, then changes the sprites
 * and the Dec text according to Info.Status. Widgets are cached in Awake, so Init must come after
 * it. Clicking the background opens the matching category panel with the same info and hides
 * Panel_Stronger.
 */
using UnityEngine;
using System.Collections.Generic;
using Share;

public class ListItem_StrongerCondition : MonoBehaviour 
{
    #region ** 攻略达标提示 **
    const string RemindTip = "tip1";//攻略
    const string PassTip = "tip2";//达标
    #endregion

    #region ** Components **

    /// <summary>
    /// Filled from UI.GetUIElement and indexed by names such as "Title", "Dec", "Pass", "Bg" and
    /// "PassTitle". Each key used must be present, or the Dictionary indexer throws
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<string, UILabel> mLabels;//UI组件
    Dictionary<string, UISprite> mSprites;//UI组件
    #endregion

    #region ** Attribute **

    public StrongerItemInfo Info;
    public int Index =-1;
    #endregion

    #region ** MONO FUNC **
    void Awake()
    {
        InitWidget();
    }
    #endregion

    #region ** Event **

    /// <summary>
    /// 点击了条目
    /// </summary>
    void OnItemClick(GameObject obj)
    {
        // Info and its Parent must already be set by Init when a click arrives. An unknown parent
        // name opens no panel, but Panel_Stronger is still hidden below.
        if (Info.Parent.Name == "equip")
        {
            Panel_StrongerEquip p = UI.GetPanel<Panel_StrongerEquip>();
            p.Init(Info);
            p.SetVisible(true,false,false);
        }
        else if (Info.Parent.Name == "skill")
        {
            Panel_StrongerSkill p = UI.GetPanel<Panel_StrongerSkill>();
            p.Init(Info);
            p.SetVisible(true, false, false);
        }
        else if (Info.Parent.Name == "pet")
        {
            Panel_StrongerPet p = UI.GetPanel<Panel_StrongerPet>();
            p.Init(Info);
            p.SetVisible(true, false, false);
        }
        UI.GetPanel<Panel_Stronger>().SetVisible(false, false, false);
    }
    #endregion

    #region ** UI **

    #region 初始化条目
    /// <summary>
    /// 获取UI组件并注册点击事件
    /// </summary>
    void InitWidget()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        UIEventListener.Get(transform.FindChild("Sprite_Bg").gameObject).onClick = OnItemClick;
    }
    #endregion

    #region 根据数据更新UI
    /// <summary>
    /// 根据数据更新UI
    /// </summary>
    public void UpdateInfo()
    {
        mLabels["Title"].text = Info.Name;
        if (Info.Parent.Name=="equip")
        {
            UpdateEquip();
        }
        else if (Info.Parent.Name == "skill")
        {
            UpdateSkill();
        }
        else if (Info.Parent.Name == "pet")
        {
            UpdatePet();
        }
        // The category update may have switched PassTitle's sprite, so the widget is resized to
        // that sprite's atlas width and height. For a parent name that matches none of the three
        // branches, the current sprite is kept and resized.
        UISpriteData data = mSprites["PassTitle"].atlas.GetSprite(mSprites["PassTitle"].spriteName);
        mSprites["PassTitle"].SetDimensions(data.width, data.height);

        // Overwrites the Info.Name set above, so the row finally shows NameCN.
        mLabels["Title"].text = Info.NameCN;
    }

   
    /// <summary>
    /// 更新装备属性攻略
    /// </summary>
    private void UpdateEquip()
    {
        string cur = string.Empty;
        string perfect = string.Empty;
        string color = string.Empty;
        string min = string.Empty;

        // Pass visuals are the default. The states below switch to the remind look where needed,
        // and a status that matches no branch keeps this look with Dec unchanged.
        mSprites["Pass"].spriteName = PassTip;
        mSprites["Bg"].spriteName = "tiao_bg";
        mSprites["PassTitle"].spriteName = TEXT.LABEL("StrongPass");

        // In State.None only EquipJewel gets the remind look and text; other names keep the pass
        // look.
        if (Info.Status == StrongerItemInfo.State.None)
        {
            if (Info.Name == "EquipJewel")
            {
                mSprites["Pass"].spriteName = RemindTip;
                mSprites["Bg"].spriteName = "tiao_bg";
                mSprites["PassTitle"].spriteName = TEXT.LABEL("StrongRemind");
                mLabels["Dec"].text = TEXT.LABEL("StrongEquipJewelNone");
            }
        }
        else if (Info.Status == StrongerItemInfo.State.NonePass)
        {
            // NonePass compares against the minimum. color holds the required value (a star string
            // for EquipStar), perfect the current count CurNum, and min the required count MinNum.
            if (Info.Name == "EquipStar")
            {
                color = COLOR_CARD.GetEquipStarStr(Info.Min, true);
            }
            else
            {
                color = Info.Min.ToString();
            }
            perfect = Info.CurNum.ToString();
            min = Info.MinNum.ToString();


            mSprites["Pass"].spriteName = RemindTip;
            mSprites["Bg"].spriteName = "tiao_bg";
            mSprites["PassTitle"].spriteName = TEXT.LABEL("StrongRemind");

            if (Info.Name == "EquipBaptize")
            {
                mLabels["Dec"].text = TEXT.LABEL("StrongEquipBaptizeMin");
            }
            else
            {
                // The label key is built from the name, so Name "EquipRefine" reads
                // "StrongEquipRefineMin". Placeholders {0} and {3} both receive min, {1} the
                // required value and {2} the current count.
                mLabels["Dec"].text = string.Format(TEXT.LABEL("Strong" + Info.Name + "Min"), min, color, perfect,min);
            }
        }
        else if (Info.Status == StrongerItemInfo.State.MinPass)
        {
            // MinPass keeps the pass sprites and measures against Perfect and PerfectNum instead,
            // with the same argument layout as the NonePass branch.
            if (Info.Name == "EquipStar")
            {
                color = COLOR_CARD.GetEquipStarStr(Info.Perfect, true);
            }
            else
            {
                color = Info.Perfect.ToString();
            }
            perfect = Info.CurNum.ToString();
            min = Info.PerfectNum.ToString();
            

            // EquipBaptize uses the same fixed "Min" text in both states, without any numbers.
            if (Info.Name == "EquipBaptize")
            {
                mLabels["Dec"].text = TEXT.LABEL("StrongEquipBaptizeMin");
            }
            else
            {
                mLabels["Dec"].text = string.Format(TEXT.LABEL("Strong" + Info.Name + "Perfect"), min, color, perfect, min);
            }
            
        }
        else if (Info.Status == StrongerItemInfo.State.PerfectPass)
        {
            mSprites["PassTitle"].spriteName = TEXT.LABEL("StrongGreat");
            mLabels["Dec"].text = TEXT.LABEL("StrongPerfect");
        }
    }
    /// <summary>
    /// 更新宠物攻略
    /// </summary>
    private void UpdatePet()
    {
        mSprites["Pass"].spriteName = PassTip;
        mSprites["Bg"].spriteName = "tiao_bg";
        mSprites["PassTitle"].spriteName = TEXT.LABEL("StrongPass");
        string cur = string.Empty;
        string min = string.Empty;
        if (Info.Status == StrongerItemInfo.State.NonePass)
        {
            if (Info.Name == "PetStar")
            {
                // GetPetStarStr returns q through an out parameter, and NQualityColor(q + 1)
                // colors the text, which COLOR.NEnd closes. The none flag tells the first call
                // that no pet is equipped.
                int q, s = 0;
                bool none = false;
                if (PLAYER.EquipPetList.Count == 0)
                    none = true;
                string cols = COLOR_CARD.GetPetStarStr(Info.CurMin, out q, out s,none);
                cols = COLOR_CARD.NQualityColor(q + 1) + cols + COLOR.NEnd;
                cur = cols;

                cols = COLOR_CARD.GetPetStarStr(Info.Min, out q, out s);
                cols = COLOR_CARD.NQualityColor(q + 1) + cols + COLOR.NEnd;
                min = cols;

                // Pet formats put the required value in {0} and the current value in {1}.
                mLabels["Dec"].text = string.Format(TEXT.LABEL(Info.MinStr), min,cur);
            }
            else if (Info.Name == "PetRefine")
            {
                cur = Info.CurMin.ToString();
                min = Info.Min.ToString();
                mLabels["Dec"].text = string.Format(TEXT.LABEL(Info.MinStr), min, cur);

            }
            else
            {
                cur = Info.CurMin.ToString();
                min = Info.Min.ToString();
                // Without an equipped pet, the current value shows as 0 for these names; PetRefine
                // is not forced to 0.
                if (PLAYER.EquipPetList.Count == 0)
                    cur = "0";
                mLabels["Dec"].text = string.Format(TEXT.LABEL(Info.MinStr), min, cur);
            }

            mSprites["Pass"].spriteName = RemindTip;
            mSprites["Bg"].spriteName = "tiao_bg";
            mSprites["PassTitle"].spriteName = TEXT.LABEL("StrongRemind");
           
        }
        else if (Info.Status == StrongerItemInfo.State.MinPass)
        {
            // MinPass keeps the pass sprites and uses Perfect with PerfectStr in place of Min with
            // MinStr. The star calls here pass no none flag.
            if (Info.Name == "PetStar")
            {
                int q, s;
                q = s = 0;
                string cols = COLOR_CARD.GetPetStarStr(Info.CurMin, out q, out s);
                cols = COLOR_CARD.NQualityColor(q + 1) + cols + COLOR.NEnd;
                cur = cols;

                cols = COLOR_CARD.GetPetStarStr(Info.Perfect, out q, out s);
                cols = COLOR_CARD.NQualityColor(q + 1) + cols + COLOR.NEnd;
                min = cols;

                mLabels["Dec"].text = string.Format(TEXT.LABEL(Info.PerfectStr), min,cur);
            }
            else if (Info.Name == "PetRefine")
            {
                cur = Info.CurMin.ToString();
                min = Info.Perfect.ToString();
                mLabels["Dec"].text = string.Format(TEXT.LABEL(Info.PerfectStr), min, cur);
            }
            else
            {
                cur = Info.CurMin.ToString();
                min = Info.Perfect.ToString();
                mLabels["Dec"].text = string.Format(TEXT.LABEL(Info.PerfectStr),min,cur);
            }
        }
        else if (Info.Status == StrongerItemInfo.State.PerfectPass)
        {
            mSprites["PassTitle"].spriteName = TEXT.LABEL("StrongGreat");
            mLabels["Dec"].text = TEXT.LABEL("StrongPerfect");
        }
    }
    /// <summary>
    /// 更新技能攻略信息
    /// </summary>
    private void UpdateSkill()
    {
        mSprites["Pass"].spriteName = PassTip;
        mSprites["Bg"].spriteName = "tiao_bg";
        mSprites["PassTitle"].spriteName = TEXT.LABEL("StrongPass");
        if (Info.Status == StrongerItemInfo.State.NonePass)
        {
            mSprites["Pass"].spriteName = RemindTip;
            mSprites["Bg"].spriteName = "tiao_bg";
            mSprites["PassTitle"].spriteName = TEXT.LABEL("StrongRemind");
            // Skill formats take the current value CurMin in {0} and the threshold in {1}, the
            // reverse of the pet order.
            mLabels["Dec"].text = string.Format(TEXT.LABEL(Info.MinStr), Info.CurMin, Info.Min);
        }
        else if (Info.Status == StrongerItemInfo.State.MinPass)
        {
            mLabels["Dec"].text = string.Format(TEXT.LABEL(Info.PerfectStr), Info.CurMin, Info.Perfect);
        }
        else if (Info.Status == StrongerItemInfo.State.PerfectPass)
        {
            mSprites["PassTitle"].spriteName = TEXT.LABEL("StrongGreat");
            // AllPassStr is formatted with CurMin, then followed by a comma and the StrongPerfect
            // text.
            mLabels["Dec"].text = string.Format(TEXT.LABEL(Info.AllPassStr),Info.CurMin)+","+TEXT.LABEL("StrongPerfect");
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Assigning Info and refreshing in one call keeps the row's display and its click target on
    /// the same data.
    /// </summary>
    public void Init(StrongerItemInfo info)
    {
        Info = info;
        UpdateInfo();
    }
}
