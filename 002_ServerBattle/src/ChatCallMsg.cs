/*
 * Shows one chat line in a list. It renders either a system message or a family-style text
 * message, and a family message may carry a help request encoded as colon-separated fields. Init
 * must run first: it caches the child labels and sprites by name, stores the message, wires the
 * click handlers for the chosen mode, and then picks a text builder by chat type. GetFamilyText
 * stores the parsed help target in fields, and GotoConfirmCB reads them after the player confirms
 * in the dialog opened by OnClickGoToHelp. In non-detail mode a click opens the chat panel on a
 * channel chosen by a verification check.
 */
using UnityEngine;
using DataProperty;
using Util;
using System.Collections.Generic;

public class ChatCallMsg : MonoBehaviour 
{
    private Dictionary<string, Vector3> icoPosList = new Dictionary<string, Vector3>();

    
    public UISprite CampPrefab;

    public UISprite ImagePrefab;

    private Dictionary<string, UILabel> mLabels;

    private Dictionary<string, UISprite> mSprites;

    private YunvaIM.MsgBase mInfo;

    private bool mDetailMode;

    /// <summary>
    /// True only after GetFamilyText parsed a complete help request; while it is false,
    /// OnClickGoToHelp returns without doing anything.
    /// </summary>
    private bool mIsHelp;

    /// <summary>
    /// mMapID, mChannelID, mPosX and mPosY hold fields 1 to 4 of a help message, and they mean
    /// something only while mIsHelp is true.
    /// </summary>
    private int mMapID;
    
    private int mChannelID;

    private float mPosX;

    private float mPosY;

    private UILabel mLabel;

    public YunvaIM.MsgBase Info
    {
        get 
        {
            return mInfo;
        }
    }

    /// <summary>
    /// Reading a dictionary with a missing key throws, so the item needs children named Content,
    /// Title, Help and Camp.
    /// </summary>
    public void Init(YunvaIM.MsgBase info, bool detailMode)
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mInfo = info;
        mDetailMode = detailMode;
        // Cleared here so that only a successful parse in GetFamilyText can turn on the help
        // action.
        mIsHelp = false;
        if (mDetailMode)
        {
            // In detail mode both the content text and the help icon lead to the same help flow.
            UIEventListener.Get(mLabels["Content"].gameObject).onClick = OnClickGoToHelp;
            UIEventListener.Get(mSprites["Help"].gameObject).onClick = OnClickGoToHelp;
        }
        else
        {
            UIEventListener.Get(mLabels["Content"].gameObject).onClick = OnClickBG;
        }
        mLabel = mLabels["Content"];

