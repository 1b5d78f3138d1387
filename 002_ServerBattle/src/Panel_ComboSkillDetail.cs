/*
 * Detail panel for a combo skill built from two basic skills, mFirBasicInfo and mSecBasicInfo,
 * which come from the base class. It overrides the base class's update hooks to fill the icons,
 * levels, name, cooldown and description. It enables each basic skill's upgrade buttons from gold,
 * actor level and lock state, and sets the change button from mState. Both upgrade buttons of a
 * basic skill send the same upgrade request. The change button either unloads the slot or switches
 * the slot panel into inventory mode. Clicking a basic icon opens Panel_BasicSkillDetail next to
 * this panel.
 */
using Util;
using UnityEngine;
using static NET;
using Share;

public class Panel_ComboSkillDetail : Panel_BaseSkillDetail
{
    UIButton mFirUpgradeBtn = null;                         // 组合技能1升级按钮
    UIButton mSecUpgradeBtn = null;                         // 组合技能2升级按钮
    UIButton mFirSimpleUpgradeBtn = null;                   // 组合技能1快捷升级按钮
    UIButton mSecSimpleUpgradeBtn = null;                   // 组合技能2快捷升级按钮
    UIButton mChangeBtn = null;                             // 技能变换按钮

    // 初始化牌子
    protected override void PanelAwake()
    {
        UI.AddPanel<Panel_ComboSkillDetail>(this);
        SetShowPosition(new Vector2(0.0f, 0.0f));
    }

    // 初始化按钮
    protected override void InitButton()
    {
        // The first four buttons share two handlers that branch on go.name, so these child names
        // must match the strings checked in UpgradeBtnClick and UpgradeSimpleBtnClick.
        mFirUpgradeBtn = mDetailInfoTransform.FindChild("Button_upgrade1").GetComponent<UIButton>();
        mFirSimpleUpgradeBtn = mDetailInfoTransform.FindChild("Button_simpleUpgrade1").GetComponent<UIButton>();
        mSecUpgradeBtn = mDetailInfoTransform.FindChild("Button_upgrade2").GetComponent<UIButton>();
        mSecSimpleUpgradeBtn = mDetailInfoTransform.FindChild("Button_simpleUpgrade2").GetComponent<UIButton>();
        mChangeBtn = mDetailInfoTransform.FindChild("Button_change").GetComponent<UIButton>();
        
        // Handlers are added with +=, so running InitButton a second time would make each click
        // fire twice.
        UIEventListener.Get(mFirUpgradeBtn.gameObject).onClick += UpgradeBtnClick;             // 升级按钮
        UIEventListener.Get(mSecUpgradeBtn.gameObject).onClick += UpgradeBtnClick;             // 升级按钮
        UIEventListener.Get(mFirSimpleUpgradeBtn.gameObject).onClick += UpgradeSimpleBtnClick; // 快捷升级按钮
        UIEventListener.Get(mSecSimpleUpgradeBtn.gameObject).onClick += UpgradeSimpleBtnClick; // 快捷升级按钮
        UIEventListener.Get(mChangeBtn.gameObject).onClick += ChangeBtnClick;                  // 技能变换按钮
        UIEventListener.Get(mDetailInfoTransform.FindChild("Sprite_basicicon1").gameObject).onClick += ShowBasicSkillInfo;
        UIEventListener.Get(mDetailInfoTransform.FindChild("Sprite_basicicon2").gameObject).onClick += ShowBasicSkillInfo;
    }

    // 更新图标
    protected override void UpdateSkillIcon()
    {
        mSprites["icon"].spriteName = mSkillInfo.icon;                      // 组合技能图标
        mSprites["basicicon1"].spriteName = mFirBasicInfo.icon;             // 组合技能1图标
        mSprites["basicicon2"].spriteName = mSecBasicInfo.icon;             // 组合技能2图标
    }

    // 更新技能等级
    protected override void UpdateSkillLevel()
    {
        // The combo level is the average of the two basic levels rounded down by the shift; levels
        // 5 and 8 give 13 >> 1 = 6.
        mLabels["levelBase"].text = "LV " + ((mFirBasicInfo.Level + mSecBasicInfo.Level) >> 1);     // 组合技能基础等级
        mLabels["level1"].text = "LV " + mFirBasicInfo.Level;               // 组合技能1等级
        mLabels["level2"].text = "LV " + mSecBasicInfo.Level;               // 组合技能2等级
    }

    // 更新技能名称
    protected override void UpdateSkillName()
    {
        mLabels["skillName"].text = mSkillInfo.skillName;   // 技能名称
    }

    // 刷新组合技能的名称
    protected override void UpdateComboName()
    {
        mLabels["comboName"].enabled = true;
        mLabels["comboName"].text = "[" + mFirBasicInfo.skillName + " + " + mSecBasicInfo.skillName + "]";
    }

    // 更新冷却
    protected override void UpdateCD()
    {
        mLabels["CD"].text = TEXT.LABEL("Skill_CD") + mSkillInfo.totalCooltime + TEXT.LABEL("Second");
    }

    // 更新描述
    protected override void UpdateDescription()
    {
        mLabels["description"].text = mSkillInfo.Description;
    }

    // 更新效果
    protected override void UpdateEffect()
    {

    }

