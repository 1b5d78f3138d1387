/*
 * A row in the list of private chat partners. Awake caches the child widgets and wires the icon
 * background click. Init copies the PersonChat's uid, face, level and online state into the
 * widgets, then assigns this row's methods to the chat's callbacks. Later changes on that
 * PersonChat (focus, known state, online state, time, event count, icon) are pushed to the row
 * through those callbacks. Clicking the row switches the active chatter through ChatManager unless
 * this partner already has focus.
 */
using UnityEngine;
using System;

public class ListItem_Chater : MonoBehaviour
{
    /// <summary>
    /// The arrow sprite names used by SetKnown for a focused partner; the green variant is for a
    /// known partner.
    /// </summary>
    private const string UnknownSelect = "chater_arrow";

    private const string KnownSelect = "chater_arrow_green";

    private const string UnknownUnSelect = "chater_bg";

    private const string KnownUnSelect = "chater_bg_green";

    private PersonChat mChat;

    private UITexture mHudTexture;

    private Transform mTran;

    private UILabel mLevel;

    private UISprite mIconBG;

    private UISprite mArrow;

    private UISprite mIco;

    private Transform mRed;

    private UILabel mRedNum;

    /// <summary>
    /// Set only by SetTime, using DateTime.Parse, which throws on a string it cannot parse.
    /// </summary>
    public DateTime TimeStamp;

    public int Uid;

    void Awake()
    {
        mTran = transform;  
        mHudTexture = transform.FindChild("HeadIcon").GetComponent<UITexture>();
        mLevel = transform.FindChild("Level").GetComponent<UILabel>();
        mRedNum = transform.Find("Red/RedNum").GetComponent<UILabel>();
        mIconBG = transform.FindChild("IconBG").GetComponent<UISprite>();
        mArrow = mIconBG.transform.FindChild("Arrow").GetComponent<UISprite>();
        mRed = transform.Find("Red");
        mIco = transform.FindChild("ico").GetComponent<UISprite>();

        UIEventListener.Get(mIconBG.gameObject).onClick = OnBGClick;
    }

    public void Init(PersonChat chat)
    {
        Uid = chat.Uid;
        // The face texture's y offset depends on whether a face URL is set: 7.59 without one and
        // 0.24 with one. OnSetIcon repeats the same rule.
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(mHudTexture, chat.FaceUrl, chat.Hud);      
        if (string.IsNullOrEmpty(chat.FaceUrl))
        {
            mHudTexture.transform.localPosition = new Vector3(1.9f, 7.59f, 0);
        }
        else
        {
            mHudTexture.transform.localPosition = new Vector3(1.9f, 0.24f, 0);
        }
        if (!chat.IsOnline)
        {
            SetOnLine(false);
        }
        else
        {
            SetOnLine(true);
        }
        // The chat keeps a reference back to this row.
        chat.ChatItem = this;
        mLevel.text = "Lv " + chat.Level;
        // These are assignments, not +=, so they replace any handler set before, and the
        // PersonChat pushes updates only to the row initialized last.
        chat.OnHudFocus = Select;
        chat.OnHudKnow = SetKnown;     
        chat.OnHudOnLine = SetOnLine;
        chat.OnHudSetTime = SetTime;
        chat.OnSetEvent = UpdateEvent;
        chat.OnSetHud = OnSetIcon;
        mChat = chat;
    }

    public void OnBGClick(GameObject obj)
    {
        // Clicking the partner who already has focus does nothing.
        if (mChat.IsFocus)         
        {
            return;
        }
        ChatManager.Inst.ChangeChatter(mChat.Uid);
    }

    public void OnSetIcon()
    {
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(mHudTexture, mChat.FaceUrl, mChat.Hud);
        if (string.IsNullOrEmpty(mChat.FaceUrl))
        {
            mHudTexture.transform.localPosition = new Vector3(1.9f, 7.59f, 0);
        }
        else
        {
            mHudTexture.transform.localPosition = new Vector3(1.9f, 0.24f, 0);
        }
    }

    public void CheckFocus()
    {
        Select(mChat.IsFocus);
    }

    /// <summary>
    /// Focus moves the row to x=75 and no focus to x=67. The y position is kept, and the scale is
    /// 1.338 in both cases.
    /// </summary>
    public void Select(bool enable)
    {
            if (enable)
            {
                mTran.localScale = new Vector3(1.338f, 1.338f, 1.338f);             
                mTran.localPosition = new Vector2(75, mTran.localPosition.y);
            }          
            else
            {
                mTran.localScale = new Vector3(1.338f, 1.338f, 1.338f); ;
                mTran.localPosition = new Vector2(67, mTran.localPosition.y);

            }       
    }

    /// <summary>
    /// The icon sprite depends only on the known flag. The arrow appears only when the partner has
    /// focus, and it is green when the partner is known. The focus state is read at call time, so a
    /// later change of focus does not update the arrow.
    /// </summary>
    public void SetKnown(bool enable)
    {
        if (enable)
        {
            if (mChat.IsFocus)
            {
                mArrow.spriteName = KnownSelect;
                mArrow.enabled = true;
                mIco.spriteName = "chater_friend";
            }
            else
            {
                mArrow.enabled = false;
                mIco.spriteName = "chater_friend";
            }
        }
        else
        {
            if (mChat.IsFocus)
            {
                mArrow.spriteName = UnknownSelect;
                mArrow.enabled = true;
                mIco.spriteName = "chater_nor";
            }
            else
            {
                mArrow.enabled = false;
                mIco.spriteName = "chater_nor";
            }
        }
    }

    /// <summary>
    /// An offline partner's head texture is tinted black and an online one white.
    /// </summary>
    public void SetOnLine(bool enable)
    {
        UIWidget tWidget = mHudTexture.transform.GetComponent<UIWidget>();
        if (enable)
        {
            tWidget.color = Color.white;
        }
        else
        {
            tWidget.color = Color.black;
        }
    }

    /// <summary>
    /// The red badge is hidden at 0 or below. At 1 only the dot shows, because the number label is
    /// disabled. At 2 or more the count is shown, for example "3".
    /// </summary>
    public void UpdateEvent()
    {
        if (mChat.EventNum <= 0)
        {
            mRed.gameObject.SetActive(false);
        }
        else
        {
            mRed.gameObject.SetActive(true);
            if (mChat.EventNum == 1)
            {            
                mRedNum.enabled = false;
            }
            else
            {
                mRedNum.enabled = true;
            }
            mRedNum.text = mChat.EventNum.ToString();
        }
    }

    public void SetTime(string str)
    {
        TimeStamp = DateTime.Parse(str);
    }
}