        // Every chat type other than System goes through the family-style builder.
        if (info.ChatType == DEF_CHAT.Type.System)
        {
            GetSystemText(info);
        }
        else
        {
            GetFamilyText(info);
        }
    }

    /// <summary>
    /// Handles three placeholder tokens: the first is removed, and each of the other two becomes a
    /// localized label followed by "的". For example, "%M01 wins" becomes label + "的" + " wins".
    /// </summary>
    private void GetSystemText(YunvaIM.MsgBase info)
    {
        YunvaIM.TextMsgData Data = info as YunvaIM.TextMsgData;
        mSprites["Camp"].spriteName = string.Empty;
        mLabels["Title"].text = ChatManager.GetTitle_Front(info.ChatType);
        string tResult = Data.text;
        string tValue = "%M00";
        string tValue2 = "%M01";
        string tValue3 = "%M02";
        if (tResult.Contains(tValue))
        {
            tResult = tResult.Replace(tValue, string.Empty);
        }
        if (tResult.Contains(tValue2))
        {
            tResult = tResult.Replace(tValue2, TEXT.LABEL("ZYLM") + "的");
        }
        if (tResult.Contains(tValue3))
        {
            tResult = tResult.Replace(tValue3, TEXT.LABEL("HJWD") + "的");
        }

        // The content label is placed right after the printed title. For example, a title at x=10
        // that prints 60 wide puts the content at x=70 on the same line.
        Vector2 size = NGUIText.CalculatePrintedSize(mLabels["Title"].text);

        mLabels["Content"].text = tResult;
        mLabels["Content"].transform.localPosition = mLabels["Title"].transform.localPosition + new Vector3(size.x, 0.0f, 0f);
    }

    private void GetFamilyText(YunvaIM.MsgBase info)
    {
        YunvaIM.TextMsgData Data = info as YunvaIM.TextMsgData;
        mLabels["Title"].text = ChatManager.GetTitle(info.ChatType);
        // The "dec" text of this table row acts as a marker, and a message counts as a help
        // request only if it contains it.
        DataProperty.Data tFile = DataListManager.inst.GetData("Announce", "family_help");
        string tHelp = tFile.GetString("dec");
        string[] tMsg = Data.text.Split(':');
        int tMapID = 0;
        int tChannelID = 0;
        float tPosX = 0f;
        float tPosY = 0f;
        // The conditions short-circuit, so a message without the marker, with fewer than 5 parts
        // or with any bad number stays plain text. For example, "Text:12:3:10.5:20" gives map 12,
        // channel 3 and position (10.5, 20), and only "Text" is shown; parts after the fifth are
        // ignored.
        bool tIsHelp = Data.text.Contains(tHelp)
            && tMsg.Length >= 5
            && int.TryParse(tMsg[1], out tMapID)
            && int.TryParse(tMsg[2], out tChannelID)
            && float.TryParse(tMsg[3], out tPosX)
            && float.TryParse(tMsg[4], out tPosY);
        if (tIsHelp)
        {
            mIsHelp = true;
            mMapID = tMapID;
            mChannelID = tChannelID;
            mPosX = tPosX;
            mPosY = tPosY;
            // NGUI color markup wraps the first segment in hex color 52483c.
            mLabels["Content"].text = "[52483c]" + tMsg[0] + "[-]";

            mSprites["Help"].gameObject.SetActive(true);
            // The offsets are added to the current positions, so the help icon moves down 14, the
            // content sits at the icon plus (51, 10), and the title moves down 12.
            mSprites["Help"].transform.localPosition = mSprites["Help"].transform.localPosition + new Vector3(0f, -14f, 0);
            mLabels["Content"].transform.localPosition = mSprites["Help"].transform.localPosition + new Vector3(51f, 10f, 0f);
            mLabels["Title"].transform.localPosition = mLabels["Title"].transform.localPosition + new Vector3(0f, -12f, 0);
        }
        else
        {           
            mLabels["Content"].text = Data.text;
            Vector2 size = NGUIText.CalculatePrintedSize(mLabels["Title"].text);

            mSprites["Help"].gameObject.SetActive(false);
            mLabels["Content"].transform.localPosition = mLabels["Title"].transform.localPosition + new Vector3(size.x, 0f, 0);
        } 

        mSprites["Camp"].spriteName = string.Empty;
        // Needs a sibling named TimeStamp under the parent, and writes the receive time there in
        // 24-hour HH:mm form.
        transform.parent.Find("TimeStamp").GetComponent<UILabel>().text = info.RecTime.ToString("HH:mm");      
    }

    private void OnClickGoToHelp(GameObject go)
    {
        // The guards run in order. With no help data, or when the sender's nickname equals the
        // current player's name, nothing happens. Inside a dungeon the player gets a floating
        // notice. A normal-rank family title gets a limit notice. Only after all three checks does
        // the confirmation box open with GotoConfirmCB as its callback.
        if (!mIsHelp || mInfo.playerInfo.NickName == PLAYER.CurrentActorInfo.name)
        {
            return;
        }
        if (PLAYER.IsInDungeon)
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilyHelpInDungeon"));
            return;
        }
        if (FamilyManager.Inst.RealTimeTitle == DEF_FAMILY.TitleNormal
            || FamilyManager.Inst.RealTimeTitle == (int)FamilyMemberInfo.Type.Normal)
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilyHelpLimit"));
            return;
        }
        string tMsg = TEXT.MESSAGE("ConfirmGoToHelp");
        UI.MessageBoxInfo1(tMsg,"MESSAGE_YES","MESSAGE_NO", false, "UI_Overstory", GotoConfirmCB, null);
    }

    private void GotoConfirmCB(bool isYes)
    {
        if (isYes)
        {
            // SetInfo comes before GoToHelp so the trip uses this message's parsed target, and
            // then the chat panel is hidden.
            FamilyManager.Inst.Help.SetInfo(mMapID, mChannelID, mPosX, mPosY);
            FamilyManager.Inst.Help.GoToHelp();
            UI.GetPanel<Panel_ChatAbove>().SetVisible(false);
        }
    }

    private string CampIcon1 = "camp1";

    private string CampIcon2 = "camp2";

    private string HelpIcon = "help_me";

    void OnClickBG(GameObject go)
    {
        Panel_ChatAbove tPanel = UI.GetPanel<Panel_ChatAbove>();
        // tResult is true when verification for faction chat fails; that case opens the All
        // channel, and otherwise the Camp channel opens.
        bool tResult = !Verification.Verify(SystemFuncID.FACTION_CHAT, PLAYER.CurrentActor, null);
        if (tResult)
        {
            tPanel.Show(true, DEF_CHAT.Type.All);
        }
        else
        {
            tPanel.Show(true, DEF_CHAT.Type.Camp);
        }


    }

}
