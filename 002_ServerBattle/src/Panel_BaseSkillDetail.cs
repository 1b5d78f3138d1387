/*
 * Shows the detail card for one skill and places it beside that skill's icon. Init stores the
 * skill and the button mode. OnAwake then finds the "DetailInfo" child, reads the card background
 * size, gathers the child labels and sprites, enables them and calls the subclass hooks InitButton
 * and PanelAwake. Each invalidation first works out the combo state and then calls the virtual
 * Update* hooks in a fixed order. Subclasses fill the card through these hooks.
 */
using System.Collections.Generic;
using UnityEngine;
using Share;

public class Panel_BaseSkillDetail : IPanel 
{
    /// <summary>
    /// Decides which action the change button offers: hidden, unload the skill, or swap it.
    /// </summary>
    public enum STATE
    {
        HIDE,           //为隐藏状态,不显示状态
        REMOVE,         //卸下模式
        CHANGE,         //更换模式
    }


    private const int DetailPanelOffset = 0;
    /// <summary>
    /// Width of the card background, read in OnAwake. InitPos uses it to choose a side and to
    /// offset the card by half of it.
    /// </summary>
    protected int mWidth = -1;
    protected int mHeight = -1;
    private int mScreenWidth = -1;
    private int mScreenHeight = -1;


    protected SkillInfo mSkillInfo;
    protected STATE mState;

    /// <summary>
    /// Built from the children of mDetailInfoTransform in OnAwake, so subclasses can look widgets
    /// up by name in their Update* hooks.
    /// </summary>
    protected Dictionary<string, UILabel> mLabels;
    protected Dictionary<string, UISprite> mSprites;

    //合击信息
    protected bool mIsComboMode;
    protected SkillInfo mFirBasicInfo;
    protected SkillInfo mSecBasicInfo;

    protected Transform mDetailInfoTransform;

    /// <summary>
    /// Must be called before the panel is invalidated, because UpdateState reads mSkillInfo.skillID
    /// and would throw on a null skill.
    /// </summary>
    public void Init(SkillInfo info, STATE mode)
    {
        this.mState = mode;
        mSkillInfo = info;
    }

    public void UpdateSkillInfo() 
    {
        // Fetches the skill again by its ID, so the card shows the player's current data, such as
        // the level after an upgrade.
        mSkillInfo = PLAYER.GetBasicSkillInfoBySkillID(mSkillInfo.skillID);

    }

    private void InitWidget()
    {
        foreach (string name in mSprites.Keys)
        {
            mSprites[name].enabled = true;
        }
        foreach (string name in mLabels.Keys)
        {
            mLabels[name].enabled = true;
        }
        // Runs inside OnAwake, after mDetailInfoTransform is set, so subclasses can find their
        // buttons under it.
        InitButton();
    }

    /// <summary>
    /// Puts the card on the icon's left when enough room is left there, otherwise on its right.
    /// iconPos.x is measured from the screen centre, so adding half the screen width gives the
    /// distance to the left edge. Example: a 1280-pixel screen, an icon at x=100 that is 80 wide,
    /// and a card 300 wide. iconLeft is 60, and 60+640=700 is more than 300, so the card centre
    /// goes to 100-40-150 = -90.
    /// </summary>
    public void InitPos(Vector3 iconPos, int iconWidth, int iconHeight) 
    {
        //得到技能图标的左右边界

        int iconLeft = (int)iconPos.x - (iconWidth >> 1);

        int iconRight = (int)iconPos.x + (iconWidth >> 1);

        //得到屏幕的左右边界


        if ((iconLeft - -(Screen.width >> 1)) > mWidth)
        {
            this.mDetailInfoTransform.localPosition = new Vector3(iconPos.x - (iconWidth >> 1) - (mWidth >> 1), this.mDetailInfoTransform.localPosition.y, this.mDetailInfoTransform.localPosition.z);

        }
        else 
        {
            this.mDetailInfoTransform.localPosition = new Vector3(iconPos.x + (iconWidth >> 1) + (mWidth >> 1), this.mDetailInfoTransform.localPosition.y, this.mDetailInfoTransform.localPosition.z);
        }

        
    }



    protected override void OnAwake()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        
        this.mDetailInfoTransform = transform.FindChild("DetailInfo");
        // The card size is read before InitWidget so that InitPos has it from the first call.
        mWidth = mDetailInfoTransform.FindChild("Sprite_cardBG").GetComponent<UISprite>().width;
        mHeight = mDetailInfoTransform.FindChild("Sprite_cardBG").GetComponent<UISprite>().height;
        mScreenWidth = Screen.width;
        mScreenHeight = Screen.height;

        mLabels = UI.GetUIElement<UILabel>(mDetailInfoTransform);
        mSprites = UI.GetUIElement<UISprite>(mDetailInfoTransform);

        InitWidget();
        PanelAwake();
        return;
    }

    protected override void OnOpen()
    {
        Invalidate();
    }

    private void UpdateState()
    {
        if (SkillInfo.IsComboSkill(mSkillInfo.skillID))
        {
            mIsComboMode = true;

            int firSkillID;
            int secSkillID;
            SkillInfo.GetBasicIDsFromComboSkillID(mSkillInfo.skillID,out firSkillID,out secSkillID);

            mFirBasicInfo = PLAYER.GetBasicSkillInfoBySkillID(firSkillID);
            mSecBasicInfo = PLAYER.GetBasicSkillInfoBySkillID(secSkillID);
        }
        else
        {
            mIsComboMode = false;
            mFirBasicInfo = null;
            mSecBasicInfo = null;
        }
    }

    protected override void OnInvalidate()
    {
        // Runs before the display hooks, so that overrides can read mIsComboMode and both basic
        // skill infos.
        UpdateState();
        UpdateSkillIcon();
        UpdateSkillLevel();
        UpdateSkillName();

        UpdateComboName();

        UpdateCD();
        UpdateDescription();
        UpdateEffect();
        UpdateRequirement();

        UpdateChangeBtn();
        return;
    }


    protected virtual void UpdateSkillIcon()
    {
    }
    protected virtual void UpdateSkillLevel()
    {
    }
    protected virtual void UpdateSkillName()
    {
    }
    protected virtual void UpdateComboName()
    {
    }
    protected virtual void UpdateCD()
    {
    }
    protected virtual void UpdateDescription()
    {
    }
    protected virtual void UpdateEffect()
    {
    }
    protected virtual void UpdateRequirement()
    {
    }
    protected virtual void UpdateChangeBtn()
    {
    }



    protected virtual void InitButton()
    {

    }
    protected virtual void PanelAwake()
    {

    }

}
