/*
 * A row offering one pet-EXP material card, whose button feeds one card to the pet or, when none
 * are held, opens the material-source panel. Awake caches the child widgets and wires the click
 * and press handlers, plus a ten-at-once button that starts hidden. Each tap on the button raises
 * mClickTime. After three taps, or a press held past 0.8 seconds with more than ten cards,
 * UpdateTenBtnStatus reveals the ten button and calls the notify delegate with the row index.
 * Every feed first rejects a pet that has reached the player's level with a full bar, then sends
 * AddLevelEXP, and OnAddLevelEXP refreshes Panel_PetLevel on the reply.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;


public class ListItem_PetLevelMaterial : MonoBehaviour
{
    /// <summary>
    /// Called with this row's index after each single use and when the ten button first appears.
    /// </summary>
    public delegate void ClickNotify(int index);
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    protected Dictionary<string, UILabel> mLabels;
    protected Dictionary<string, UISprite> mSprites;

    /// <summary>
    /// Counts button taps since the last OnResetClickTime; three or more unlock the ten button.
    /// </summary>
    private int mClickTime;
    public int Index { get { return mIndex; } }
    private int mIndex;
    Share.CardInfo mCardInfo;
    ClickNotify mClickNotify;
    public Share.CardInfo Info
    {
        get { return mCardInfo; }
    }
    private PetInfoNew petInfo;

    bool isPressed;      //按钮是否按下
    bool isLongPressed;  //按钮是否达到长按
    /// <summary>
    /// Holds the Time.time when the press began or the last long-press step fired; -1 means idle.
    /// </summary>
    float lastTime = -1; //长按开始时间
    public void Init(PetInfoNew petInfo, Share.CardInfo cardInfo, int index, ClickNotify notify)
    {
        mCardInfo = cardInfo;
        this.petInfo = petInfo;
        mIndex = index;
        mClickNotify = notify;

        Refresh();
        UpdateTenBtnStatus();
    }

    /// <summary>
    /// Passing false hides the ten button directly, so the notify delegate is not called during a
    /// reset.
    /// </summary>
    public void OnResetClickTime()
    {
        mClickTime = 0;

        isPressed = false;
        lastTime = -1;
        isLongPressed = false;
        UpdateTenBtnStatus(false);
    }
    public void Refresh()
    {
        UI.UpdateItemIconSprite(mSprites["Icon"],mCardInfo.AtlasName,mCardInfo.IconName);
        if (null == mCardInfo)
        {
            mSprites["Border"].spriteName = "white";
        }
        else
        {
            PLAYER.UpdateItemEdge(mSprites["Border"], mCardInfo);
        }

        mLabels["Name"].text = mCardInfo.ItemName;
        mLabels["Name"].color = COLOR_CARD.GetQualityColor(mCardInfo.Quality); ;
        // A count of zero or less shows an empty label rather than "x0".
        mLabels["Count"].text = (mCardInfo.CurrentCount <= 0)?string.Empty:"x"+mCardInfo.CurrentCount.ToString();
        string desc = string.Format(TEXT.LABEL("PetEXP"), mCardInfo.Info.GetInt("PetEXP"));
        mLabels["Detail"].text = desc;

        // With stock the button reads as use with a green effect, and without it reads as obtain
        // with an orange one, matching the two branches of OnFuncClick.
        if (mCardInfo.CurrentCount > 0)
        {
            mSprites["FuncTxt1"].enabled = true;
            mSprites["FuncTxt2"].enabled = false;
            mSprites["Func"].spriteName = "useBtn";
            mLabels["Func"].effectColor = COLOR.EffColor_Green;
        }
        else
        {
            mSprites["FuncTxt1"].enabled = false;
            mSprites["FuncTxt2"].enabled = true;
            mSprites["Func"].spriteName = "obtainBtn";
            mLabels["Func"].effectColor = COLOR.EffColor_Orange;
        }
    }

    void OnFuncPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            // With no cards, a press never starts tracking, so no long press can follow.
            if (mCardInfo.CurrentCount <= 0)
                return;

            float currentTime = Time.time;
            this.isPressed = true;
            lastTime = currentTime;
        }
        else
            this.isPressed = false;
    }

    void Update()
    {
        // Needs more than ten cards, while UpdateTenBtnStatus needs at least ten; with exactly ten
        // cards, a long press never fires.
        if (isPressed && (mCardInfo.CurrentCount > 10))
        {
            // lastTime is reset each time this fires, so a held press repeats every 0.8 seconds;
            // the activeSelf guard shows the button and notifies only once.
            if (Time.time - lastTime > .8f)
            {
                isLongPressed = true;
                UpdateTenBtnStatus();
                lastTime = Time.time;
            }   
        }
    }

    private void SendReq()
    {
        // The pet counts as capped only when its level has reached the player's level and its bar
        // is full.
        if (petInfo.Level >= PLAYER.CurrentActorInfo.level && petInfo.LevelEXP >= petInfo.LevelEXPMAX)
        {
            UI.FloatingBox(TEXT.MESSAGE("PetExpMax"));
        }
        else
        {
            if (petInfo.CheckExpFull(mCardInfo.PetExp))
            {
                SOUND.PlaySound("Sound/system/sys_levelup");
                UI.GetPanel<Panel_PetLevel>().playEff();
            }
            else
            {
                SOUND.PlaySound("Sound/system/sys_equipreinforce_jihuo");
            }
            UI.AddEffect(mSprites["Icon"].transform, "Eff_UI_ChongWu_shengji_fang");
            petInfo.AddLevelEXP(mCardInfo, this.OnAddLevelEXP);
        }
    }

    void UpdateTenBtnStatus(bool enable = true)
    {
        if (!enable)
        {
            mSprites["FuncTen"].gameObject.SetActive(false);
        }
        else
        {
            // Either a third tap or a long press unlocks the button, but only with at least ten
            // cards; mClickNotify fires only when the button goes from hidden to shown.
            if ((mClickTime >= 3 || isLongPressed) && mCardInfo.CurrentCount >= 10)
            {
                if (!mSprites["FuncTen"].gameObject.activeSelf)
                {
                    mSprites["FuncTen"].gameObject.SetActive(true);
                    mClickNotify(mIndex);
                }
            }
            else if(mSprites["FuncTen"].gameObject.activeSelf)
                mSprites["FuncTen"].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Finds how many of the next ten cards fit before the pet's EXP would pass the cap at the
    /// player's level. For example, with pet level 5, player level 7, max 100 and LevelEXP 40,
    /// there are 60 left; if levels 6 and 7 return 120 and 150, the total is 330. A card of 50 EXP
    /// then gives 6, since 7 cards would be 350.
    /// </summary>
    int GetCostMatNum()
    {
        int result = 0;
        int levelExtra = PLAYER.CurrentActorInfo.level - petInfo.Level;
        int levelTotalEXP = 0; 
        int min;
        int max;
        PetInfoNew.GetExpRange(petInfo.Level, out min, out max);
        int currLevelEXP = max - petInfo.LevelEXP;       //当前等级多余的经验

        for (int i = 1; i <= levelExtra; i++)
        {
            // The value returned by GetExpRange is taken as that level's EXP size, and min and max
            // are overwritten on each pass.
            levelTotalEXP += PetInfoNew.GetExpRange(petInfo.Level + i, out min, out max);
        }
        levelTotalEXP += currLevelEXP;

        int addedEXP = 0;
        for (int i = 0; i < 10; i++)
        {
            addedEXP += mCardInfo.PetExp;
            // Stops at the first card that would go past the total, so result is the largest count
            // that stays at or below it; a PetExp of 0 lets all ten through.
            if (addedEXP > levelTotalEXP)
                break;
            result = i + 1;
        }

        return result;
    }

    void OnTenClick(GameObject go)
    {
        if (petInfo.Level >= PLAYER.CurrentActorInfo.level && petInfo.LevelEXP >= petInfo.LevelEXPMAX)
        {
            UI.FloatingBox(TEXT.MESSAGE("PetExpMax"));
        }
        else
        {
            // When fewer than ten fit, the max-EXP message shows and the request below still goes
            // out with costNum cards.
            int costNum = GetCostMatNum();

            if (costNum < 10)
            {
                UI.FloatingBox(TEXT.MESSAGE("PetExpMax"));
            }

            if (petInfo.CheckExpFull(mCardInfo.PetExp * costNum))
            {
                SOUND.PlaySound("Sound/system/sys_levelup");
                UI.GetPanel<Panel_PetLevel>().playEff();
            }
            else
            {
                SOUND.PlaySound("Sound/system/sys_equipreinforce_jihuo");
            }
            
            if (GuideDoneList.Done != null)
            {
                GuideDoneList.Done();
            }

            UI.AddEffect(mSprites["Icon"].transform, "Eff_UI_ChongWu_shengji_fang");
            UI.Wait(true);
            petInfo.AddLevelEXP(this.mCardInfo, this.OnAddLevelEXP, costNum);
        }
    }

    void OnFuncClick(GameObject go)
    {
        //增加新手指引完成的判断条件
        IPanel pan = gameObject.transform.GetComponentInParent<IPanel>();
        // A click made inside the instantiated guide mask sets guideFlg, which skips AddEff for
        // this click.
        if (pan != null && pan.transform.name == "Panel_GuideMask(Clone)")
        {
            UI.GetPanel<Panel_PetLevel>().guideFlg = true;
        }
        // Incremented before the stock check, so taps while in the obtain state also count toward
        // the ten button.
        mClickTime++;

        if (mCardInfo.CurrentCount > 0)
        {
            if (petInfo.Level >= PLAYER.CurrentActorInfo.level && petInfo.LevelEXP >= petInfo.LevelEXPMAX)
            {
                UI.FloatingBox(TEXT.MESSAGE("PetExpMax"));
            }
            else
            {
                if (petInfo.CheckExpFull(mCardInfo.PetExp))
                {
                    SOUND.PlaySound("Sound/system/sys_levelup");
                    UI.GetPanel<Panel_PetLevel>().playEff();
                }
                else
                {
                    SOUND.PlaySound("Sound/system/sys_equipreinforce_jihuo");
                }
                if (GuideDoneList.Done != null)
                {
                    GuideDoneList.Done();
                }
                if (!UI.GetPanel<Panel_PetLevel>().guideFlg)
                {
                    AddEff();
                }

                UI.Wait(true);
                petInfo.AddLevelEXP(this.mCardInfo, this.OnAddLevelEXP);
                // Notifying and re-checking after each single use is what reveals the ten button
                // on the third tap.
                mClickNotify(mIndex);
                UpdateTenBtnStatus();
            }
        }
        else
        {
            Panel_GetMaterialNew matPan = UI.GetPanel<Panel_GetMaterialNew>();
            // The enclosing panel is stored as prevPanel on the material-source panel before it
            // opens.
            matPan.prevPanel = NGUITools.FindInParents<IPanel>(this.gameObject);
            matPan.Init(mCardInfo.dropInfo);
            matPan.SetVisible(true);
        }
    }

    //增加播放特效的方法
    public void AddEff()
    {
        // Also clears guideFlg, so a flag set by a guide click lasts only until the effect is
        // played.
        UI.AddEffect(mSprites["Icon"].transform, "Eff_UI_ChongWu_shengji_fang");
        UI.GetPanel<Panel_PetLevel>().guideFlg = false;
    }

    /// <summary>
    /// Reply handler for every feed request; Panel_PetLevel is refreshed only while it is visible.
    /// </summary>
    public void OnAddLevelEXP(PKS_ZC_PET msg)
    {
        if(UI.GetPanel<Panel_PetLevel>().IsVisible())
        {
            Panel_PetLevel pan = UI.GetPanel<Panel_PetLevel>();
            pan.Invalidate();
        }
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        // Hidden from the start; only UpdateTenBtnStatus shows it again.
        mSprites["FuncTen"].gameObject.SetActive(false);
        UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnFuncClick;
        UIEventListener.Get(mSprites["FuncTen"].gameObject).onClick = OnTenClick;
        UIEventListener.Get(mSprites["Func"].gameObject).onPress = OnFuncPress;
    }
 
}
