/*
 * Shows one mail entry and routes its clicks to the owning Panel_Email. Init fills the row from an
 * IEmail. Type 0 is a plain message, and both its row and its button open the detail. Other types
 * are reward mails, and their button claims the reward after a bag-space check. Awake finds the
 * child widgets and records their colors, and received entries are dimmed and made unclickable.
 */
using UnityEngine;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;

public class ListItem_Email : MonoBehaviour
{
    Panel_Email myPanel;
    UILabel labelDate;
    UILabel labelDelTime;
    UILabel labelDesc;
    UISprite icon;
    UISprite flag;
    UISprite bg;
    UISprite border;
    UISprite funcBtn;
    public IEmail myInfo;

    /// <summary>
    /// Holds the widgets that are dimmed when the mail is received, filled once in Awake. Add
    /// throws if the same widget is added twice.
    /// </summary>
    Dictionary<UIWidget, Color> colorDic = new Dictionary<UIWidget, Color>();

    /// <summary>
    /// Awake must have run first so that the widget fields are set. Assigning onClick replaces any
    /// earlier handler on that widget.
    /// </summary>
    public void Init(Panel_Email myPanel,IEmail myInfo)
    {
        this.myPanel = myPanel;
        this.myInfo = myInfo;
        // For type 0, the icon comes from the mail's Icon sprite with no count text at 44x44, and
        // both the background and the button open the detail.
        if (myInfo.EmailType == 0)
        {
            icon.spriteName = myInfo.Icon;
            icon.GetComponentInChildren<UILabel>().text = string.Empty;
            icon.MakePixelPerfect();
            icon.SetDimensions(44, 44);
            UIEventListener.Get(bg.gameObject).onClick = OnBgClick;

            funcBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "see_title";
            labelDesc.text = myInfo.Title;
            border.spriteName = "white";

            UIEventListener.Get(funcBtn.gameObject).onClick = OnBgClick;
            labelDelTime.text = string.Empty;
        }
        else
        {
            // For a reward mail, the row shows an item icon with an "x" count such as x3 at 70x70,
            // the reward name and the delete time, and the button claims the reward.
            UI.UpdateItemIconSprite(icon,myInfo.AtlasName, myInfo.IconName);
            icon.MakePixelPerfect();
            icon.GetComponentInChildren<UILabel>().text = "x" + myInfo.Count;
            icon.SetDimensions(70, 70);
            labelDesc.text = myInfo.RewardName;

            funcBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "get_title";
            UIEventListener.Get(funcBtn.gameObject).onClick = OnGetBtnClick;
            border.spriteName = "white";

            labelDelTime.text = myInfo.DelTime;
        }

        labelDate.text = myInfo.SendTime.ToString("yyyy-MM-dd");
        // A received mail gets the gray button with its collider turned off, so the button can no
        // longer be clicked.
        funcBtn.spriteName = myInfo.IsReceive ? "grayBtn" : "green_btn";
        funcBtn.collider.enabled = !myInfo.IsReceive;
        SetWidgetColor(myInfo.IsReceive);
    }

    void OnGetBtnClick(GameObject go)//按钮内要判断背包是否满了
    {
        if (PLAYER.GetPackgeItemCnt() >= PLAYER.PackCntMax)
        {
            UI.FloatingBox(TEXT.MESSAGE("PackFullMap"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        // Type 0 mails are received with Panel_Email.ReceiveResult as the callback; other types
        // are fetched with OnGetAllReward.
        if (myInfo.EmailType == 0)
        {
            myInfo.Receive(myPanel.ReceiveResult);
        }
        else
        {
            myInfo.Get(myPanel.OnGetAllReward);
        }
    }

    /// <summary>
    /// Marks this row as the panel's current item, then requests the mail detail with DetailResult
    /// as the callback.
    /// </summary>
    void OnBgClick(GameObject go)
    {
		SOUND.PlaySound (SOUND_PATH.BtnClick6);
        myPanel.CurItem = this;        
        myInfo.GetDetail(myPanel.DetailResult);
    }
    void Awake()
    {
        icon = transform.Find("Sprite_Icon").GetComponent<UISprite>();
        flag = transform.Find("Sprite_Flag").GetComponent<UISprite>();
        bg = transform.Find("bg").GetComponent<UISprite>();
        labelDate = transform.Find("Label_Date").GetComponent<UILabel>();
        labelDelTime = transform.Find("Label_DelTime").GetComponent<UILabel>();
        labelDesc = transform.Find("Label_Desc").GetComponent<UILabel>();
        border = transform.Find("Sprite_Border").GetComponent<UISprite>();
        funcBtn = transform.Find("Sprite_FuncBtn").GetComponent<UISprite>();
        SaveWidgetColor();
    }

    void SaveWidgetColor()
    {
        colorDic.Add(labelDate, labelDate.color);
        colorDic.Add(labelDelTime, labelDelTime.color);
        colorDic.Add(icon, icon.color);
        colorDic.Add(flag, flag.color);
        colorDic.Add(bg, bg.color);
        colorDic.Add(border, border.color);
    }

    /// <summary>
    /// Only dims, so an unreceived mail keeps its colors. Multiplying by 0.5 also halves alpha, so
    /// alpha is set back to 1: white (1,1,1,1) becomes (0.5,0.5,0.5,1). The bg collider is disabled
    /// as well.
    /// </summary>
    void SetWidgetColor(bool isReceive)
    {
        if (isReceive)
        {
            bg.collider.enabled = false;
            foreach (KeyValuePair<UIWidget, Color> kv in colorDic)
            {
                kv.Key.color *= 0.5f;
                kv.Key.alpha = 1;
            }
        }
    }
}
