/*
 * Shows a wedding invitation with its date, diamond cost and both names. On send, it checks the
 * player's diamonds and either offers a purchase prompt when they are short, or sends the
 * invitation and closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_WeddingInvitation : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private string invitationCost;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_WeddingInvitation>(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["SendInvitation"].gameObject).onClick = OnClickSendInvitation;
    }

    public void Init(string date, string cost, string name1, string name2)
    {
        // Only the first two ':' parts of the date fill WeddingDateFormat.
        string[] weddingDateSplit = date.Split(':');
        // Keeps the part after the first ':', so "1:50" gives "50"; a cost with no ':' throws
        // here.
        invitationCost = cost.Split(':')[1];

        mLabels["Tip1"].text = string.Format(TEXT.LABEL("InvitationContent"), string.Format(TEXT.LABEL("WeddingDateFormat"), weddingDateSplit[0], weddingDateSplit[1]));
        mLabels["Money"].text = invitationCost;
        mLabels["Name1"].text = name1;
        mLabels["Name2"].text = name2;
    }

    private void Close()
    {
        UI.RemovePanel<Panel_WeddingInvitation>(this);
        GameObject.Destroy(this.gameObject);
    }

    private void OnClickClose(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);

        Close();
    }

    private void OnClickSendInvitation(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);

        // The cost is parsed on each click, so Init must have run first; a non-numeric cost
        // throws.
        if (PLAYER.Currrencise[CurrenciesType.Diamond] < int.Parse(invitationCost))
        {
            UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            return;
        }
        WeddingManager.inst.SendWeddingInvitation();
        Close();
    }
}
