/*
 * Shows one equipment card's refine screen: current stats on the left, next refine level's stats
 * on the right, and the gold and two materials that refine needs. Init is the entry point; it
 * fills the left, right and material areas, then sets up the two refine buttons from whether the
 * materials are enough and from PLAYER.IsGetMaterialEnable. InitMaterial stores the gold cost,
 * both material cards and the enough flags that the click handlers later read. A click checks
 * level and gold first, then sends an equip refine request, or opens a material source panel for
 * the first short material.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;
using Share;
using static NET;

public class ListItem_EquipRefine : MonoBehaviour {
    /// <summary>
    /// Filled in Awake from the child widgets under this transform and then looked up by key, so
    /// keys such as "LeftProp1" or "Num2" must exist in the prefab.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    public CardInfo mItems;

    Transform mRightNormal;
    Transform mRightEnd;
    Transform mMaterialItem;
    /// <summary>
    /// Set by Init from InitMaterial; both click handlers use it to choose between sending the
    /// refine request and pointing the player to a missing material.
    /// </summary>
    bool mMaterialEnough;


    /// <summary>
    /// Filled through the out parameter of UpdateMaterialItem; when the player owns none, these
    /// hold cards built from the Card table row.
    /// </summary>
    CardInfo mFirMat;
    CardInfo mSecMat;
    /// <summary>
    /// Gold cost taken from the refine table's "Cost" column in InitMaterial and compared with the
    /// player's gold in CheckMoneyEnough.
    /// </summary>
    int mNeedGold;

    bool material1Enough;
    bool material2Enough;
    /// <summary>
    /// Static, so one guide callback holder is shared by every instance; OnClickRefine invokes its
    /// Done before acting on materials.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    void Awake() {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

		mRightNormal = transform.Find("Right/Normal");
        mRightEnd = transform.Find("Right/End");
        mMaterialItem = transform.Find("Material/Item");

        UIEventListener.Get(transform.FindChild("Sprite_Info").gameObject).onClick = OnClickInfo;
    }

    void OnClickInfo(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6, false, null, 1);

        Panel_Instruction tipPanel = UI.GetPanel<Panel_Instruction>();
        string label = TEXT.LABEL("RefineInstruction");
        string detail = TEXT.LABEL("RefineInstructionDetail");
        tipPanel.SetVisible(true, false, false);
        tipPanel.Init(label, detail);
    }

    /// <summary>
    /// Must run after Awake, since it reads the widget dictionaries and transforms found there;
    /// isCheckCondition makes it run a silent check that can notify Panel_EquipOperation.
    /// </summary>
    public void Init(CardInfo cur, bool isCheckCondition = false) {
        mItems = cur;
        InitLeft();
        InitRight();
        mMaterialEnough = InitMaterial();
        // When IsGetMaterialEnable is false and materials are short, both buttons turn gray and
        // lose their click handlers; otherwise they stay live, so a click can still lead to the
        // material source panel.
        if (PLAYER.IsGetMaterialEnable == false)
        {
            if (!mMaterialEnough)
            {
                mSprites["ReFine"].spriteName = "grayBtn";
                mSprites["SimpleReFine"].spriteName = "grayBtn";
                mSprites["ReFine"].transform.Find("btn").GetComponent<UISprite>().spriteName = "refineTxtGray";
                mSprites["SimpleReFine"].transform.Find("btn").GetComponent<UISprite>().spriteName = "simRefineTxtGray";
                UIEventListener.Get(mSprites["ReFine"].gameObject).onClick = null;
                UIEventListener.Get(mSprites["SimpleReFine"].gameObject).onClick = null;

            }
            else
            {
                mSprites["ReFine"].spriteName = "greenBtn";
                mSprites["SimpleReFine"].spriteName = "orangeBtn";
                mSprites["ReFine"].transform.Find("btn").GetComponent<UISprite>().spriteName = "refineTxt";
                mSprites["SimpleReFine"].transform.Find("btn").GetComponent<UISprite>().spriteName = "simRefineTxt";
                UIEventListener.Get(mSprites["ReFine"].gameObject).onClick = OnClickRefine;
                UIEventListener.Get(mSprites["SimpleReFine"].gameObject).onClick = OnClickSimpleRefine;
            }
        }
        else
        {
            mSprites["ReFine"].spriteName = "greenBtn";
            mSprites["SimpleReFine"].spriteName = "orangeBtn";
            mSprites["ReFine"].transform.Find("btn").GetComponent<UISprite>().spriteName = "refineTxt";
            mSprites["SimpleReFine"].transform.Find("btn").GetComponent<UISprite>().spriteName = "simRefineTxt";
            UIEventListener.Get(mSprites["ReFine"].gameObject).onClick = OnClickRefine;
            UIEventListener.Get(mSprites["SimpleReFine"].gameObject).onClick = OnClickSimpleRefine;
        }

        if (isCheckCondition)
        {
            // The checks run with isMsgBox false so nothing pops up; CheckBeyondLevel and
            // CheckMoneyEnough return true when refine is blocked, so any blocker makes the panel
            // call GetEnoughEquip_Refine.
            if (!mMaterialEnough || CheckBeyondLevel(false) || CheckMoneyEnough(false))
            {
               UI.GetPanel<Panel_EquipOperation>().GetEnoughEquip_Refine();
            }
        }
    }

    void InitLeft() { //左边名称
        
        UI.UpdateItemIconSprite(mSprites["EquipLeft"], mItems.AtlasName, mItems.IconName);
        UpdateIconBg(mItems, mSprites["EquipLeftBG"]);
        mLabels["LeftName"].text = mItems.Name;
        // A name longer than 7 characters is cut to 7 plus "..", for example a 10 character name
        // shows its first 7 characters and "..".
        string sLeftName = mItems.Name;
        if (mItems.Name.Length > 7)
        {
            sLeftName = mItems.Name.Substring(0, 7) + "..";
        }
        // At refine level 0 the label keeps the full name set above; the shortened form is used
        // only with the " +level" suffix.
        if (mItems.RefineLevel > 0)
        {
            mLabels["LeftName"].text = sLeftName + " +" + mItems.RefineLevel;
        }
        mLabels["LeftName"].color = COLOR_CARD.GetQualityColor(mItems.Quality, false, false);
        
		int maxNum = 3;
		int counter = 0;
		// Fills up to maxNum label pairs, one per base property; the loop that follows hides the
		// unused pairs, so two properties leave the third pair hidden.
		foreach (var kvp in mItems.BaseProp) {
			PropInfo p = kvp.Value;
			mLabels["LeftProp" + (counter + 1)].enabled = true;
			mLabels["LeftVal" + (counter + 1)].enabled = true;
			mLabels["LeftProp" + (counter + 1)].text = p.CName +":";
            // With a star ratio the bonus percent follows the value, for example Num 120 and
            // StarRatio 15 show "120+15%".
            if (mItems.StarRatio > 0)
            {
                mLabels["LeftVal" + (counter + 1)].text = p.Num + "+" + mItems.StarRatio + "%";
            }
            else
            {
			mLabels["LeftVal" + (counter + 1)].text = p.Num.ToString();
            }
			counter++;
		}
		for (int i = counter; i < maxNum; i++) {
			mLabels["LeftProp" + (i + 1)].enabled = false;
			mLabels["LeftVal" + (i + 1)].enabled = false;
		}
        mLabels["LeftScore"].text = mItems.PowerScore.ToString();
    }

    void InitRight() {
        int nextLevel = mItems.RefineLevel + 1;
        // The right side shows the End view when the refine table has no row for the next level or
        // the card is already at its max refine level; the Normal view is filled only otherwise.
        if (DataListManager.inst.GetData("EquipRefine", nextLevel) == null || mItems.RefineLevel >= mItems.MaxRefineLevel)
        {
            mRightEnd.gameObject.SetActive(true);
            mRightNormal.gameObject.SetActive(false);
            return;
        }
        else
        {
            mRightEnd.gameObject.SetActive(false);
            mRightNormal.gameObject.SetActive(true);
        }
        UI.UpdateItemIconSprite(mSprites["EquipRight"], mItems.AtlasName, mItems.IconName);
        UpdateIconBg(mItems, mSprites["EquipRightBG"]);
        mLabels["RightName"].text = mItems.Name;
        string sRightName = mItems.Name;
        if (mItems.Name.Length > 7)
        {
            sRightName = mItems.Name.Substring(0, 7) + "..";
        }
        // The name always gets the next level suffix here, for example a card at +2 shows "+3".
        mLabels["RightName"].text = sRightName + " +" + nextLevel;
        mLabels["RightName"].color = COLOR_CARD.GetQualityColor(mItems.Quality, false, false);
		int maxNum = 3;
		int counter = 0;
		// Uses the stats the card would have at the next refine level, so the right side previews
		// the result; the same set feeds the power score below.
		var BaseProp = mItems.GetBaseProp(mItems.RefineLevel + 1);
		foreach (var kvp in BaseProp) {
			PropInfo p = kvp.Value;
			mLabels["RightProp" + (counter + 1)].enabled = true;
			mLabels["RightVal" + (counter + 1)].enabled = true;
			mLabels["RightProp" + (counter + 1)].text = p.CName +":";
            if (mItems.StarRatio > 0)
            {
            mLabels["RightVal" + (counter + 1)].text = COLOR.NGreen + p.Num + COLOR.NEnd + "[937160]" + "+" + mItems.StarRatio + "%[-]";
            }
            else
            {
                mLabels["RightVal" + (counter + 1)].text = COLOR.NGreen + p.Num + COLOR.NEnd;
            }
			counter++;
		}
		for (int i = counter; i < maxNum; i++) {
			mLabels["RightProp" + (i + 1)].enabled = false;
			mLabels["RightVal" + (i + 1)].enabled = false;
		}
        mLabels["RightScore"].text = COLOR.NGreen + mItems.GetPowerScore(BaseProp, mItems.StarRatio, mItems.MountProp) + COLOR.NEnd;
    }

    bool InitMaterial() {
        int nextLevel = mItems.RefineLevel + 1;
        // Uses the same end test as InitRight, so at max level the material area is hidden and
        // false is returned, which makes the buttons gray when IsGetMaterialEnable is false.
        if (DataListManager.inst.GetData("EquipRefine", nextLevel) == null || mItems.RefineLevel >= mItems.MaxRefineLevel)
        {
            mMaterialItem.gameObject.SetActive(false);
            return false;
        }
        mMaterialItem.gameObject.SetActive(true);
        Data data = DataListManager.inst.GetData("EquipRefine", mItems.RefineLevel);
        int cost = data.GetInt("Cost");
        mNeedGold = cost;
        bool fullFill = true;
        mLabels["Num1"].text = cost.ToString();
        mLabels["Num1"].color = COLOR.CostYellowColor;

        // Each call lights up its material row; the result is combined with &=, so the method
        // returns true only if both materials are enough.
        fullFill &= UpdateMaterialItem(data.GetInt("ItemID1"), data.GetInt("Num1"), mLabels["Name2"], mLabels["Num2"], mSprites["Item2"], mSprites["Boder2"], out mFirMat);
        material1Enough = fullFill;
        fullFill &= UpdateMaterialItem(data.GetInt("ItemID2"), data.GetInt("Num2"), mLabels["Name3"], mLabels["Num3"], mSprites["Item3"], mSprites["Boder3"], out mSecMat);
        material2Enough = fullFill;
        return fullFill;
    }

    /// <summary>
    /// Fills one material row and returns whether the player holds at least needNum of itemId; the
    /// card is handed back through matData for the icon click and the material source panel.
    /// </summary>
    bool UpdateMaterialItem(int itemId, int needNum, UILabel labelName, UILabel labelNum, UISprite icon, UISprite boder, out CardInfo matData) {
        string itemName = "";
        CardInfo info = null;
        itemName = DataListManager.inst.GetData("Card", itemId).GetString("ItemName");
        info = PLAYER.GetCardByID(itemId);
        labelName.text = itemName;
        bool bEnough = true;
        if (info != null )
        {
            // The count is shown as have over need, red when short and green otherwise, for
            // example 3 owned of 5 needed gives a red "3/5" and returns false.
            if (info.pileNum < needNum)
            {
                labelNum.text = COLOR.NRed + info.pileNum.ToString() + COLOR.NEnd + "/" + needNum;
                bEnough = false;
            }
            else
            {
                labelNum.text = COLOR.NGreen + info.pileNum.ToString() + COLOR.NEnd + "/" + needNum;
            }
        }
        else
        {
            bEnough = false;
            labelNum.text = COLOR.NRed + "0" + COLOR.NEnd + "/" + needNum;
            // When the player owns none, a card is built from the Card table row so the icon,
            // border and detail panel still have data.
            info = new CardInfo(DataListManager.inst.GetData("Card", itemId));
        }
        UI.UpdateItemIconSprite(icon, info.AtlasName, info.IconName);
        UpdateIconBg(info, boder);
        matData = info;
        UIEventListener.Get(icon.gameObject).onClick = OnClickIcon;
        return bEnough;
    }



    bool CheckBeyondLevel(bool isMsgBox = true)
    {
        bool isBeyond = false;
        // Refine level may not reach the actor's level: an actor at level 30 with a card at +30 is
        // blocked.
        if (mItems.RefineLevel >= PLAYER.CurrentActorInfo.level)
        {
            if (isMsgBox)
            {
                UI.FloatingBox(TEXT.MESSAGE("RefineLevelBeyond"));
            }
            isBeyond = true;
        }
        return isBeyond;
    }

    bool CheckMoneyEnough(bool isMsgBox = true)
    {
        bool isBeyond = false;
        // Returns true when the gold is short, that is when mNeedGold is greater than the player's
        // gold; with isMsgBox set, a yes or no box offers to buy gold through MsgBoxCallback.
        if (mNeedGold > PLAYER.CurrentActorInfo.currencies[CurrenciesType.GOLD])
        {
            if (isMsgBox == true)
            {
                SOUND.PlaySound(SOUND_PATH.BtnClick6, false, null, 1);

                UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_GOLD"),
                                    "MESSAGE_YES", "MESSAGE_NO", MsgBoxCallback);
            }
            isBeyond = true;
        }
        return isBeyond;
    }

    void OnClickRefine(GameObject go)
    {
        // Order matters: the level check and then the gold check each stop the click, so only a
        // card under the level cap with enough gold goes on to the guide callback and the request.
        if (CheckBeyondLevel())
        {
            return;
        }
        if (CheckMoneyEnough())
        {
            return;
        }


        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }
        if (mMaterialEnough) {
            // UI.Wait is turned on and the card is kept in PLAYER.curCard before the request, so
            // the reply has a card to act on; false marks the normal refine, as opposed to the
            // simple refine.
            UI.Wait(true);
            PLAYER.curCard = mItems;
            GAME_REQ.Request_EquipRefine(mItems.uid, false);
        } else {
            CardInfo info = null;
            // Picks the first material that is short; the source panel opens only while the End
            // view is hidden, otherwise a floating message is shown.
            if (!material1Enough)
            {
                info = mFirMat;
            }
            else if (!material2Enough)
            {
                info = mSecMat;
            }
            if (info != null)
            {
                if (!mRightEnd.gameObject.activeSelf)
                {
                    Panel_GetMaterialNew tipPanel = UI.GetPanel<Panel_GetMaterialNew>();
                    tipPanel.prevPanel = NGUITools.FindInParents<IPanel>(gameObject);
                    tipPanel.Init(info.dropInfo);
                    tipPanel.SetVisible(true, false, false);
                }
                else
                {
                    UI.FloatingBox(TEXT.MESSAGE("NoEquipRefine"));
                }
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("NoEquipRefine"));
            }
        }
    }

    void MsgBoxCallback(bool isYes)
    {
        if (isYes == true)
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6, false, null, 1);

            Panel_BuyCoin tipPanel = UI.GetPanel<Panel_BuyCoin>();
            tipPanel.Init();
            tipPanel.SetVisible(true, false, false);
            // Moves the gold purchase panel forward on the z axis.
            tipPanel.transform.localPosition = Vector3.forward * -400f;
        }
    }

    /// <summary>
    /// Same steps as OnClickRefine but passes true to the refine request and does not invoke the
    /// guide callback.
    /// </summary>
    void OnClickSimpleRefine(GameObject go)
    {
        if (CheckBeyondLevel())
        {
            return;
        }
        if (CheckMoneyEnough())
        {
            return;
        }
        if (mMaterialEnough)
        {
            UI.Wait(true);
            PLAYER.curCard = mItems;
            GAME_REQ.Request_EquipRefine(mItems.uid, true);
        }
        else
        {
            CardInfo info = null;
            if (!material1Enough)
            {
                info = mFirMat;
            }
            else if (!material2Enough)
            {
                info = mSecMat;
            }
            if (info != null)
            {
                if (!mRightEnd.gameObject.activeSelf)
                {
                    Panel_GetMaterialNew tipPanel = UI.GetPanel<Panel_GetMaterialNew>();
                    tipPanel.prevPanel = NGUITools.FindInParents<IPanel>(gameObject);
                    tipPanel.Init(info.dropInfo);
                    tipPanel.SetVisible(true, false, false);
                }
                else
                {
                    UI.FloatingBox(TEXT.MESSAGE("NoEquipRefine"));
                }
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("NoEquipRefine"));
            }
        }
    }

    void OnClickIcon(GameObject go) {
        SOUND.PlaySound(SOUND_PATH.BtnClick6, false, null, 1);
        CardInfo curMat = null;
        // The clicked icon's object name picks which stored material card the detail panel shows.
        if(go.name == "Sprite_Item2") {
            curMat = mFirMat;
        }else if(go.name == "Sprite_Item3") {
            curMat = mSecMat;
        }
            Panel_ItemSimpleDetail panel = UI.GetPanel<Panel_ItemSimpleDetail>();
            IPanel parentPanel = NGUITools.FindInParents<IPanel>(gameObject);
        panel.Init(curMat, Panel_ItemSimpleDetail.Mode.Center, true, parentPanel);
            panel.SetVisible(true, false, false);
    }

    void UpdateIconBg(CardInfo info, UISprite sprite) {
        // A null card gets the plain "white" border; otherwise PLAYER.UpdateItemEdge picks the
        // border from the card.
        if (info == null)
        {
            sprite.spriteName = "white";
        }
        else
        {
            PLAYER.UpdateItemEdge(sprite, info);
        }
    }
}
