/*
 * Shows one camp totem's energy filling state and lets the player fill it with materials. Four tab
 * toggles each pick a totem from CampManager.CurCamp.totemList through Init and then redraw with
 * OnInvalidate. OnInvalidate rebuilds the current and next-level property labels, the
 * required-material grid, the four energy slots and the fill button's state from the chosen
 * CampTotem. The fill button either opens Panel_GetMaterialNew for the first material the player
 * lacks or calls campTotem.Charge, and OnEnergy plays an effect and redraws. Init has to be called
 * before the panel opens, because OnOpen uses tabIndex and OnInvalidate uses campTotem.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_CampEnergy : IPanel
{
    Dictionary<string, UILabel> mLabels = null;
    Dictionary<string, UISprite> mSprites = null;
    Transform materialRoot;
    CampTotem campTotem;
    /// <summary>
    /// Collected in child order under TabGroup, so togAry[tabIndex] has to match the order of the
    /// ShowPage handlers.
    /// </summary>
    UIToggle[] togAry;
    int tabIndex;
    GameObject detailPanel;

    /// <summary>
    /// Static, so it is shared by every instance; its Done callback runs after each fill request.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    /// <summary>
    /// Only stores the totem and tab; nothing is drawn until OnOpen or OnInvalidate runs.
    /// </summary>
    public void Init(CampTotem campTotem, int index)
    {
        this.tabIndex = index;
        this.campTotem = campTotem;
    }

    /// <summary>
    /// Sprites named TabRedDot plus index must exist for any index passed in.
    /// </summary>
    public void SetRed(int index, bool enable)
    {
        mSprites["TabRedDot" + index].enabled = enable;
    }

    /// <summary>
    /// Toggle callback: UIToggle.current is the toggle that fired. The tab's plain label is hidden
    /// while it is selected, and only selecting, not deselecting, loads totem 0 and redraws.
    /// </summary>
    public void ShowPage1()
    {
        mLabels["Tab1"].enabled = !UIToggle.current.value;
        if (UIToggle.current.value)
        {
            Init(CampManager.CurCamp.totemList[0],0);
            OnInvalidate();
        }
    }

    public void ShowPage2()
    {
        mLabels["Tab2"].enabled = !UIToggle.current.value;
        if (UIToggle.current.value)
        {
            Init(CampManager.CurCamp.totemList[1],1);
            OnInvalidate();
        }
    }

    public void ShowPage3()
    {
        mLabels["Tab3"].enabled = !UIToggle.current.value;
        if (UIToggle.current.value)
        {
            Init(CampManager.CurCamp.totemList[2], 2);
            OnInvalidate();
        }
    }

    public void ShowPage4()
    {
        mLabels["Tab4"].enabled = !UIToggle.current.value;
        if (UIToggle.current.value)
        {
            Init(CampManager.CurCamp.totemList[3], 3);
            OnInvalidate();
        }
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_CampEnergy>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        materialRoot = transform.Find("MaterialGrid");
        detailPanel = transform.Find("DetailPanel").gameObject;
        togAry = transform.Find("TabGroup").GetComponentsInChildren<UIToggle>();

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["Energy"].gameObject).onClick = OnClickEnergy;

        UIEventListener.Get(mSprites["Info"].gameObject).onClick = OnInfoClick;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseHelp;
        detailPanel.SetActive(false);

        // Slots Energy1 to Energy4 all share one handler, which only shows a tip; OnInvalidate
        // turns off the colliders of the filled slots, so only locked slots respond.
        for (int i = 1; i < 5; i++)
        {
            UIEventListener.Get(mSprites["Energy" + i].gameObject).onClick = OnClickEnergyItem;
        }
    }

    protected override void OnOpen()
    {
        // Setting the toggle can itself fire the matching ShowPage handler, and the explicit
        // redraw also covers the case where that toggle was already on.
        togAry[tabIndex].value = true;
        OnInvalidate();
    }

    void OnInfoClick(GameObject go)
    {
        detailPanel.SetActive(true);
        mLabels["DetailTitle"].text = TEXT.LABEL(5223);
        mLabels["Detail"].text = TEXT.LABEL(5224);
    }

    void OnCloseHelp(GameObject go)
    {
        detailPanel.SetActive(false);
    }

    void UpdateRedDot()
    {
    }

    protected override void OnInvalidate()
    {
        mSprites["Icon"].spriteName = campTotem.IconName;
        mLabels["Name"].text =  campTotem.Name;
        mLabels["EnergyCnt"].text = string.Format(TEXT.LABEL("FillingCount"), campTotem.EnergyCnt);
        int index = 1;
        // Fills Prop1, Prop2 and so on in dictionary order; the labels exist for slots 1 to 4, and
        // the loop after this hides the slots left over.
        foreach (var info in campTotem.PropDic)
        {
            mLabels["Prop" + index].enabled = true;
            mLabels["Prop" + index].text = PLAYER.PROP_Orange +info.Key+ " : [-]" +PLAYER.PROP_Yellow+ info.Value+"[-]";
            index++;
        }
        for (int i = index; i < 5; i++)
        {
            mLabels["Prop" + i].enabled = false;
        }

        // Once the totem is fully filled, the next-level bonus lines are hidden and the "Over"
        // sprite is shown instead.
        if (campTotem.EnergyOver)
        {
            mLabels["Msg"].enabled = false;
            for (int i = 1; i < 5; i++)
            {
                mLabels["TProp" + i].enabled = false;
            }
            mSprites["Over"].enabled = true;
        }
        else
        {
            mLabels["Msg"].enabled = true;
            index = 1;
            foreach (var info in campTotem.PropAddiDic)
            {
                mLabels["TProp" + index].enabled = true;
                mLabels["TProp" + index].text = PLAYER.PROP_Brown + info.Key + " : [-]" + PLAYER.PROP_Green + "+" + info.Value + "[-]";
                index++;
            }
            for (int i = index; i < 5; i++)
            {
                mLabels["TProp" + i].enabled = false;
            }
        }



        ClearGrid();
        // The material grid is emptied and rebuilt on every redraw, each item showing the amount
        // owned against the amount needed.
        foreach (var material in campTotem.NeedMaterial)
        {
            ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(materialRoot.transform);
            item.inPackage = false;
            item.Init(material);
            item.SetCount(material.CurrentCount, material.CombineNeedCnt);
        }
        materialRoot.GetComponent<UIGrid>().Reposition();

        index = 1;
        // The first expCnt.Count slots are drawn as filled, and index is left one past the last of
        // them for the locked-slot loop below.
        for (; index <= campTotem.expCnt.Count; index++)
        {
            int value = campTotem.expCnt[index - 1];
            mSprites["Energy" + index + "Fg"].enabled = true;
            // Fill fraction is value over EXPMaxCnt; if EXPMaxCnt were 50, a value of 25 would
            // draw half full. A full slot shows the MaxText label instead of a number.
            mSprites["Energy" + index + "Fg"].fillAmount = (float)value / (float)CampManager.EXPMaxCnt;
            mLabels["Energy" + index + "Cnt"].enabled = true;
            mLabels["Energy" + index + "Cnt"].text = value == CampManager.EXPMaxCnt ? string.Empty : value.ToString();
            if (value == CampManager.EXPMaxCnt)
            {
                mLabels["Energy" + index + "Cnt"].text = TEXT.LABEL("MaxText");
                mSprites["Energy" + index + "Lock"].enabled = false;
            }
            else
            {
                mSprites["Energy" + index + "Lock"].enabled = false;
            }
            mSprites["Energy" + index].collider.enabled = false;
        }

        // The remaining slots up to 4 are drawn locked, with a collider so that tapping them shows
        // the tip.
        for (int i = index; i < 5; i++)
        {
            mSprites["Energy" + i].collider.enabled = true;
            mSprites["Energy" + i + "Fg"].fillAmount = 0;
            mSprites["Energy" + i + "Fg"].enabled = false;
            mLabels["Energy" + i + "Cnt"].enabled =false;
            mSprites["Energy" + i + "Lock"].spriteName = "Lock";
            mSprites["Energy" + i + "Lock"].enabled = true;
        }

        mLabels["Info"].text = string.Format(TEXT.LABEL("FillingTips"), campTotem.RestEnergyCnt);
        // When PLAYER.IsGetMaterialEnable is false the button works only if every material is
        // sufficient; otherwise it always stays clickable, and OnClickEnergy sends the player to
        // the material source panel.
        if (PLAYER.IsGetMaterialEnable == false)
        {
            bool allEnough = true;
            foreach (var material in campTotem.NeedMaterial)
            {
                if (material.CurrentCount < material.CombineNeedCnt)
                {
                    allEnough = false;
                }
            }
            mSprites["Energy"].collider.enabled = allEnough;
            mSprites["Energy"].spriteName = allEnough == false ? "btn_new_gray" : "itembg1";
            mLabels["Energy"].effectColor = allEnough == false ? COLOR.EffColor_Gray : COLOR.EffColor_Red;
        }
        else
        {
            mSprites["Energy"].collider.enabled = true;
            mSprites["Energy"].spriteName = "itembg1";
            mLabels["Energy"].effectColor = COLOR.EffColor_Red;
        }
        UpdateRedDot();
    }

    void ClearGrid()
    {
        while (materialRoot.childCount > 0)
        {
            DestroyImmediate(materialRoot.GetChild(0).gameObject);
        }
    }

    void OnClickClose(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        ClearGrid();
        SetVisible(false);
        UI.SetVisiblePanel<Panel_Camp>(true);
    }

    /// <summary>
    /// Stops at the first material that is short, opens its drop source with this panel set as the
    /// previous panel, and returns without charging.
    /// </summary>
    void OnClickEnergy(GameObject go)
    {
        foreach (var material in campTotem.NeedMaterial)
        {
            if (material.CurrentCount < material.CombineNeedCnt)
            {
                Panel_GetMaterialNew panel = UI.GetPanel<Panel_GetMaterialNew>();
                panel.prevPanel = this;
                panel.Init(material.dropInfo);
                panel.SetVisible(true);
                return;
            }
        }
        campTotem.Charge(OnEnergy);
        // Runs right after the request is sent, without waiting for the server's reply.
        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
    }

    void OnClickEnergyItem(GameObject go)
    {
        UI.FloatingBox(TEXT.MESSAGE("TotemOpenTip"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
    }


    void OnEnergy(Message.Server.Game.Protocol.ZC.PKS_ZC_TOTEM_CHARGED msg)
    {
        SOUND.PlaySound("Sound/system/reward_get");
        GameObject getpropefx = null;
        // Maps the charged count to a slot: Num 0 to 49 gives slot 1 and 150 to 199 gives slot 4;
        // at 200 or more no effect is created.
        int index = msg.Num / 50 + 1;
        if (index <= 4)
        {
            getpropefx = OBJ.CreateObject("Effect/UI/effect/UI_effect/jinengshengji", mSprites["Energy" + index].transform,true);
        }
        // The level-up effect is removed after one second, and the panel is then redrawn from the
        // totem's state.
        Destroy(getpropefx,1f);
        OnInvalidate();
    }

}
