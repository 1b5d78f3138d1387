/*
 * Confirmation dialog for saving a baptize result. Init stores the card. OK clears the
 * second-confirmation flag if the box is ticked, has the ten-result panel send its request and
 * save its locks, and applies the resulting lock state to the equip operation panel. Both buttons
 * end in Close, which unregisters and destroys the dialog instead of hiding it.
 */
using System;
using System.Collections.Generic;
using Share;
using UnityEngine;

public class Panel_SaveBaptizeResult : IPanel
{
    // Fields
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private UIToggle checkbox;

    private CardInfo cardInfo = null;

    // Methods
    public void Close()
    {
        UI.RemovePanel<Panel_SaveBaptizeResult>(this);
        UnityEngine.Object.Destroy(this.gameObject);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_SaveBaptizeResult>(this);
        this.mLabels = UI.GetUIElement<UILabel>(base.transform);
        this.mSprites = UI.GetUIElement<UISprite>(base.transform);
        this.checkbox = this.mSprites["TickBg"].gameObject.GetComponent<UIToggle>();
        UIEventListener.Get(this.mSprites["OK"].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickOk);
        UIEventListener.Get(this.mSprites["Cancel"].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickCancel);
    }

    public void SaveCheckboxState()
    {
        PLAYER.isNeedToShowBaptizeSecondConfirm = false;
    }

    public void Init(CardInfo card)
    {
        this.cardInfo = card;
    }

    public void OnClickOk(GameObject go)
    {
        if (checkbox.value)
        {
            SaveCheckboxState();
        }

        // Stays -1 when no ten-result panel exists, and in that case the equip panel's locks are
        // left untouched.
        int state = -1;
 
        var panel = UI.GetPanelExist<Panel_BaptizeTenResult>();
        if (panel != null)
        {
            panel.SendTenRequest();
            panel.SaveLocksToPref();
            state = panel.CalLocksState();
        }

        var panel1 = UI.GetPanelExist<Panel_EquipOperation>();
        if(panel1 != null && state != -1)
        {
            // Uses the card set by Init, so Init must be called before OK is pressed.
            panel1.mBaptize.GetComponent<ListItem_EquipBaptize>().SetupLocksFromList(this.cardInfo.SetupLocksFromState(state));
        }
       
        Close();
    }
    public void OnClickCancel(GameObject go)
    {
        Close();
    }
}