    // 更新升级条件
    private void UpdateSkillRequirement(UIButton btn, UIButton simpleBtn, SkillInfo info, UILabel label)
    {
        // Gold, actor level and skill level decide whether the upgrade is affordable; a locked
        // skill disables both buttons whatever the result.
        bool isEnough = PLAYER.JudgeSkillUpgrade(PLAYER.Currrencise[CurrenciesType.GOLD, null], PLAYER.CurrentActorInfo.level, info.Level);
        isEnough &= !info.IsLocked;
        if (isEnough)
        {
            btn.isEnabled = true;
            // The normal and quick buttons always share one state: enabled with the colour (212,
            // 193, 106)/255, or disabled in gray.
            btn.GetComponent<UILabel>().color = new Color(212.0f / 255.0f, 193.0f / 255.0f, 106.0f / 255.0f);
            simpleBtn.isEnabled = true;
            simpleBtn.GetComponent<UILabel>().color = new Color(212.0f / 255.0f, 193.0f / 255.0f, 106.0f / 255.0f);
        }
        else
        {
            btn.isEnabled = false;
            btn.GetComponent<UILabel>().color = Color.gray;
            simpleBtn.isEnabled = false;
            simpleBtn.GetComponent<UILabel>().color = Color.gray; ;
        }

        // Shows the next level and the money for the current level; a skill at level 3 shows 4
        // together with GetSkillUpgradeNeededMoney(3).
        label.text = TEXT.LABEL("NeedLevel") + (info.Level + 1) + TEXT.LABEL("NeedMoney") + PLAYER.GetSkillUpgradeNeededMoney(info.Level);
    }

    // 刷新升级需求
    protected override void UpdateRequirement()
    {
        // Each basic skill has its own button pair and requirement label: "needed1" for the first,
        // "needed2" for the second.
        UpdateSkillRequirement(mFirUpgradeBtn, mFirSimpleUpgradeBtn, mFirBasicInfo, mLabels["needed1"]);        
        UpdateSkillRequirement(mSecUpgradeBtn, mSecSimpleUpgradeBtn, mSecBasicInfo, mLabels["needed2"]);
    }

    // 更新技能变换按钮
    protected override void UpdateChangeBtn()
    {
        // A state outside these three cases leaves the button and its label as they were.
        switch (mState)
        {
            case STATE.HIDE:
                mChangeBtn.gameObject.SetActive(false);
                break;
            case STATE.CHANGE:
                mChangeBtn.gameObject.SetActive(true);
                mLabels["change"].text = TEXT.LABEL("ChangeSkill");
                break;
            case STATE.REMOVE:
                mChangeBtn.gameObject.SetActive(true);
                mLabels["change"].text = TEXT.LABEL("UnloadSkill");
                break;
        }
    }

    // 组合技能升级
    private void UpgradeLevel(SkillInfo info, bool simpleMode)
    {
        // 请求升级
        NET.GAME_REQ.Request_SkillUpgrade(info.skillID);
    }

    // 升级按钮响应函数
    private void UpgradeBtnClick(GameObject go)
    {
        // A click from an object with neither name sends no request.
        if (go.name == "Button_upgrade1")                              // 如果是组合技能按钮
        {
            UpgradeLevel(mFirBasicInfo, false);            
        }
        else if (go.name == "Button_upgrade2")
        {
            UpgradeLevel(mSecBasicInfo, false);            
        }
    }

    // 一键升级按钮响应函数
    private void UpgradeSimpleBtnClick(GameObject go)
    {
        // This branches the same way as UpgradeBtnClick, passing true for simpleMode.
        if (go.name == "Button_simpleUpgrade1")                              // 如果是组合技能按钮
        {
            UpgradeLevel(mFirBasicInfo, true);
        }
        else if (go.name == "Button_simpleUpgrade2")
        {
            UpgradeLevel(mSecBasicInfo, true);
        }
    }

    // 技能变换按钮处理函数
    private void ChangeBtnClick(GameObject go)
    {                  
        if (mState == STATE.REMOVE)                                                 // 如果为卸载模式
        {
            // The slot is sent as Slot + 1, so slot 0 goes out as 1, with the empty skill id as
            // the new skill.
            NET.GAME_REQ.Request_EquipSkillSlot(mSkillInfo.Slot + 1, PLAYER.GetEmptySkillID());
        }
        else if (mState == STATE.CHANGE)                                            // 如果为切换模式
        {                                        
            Panel_SkillSlot panelSkillslot = UI.GetPanel<Panel_SkillSlot>();
            // The slot panel is put into inventory mode and invalidated; this panel then closes
            // below.
            panelSkillslot.mIsEventoryMode = true;
            panelSkillslot.Invalidate();
        }

        // Whatever the state, including HIDE, this panel and the basic skill detail panel are both
        // hidden after the click.
        SetVisible(false, false, false);
        UI.SetVisiblePanel<Panel_BasicSkillDetail>(false, false);
    }

    private void ShowBasicSkillInfo(GameObject go)
    {
        Panel_BasicSkillDetail basicSkillPanel = UI.GetPanel<Panel_BasicSkillDetail>();
        // The icon name picks the basic skill. STATE.HIDE is passed, and a name that matches
        // neither icon leaves the detail panel with its previous skill.
        if (go.name == "Sprite_basicicon1")
            basicSkillPanel.Init(mFirBasicInfo, STATE.HIDE);
        else if (go.name == "Sprite_basicicon2")
            basicSkillPanel.Init(mSecBasicInfo, STATE.HIDE);
        // Places the basic panel using this panel's detail transform position and its mWidth and
        // mHeight.
        basicSkillPanel.InitPos(mDetailInfoTransform.localPosition, mWidth, mHeight);
        basicSkillPanel.SetVisible(true, true, false);
    }
}
