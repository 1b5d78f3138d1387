/*
 * Shows one pet in the pet list. Init fills the icon, name, level and equip tag, plus the quality
 * progress bar for a living pet; a dead pet shows the Cost block with revive controls instead.
 * Update runs every frame, comparing the server sync time with DeadTime to show the revive
 * countdown. Clicking revive is free once the wait is over, costs diamonds if at least 10 are
 * held, and otherwise asks the player to pay. Clicking the icon opens the detail panel, and Awake
 * must run before Init and Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_Pet : MonoBehaviour
{
    public PetInfoNew petInfo;
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    UISlider slider;
    Transform mCost;
    Transform mInfo;

    Transform mReviveNow;
    Transform mRevive;

    /// <summary>
    /// This field is static, so one callback is shared by every pet item and fires on any pet's
    /// icon click.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    public void Init(PetInfoNew petInfo)
    {
        this.petInfo = petInfo;
        // Cleared before UpdateRed so the red dot reflects only the current pet.
        mSprites["Red"].enabled = false;
        UpdateRed();
        UI.UpdateItemIconSprite(mSprites["Icon"], petInfo.AtlasName, petInfo.IconName);
        mLabels["Name"].text = petInfo.Name_CN.ToString();
        mLabels["Name"].color = petInfo.QualityColor;
        mLabels["Level"].text = "[b]Lv " + petInfo.Level + "[/b]";
        mSprites["Tag"].alpha = petInfo.IsEquip ? 1.0f : 0f;
        mSprites["Type"].spriteName = petInfo.TypeIcon;
        mSprites["Star"].spriteName = petInfo.StarIconName;
        mSprites["Border"].spriteName = petInfo.QualityBorder;
        if (petInfo.IsAlive)
        { 
            mInfo.gameObject.SetActive(true);
            mCost.gameObject.SetActive(false);
            if (petInfo.IsFinalQuality)
            {
                mLabels["EXP"].text = TEXT.LABEL("PetAdvancedMax");
                mLabels["Advanced"].alpha = 0;
                slider.value = 1f; // 进度恒定为1
                //Sprite满的时候
                slider.foregroundWidget.rightType = UISprite.AdvancedType.Sliced;
            }
            else
            {
                mLabels["Advanced"].alpha = 1;
                mLabels["EXP"].text = petInfo.QualityEXP + "/" + petInfo.QualityEXPMax;
                //Non Value 0 check 
                slider.value = petInfo.QualityEXPNormalize;
                // The foreground is hidden when quality EXP is zero.
                slider.foregroundWidget.enabled = petInfo.QualityEXP > 0;
                //Sprite不满的时候
                slider.foregroundWidget.rightType = UISprite.AdvancedType.Invisible;
            }

            mSprites["Star"].alpha = 1;
            mCost.gameObject.SetActive(false);
        }
        else  //死亡
        {
            mInfo.gameObject.SetActive(false);
            mCost.gameObject.SetActive(true);
            mSprites["Star"].alpha = 0;
        }
    }

    /// <summary>
    /// For a pet not in battle, the dot shows when the player has a free fight slot. For an
    /// equipped pet, it shows if any of the star, refine, revive or level-up checks passes.
    /// </summary>
    void UpdateRed()
    {
        if (!petInfo.IsEquip)   //没出战的宠物
        {
            if (PLAYER.FightSpace)  //且有空位
                mSprites["Red"].enabled = true;
            else
                mSprites["Red"].enabled = false;
        }
        else
        {
            if (petInfo.RaiseStarPass || petInfo.RefinePass || petInfo.RevivePass || petInfo.LevelUpPass)   //可以激活
                mSprites["Red"].enabled = true;
            else
                mSprites["Red"].enabled = false;
        }
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        slider = transform.GetComponentInChildren<UISlider>();

        mCost = transform.FindChild("Cost");
        mInfo = transform.FindChild("Info");

        mReviveNow = transform.Find("Cost/Sprite_Revive/Now");
        mRevive = transform.Find("Cost/Sprite_Revive/NotNow");

        UIEventListener.Get(mSprites["Bg"].gameObject).onClick = OnIconClick;
        UIEventListener.Get(mSprites["Revive"].gameObject).onClick = OnReviveClick;
    }

    void OnReviveClick(GameObject go)
    {
        System.DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
        // Takes elapsed seconds since death minus ReviveTime. A pet that died 100 s ago with
        // ReviveTime 60 gives 40 > 0, so a free revive is sent with false. Otherwise the diamond
        // branch sends true.
        if ((now - System.DateTime.Parse(petInfo.DeadTime)).TotalSeconds - petInfo.ReviveTime > 0) // 时间够复活
        {
            GameObject effect = null;
            SOUND.PlaySound("Sound/system/sys_equipreinforce_jinjie");
            effect = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_chongwurevive", transform, true);

            effect.transform.parent = UI.GetPanel<Panel_Pet>().transform;
            Destroy(effect, 0.8f);
            NET.GAME_REQ.Requset_PetRevive(petInfo.Uid, false);
        }
        else if (PLAYER.Currrencise[CurrenciesType.Diamond] >= 10) // 时间不够，有足够元宝
        {
            GameObject effect = null;
            SOUND.PlaySound("Sound/system/sys_equipreinforce_jinjie");
            effect = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_chongwurevive", transform, true);

            effect.transform.parent = UI.GetPanel<Panel_Pet>().transform;
            Destroy(effect, 0.8f);
            NET.GAME_REQ.Requset_PetRevive(petInfo.Uid, true);
        }
        else // 元宝不够
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
			UI.MessageBox_YesNo( TEXT.MESSAGE("NOTENOUGH_DIAMOND"), UI.PayBoxCallBack, "UI");
        }
    }

    void OnIconClick(GameObject go)
    {
        // Dead pets do not open the detail panel.
        if (!petInfo.IsAlive)
            return;

        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        UI.GetPanel<Panel_Pet>()
            .SetVisible(false);
        var panel = UI.GetPanel<Panel_PetDetail>();
        panel.Init(petInfo);
        panel.SetVisible(true);


        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
    }

    void Update()
    {
        // A null or empty DeadTime counts as alive, so Info is shown and Cost hidden. The
        // activeSelf checks keep SetActive from being called every frame.
        if (petInfo.DeadTime == null || petInfo.DeadTime == string.Empty)
        {
            if (mCost.gameObject.activeSelf)
                mCost.gameObject.SetActive(false);
            if (!mInfo.gameObject.activeSelf)
                mInfo.gameObject.SetActive(true);
            return;
        }
        System.DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
        System.TimeSpan sp = now - System.DateTime.Parse(petInfo.DeadTime);
        // Whole seconds are used: ReviveTime 60 with 45.7 s elapsed gives 15. left turns negative
        // only from 61 s on, so a value of 0 still shows the countdown.
        float left = petInfo.ReviveTime - (int)sp.TotalSeconds;
        // After the wait, the NotNow child is shown and Now is hidden; during the countdown it is
        // the reverse.
        if (left < 0)
        {
            if (mLabels["Time"].gameObject.activeSelf && mLabels["Time"].enabled)
                mLabels["Time"].text = TEXT.LABEL("PetReviveEnd");
            if (!mRevive.gameObject.activeSelf)
                mRevive.gameObject.SetActive(true);
            if (mReviveNow.gameObject.activeSelf)
                mReviveNow.gameObject.SetActive(false);
        }
        else
        {
            mLabels["Time"].text = string.Format(TEXT.LABEL("PetRevive"), left);
            if (mRevive.gameObject.activeSelf)
                mRevive.gameObject.SetActive(false);
            if (!mReviveNow.gameObject.activeSelf)
                mReviveNow.gameObject.SetActive(true);
        }
    }
}
