/*
 * Fills the skill detail card for one basic skill from the shared skill info. It shows the icon,
 * level, name, cooldown and description, and a line with the level and gold needed for the next
 * upgrade. Both upgrade buttons are enabled only when the player may upgrade the skill. Both send
 * the same upgrade request. The change button either unequips the skill or puts the skill slot
 * panel into its inventory mode, and then hides this card.
 */
using UnityEngine;
using Share;
using static NET;
public class Panel_BasicSkillDetail : Panel_BaseSkillDetail 
{

    private UIButton mUpgradeBtn;
    private UIButton mSimpleUpgradeBtn;
    private UIButton mChangeBtn;

    protected override void PanelAwake()
    {
        UI.AddPanel<Panel_BasicSkillDetail>(this);
        // Registers this panel with UI so other code can fetch it by type.
        SetShowPosition(new Vector2(0.0f, 0.0f));
    }

    protected override void InitButton()
    {
        mUpgradeBtn = mDetailInfoTransform.FindChild("Button_upgrade").GetComponent<UIButton>();
        mSimpleUpgradeBtn = mDetailInfoTransform.FindChild("Button_simpleUpgrade").GetComponent<UIButton>();
        mChangeBtn = mDetailInfoTransform.FindChild("Button_change").GetComponent<UIButton>();
        // The handlers are added once here in OnAwake, so each click fires each of them once.
        UIEventListener.Get(mUpgradeBtn.gameObject).onClick += UpgradeBtnClick;
        UIEventListener.Get(mSimpleUpgradeBtn.gameObject).onClick += UpgradeSimpleBtnClick;
        UIEventListener.Get(mChangeBtn.gameObject).onClick += ChangeBtnClick;
    }
    
    protected override void UpdateSkillIcon()
    {
        mSprites["icon"].spriteName = mSkillInfo.icon;
    }
    protected override void UpdateSkillLevel()
    {
        mLabels["level"].text = "LV " + mSkillInfo.Level;
    }
    protected override void UpdateSkillName()
    {
        mLabels["skillName"].text = mSkillInfo.skillName;
    }
    protected override void UpdateCD()
    {
        mLabels["CD"].text = TEXT.LABEL("Skill_CD") + mSkillInfo.totalCooltime + TEXT.LABEL("Second");
    }
    protected override void UpdateDescription()
    {
        mLabels["description"].text = mSkillInfo.Description;
    }
    protected override void UpdateEffect()
    {
        
    }
    protected override void UpdateRequirement()
    {
        // The upgrade check uses the player's gold, the actor level and the current skill level. A
        // locked skill is refused even when that check passes.
        bool result = PLAYER.JudgeSkillUpgrade(PLAYER.Currrencise[CurrenciesType.GOLD], PLAYER.CurrentActorInfo.level, mSkillInfo.Level);
        result &= !mSkillInfo.IsLocked;

        if (result)
        {
            mUpgradeBtn.isEnabled = true;
            // Color takes values from 0 to 1, so the RGB bytes 212, 193 and 106 are divided by
            // 255.
            mUpgradeBtn.GetComponent<UILabel>().color = new Color(212 / 255.0f, 193 / 255.0f, 106 / 255.0f);
            mSimpleUpgradeBtn.isEnabled = true;
            mSimpleUpgradeBtn.GetComponent<UILabel>().color = new Color(212 / 255.0f, 193 / 255.0f, 106 / 255.0f);
        }
        else {
            mUpgradeBtn.isEnabled = false;
            mUpgradeBtn.GetComponent<UILabel>().color = Color.gray;
            mSimpleUpgradeBtn.isEnabled = false;
            mSimpleUpgradeBtn.GetComponent<UILabel>().color = Color.gray;
        }

        // Shows the level one above the current skill level, plus the money PLAYER reports for
        // upgrading from the current level.
        mLabels["needed"].text = TEXT.LABEL("NeedLevel") +  (mSkillInfo.Level + 1) + TEXT.LABEL("NeedMoney")
            + PLAYER.GetSkillUpgradeNeededMoney(mSkillInfo.Level);
        
    }
    protected override void UpdateChangeBtn() 
    {
        // HIDE hides the whole button. The other two states show it and only change its label
        // text.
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

    private void UpgradeBtnClick(GameObject go)
    {
        GAME_REQ.Request_SkillUpgrade(mSkillInfo.skillID);
    }
    private void UpgradeSimpleBtnClick(GameObject go)
    {
        GAME_REQ.Request_SkillUpgrade(mSkillInfo.skillID);
    }

    private void ChangeBtnClick(GameObject go)
    {
        if (mState == Panel_BaseSkillDetail.STATE.REMOVE)
        {
            // Equips the empty skill ID into this skill's slot, sending Slot + 1 to the server,
            // which takes the skill off.
            GAME_REQ.Request_EquipSkillSlot(mSkillInfo.Slot+1, PLAYER.GetEmptySkillID());
        }
        else if (mState == STATE.CHANGE)
        {
            Panel_SkillSlot paneSkillSlot = UI.GetPanel<Panel_SkillSlot>();
            // Switches the slot panel into its inventory mode and redraws it, so the player can
            // pick a replacement.
            paneSkillSlot.mIsEventoryMode = true;
            paneSkillSlot.Invalidate();
            
        }
        // The card closes after any change click, in every state, including HIDE.
        SetVisible(false, false, false);
    }
}
