/*
 * A team HUD that fills up to three hudGroup rows with the other members, slides the group in and
 * out, and hosts a pop-up menu of friend, equipment, transfer and kick actions. The static IsOpen,
 * IsVisible and curItem are shared state. Widget_TeamItem sets curItem before calling ShowPopMenu,
 * and every menu action reads the member uid from curItem. Awake caches children by path, wires
 * the buttons and subscribes to "OnIPhoneXMask", which OnDestroy unsubscribes. The left inset
 * stored by that handler offsets where Show places the group and the leave button. OnInit opens
 * and fills the HUD, and Rest closes it.
 */
using UnityEngine;
using Message.Server.Game.Protocol.ZC;

public class Widget_Team : MonoBehaviour
{
    Transform hudGroup;
    GameObject popMenu;
    UISprite popBg;
    /// <summary>
    /// The leave button's x as laid out, read once in Awake. Show adds the left inset to it, so
    /// repeated Show calls do not accumulate the offset.
    /// </summary>
    float originX;
    float iphoneXsideLeft;
    float iphoneXsideRight;
    GameObject leaveBtn;
    GameObject friendBtn;
    GameObject equipBtn;
    GameObject transferBtn;
    GameObject kickBtn;
    /// <summary>
    /// The one handle shared by OnTransferCaptain and OnJoinTeam. Starting either replaces the
    /// handle, so OnStopCoroutine stops only the latest one.
    /// </summary>
    Coroutine coroutine;

    public static bool IsOpen;
    public static bool IsVisible;
    public static Widget_TeamItem curItem;

    Vector3[] menuPosList = new Vector3[3] { new Vector3(250.81f, 66.6f, 0f), new Vector3(250.81f, -22.74f, 0f), new Vector3(250.81f, -112.5f, 0f) };//僅用位置區分3個TeamItem

    public void OnInit()
    {
        IsOpen = true;
        gameObject.SetActive(true);
        OnInvalidate();
        Show();
    }

    /// <summary>
    /// A type of 1 takes the adapter's left inset and zeroes the right. Any other value does the
    /// reverse, so at most one side is nonzero. SetPanelPos re-runs Show only while visible, so a
    /// hidden group stays hidden.
    /// </summary>
    void OnIPhoneXMask(object type)
    {
        if ((int)type == 1)
        {
            iphoneXsideLeft = UIAdapterUtil.adapterLeftSize.x;
            iphoneXsideRight = 0;
        }
        else
        {
            iphoneXsideRight = UIAdapterUtil.adapterRightSize.x;
            iphoneXsideLeft = 0;
        }
        SetPanelPos();
    }

    void SetPanelPos()
    {
        if (IsVisible)
            Show();
    }

    /// <summary>
    /// idx must be 0 to 2 to index menuPosList, and curItem must already be set. A captain gets the
    /// 267-high background with transfer and kick shown, while others get the 145-high background
    /// with both hidden.
    /// </summary>
    public void ShowPopMenu(int idx)
    {
        popMenu.SetActive(true);
        popMenu.transform.localPosition = menuPosList[idx];

        if (Friends.GetFriend(curItem.member.uid) != null)
        {
            UILabel label = friendBtn.GetComponentInChildren<UILabel>();
            label.text = TEXT.LABEL("delFriend");
        }
        else
        {
            UILabel label = friendBtn.GetComponentInChildren<UILabel>();
            label.text = TEXT.LABEL("addFriend");
        }

        if (TeamManager.IsCaptain)
        {
            popBg.height = 267;
            transferBtn.SetActive(true);
            kickBtn.SetActive(true);
        }
        else
        {
            popBg.height = 145;
            transferBtn.SetActive(false);
            kickBtn.SetActive(false);
        }
    }

    /// <summary>
    /// While the menu is open, any left click that is not on one of the four menu buttons closes
    /// it, including a click with nothing hovered.
    /// </summary>
    void Update()
    {
        if (popMenu.gameObject.activeSelf && Input.GetMouseButtonDown(0))
        {
            if (!UICamera.hoveredObject || (UICamera.hoveredObject != friendBtn && UICamera.hoveredObject != equipBtn && UICamera.hoveredObject != transferBtn && UICamera.hoveredObject != kickBtn))
            {
                popMenu.SetActive(false);
            }
        }
    }

    public void Rest()
    {
        IsOpen = false;
        gameObject.SetActive(false);
        Hide();
    }

    /// <summary>
    /// True only when the widget and hudGroup are active, the group is not at the hidden x of -350,
    /// and every child row is active. A team with fewer than three other members therefore reports
    /// false, because OnInvalidate deactivates the unused rows.
    /// </summary>
    public bool IsTeamShow()
    {
        bool isOpenPanel = true;
        isOpenPanel &= gameObject.activeSelf;
        isOpenPanel &= hudGroup.gameObject.activeSelf;
        isOpenPanel &= !(hudGroup.transform.localPosition.x == -350);

        for (int i = 0; i < hudGroup.childCount; i++)
        {
            isOpenPanel &= hudGroup.GetChild(i).transform.gameObject.activeSelf;
        }
        return isOpenPanel;
    }

    /// <summary>
    /// Hide and Show both tween the group over 0.3 seconds at y 43. Hide sends it to x -350, and
    /// Show sends it to the left inset.
    /// </summary>
    public void Hide()
    {
        IsVisible = false;
        TweenPosition.Begin(hudGroup.gameObject, 0.3f, new Vector2(-350, 43));
    }

    public void Show()
    {
        IsVisible = true;

        if (leaveBtn != null)
        {
            float x = originX + iphoneXsideLeft;
            leaveBtn.transform.localPosition = new Vector3(x, leaveBtn.transform.localPosition.y, 0);
        }

        TweenPosition.Begin(hudGroup.gameObject, 0.3f, new Vector2(iphoneXsideLeft, 43));
    }

    /// <summary>
    /// With no team, the player panel is told to disable its team part and the rows are left as
    /// they are. Otherwise the local player is skipped and rows fill in order, which assumes
    /// hudGroup has at least three children and there are at most three other members. For example,
    /// a team of three including the player fills rows 0 and 1 and hides row 2.
    /// </summary>
    public void OnInvalidate()
    {
        int idx = 0;

        if (TeamManager.myTeam == null)
        {
            Panel_PlayerInfoSimple playerInfo = UI.GetPanel<Panel_PlayerInfoSimple>();
            playerInfo.DisableTeam();

            return;
        }
        
        foreach (TeamMember item in TeamManager.myTeam.memberList)
        {
            if(item.uid == PLAYER.CurrentActorInfo.uid)
            {
                continue;
            }

            hudGroup.GetChild(idx).gameObject.SetActive(true);
            Widget_TeamItem teamItem = hudGroup.GetChild(idx++).GetComponent<Widget_TeamItem>();
            teamItem.OnInit(item);
        }

        for (int i = idx; i < 3; i++)
        {
            hudGroup.GetChild(i).gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        hudGroup = transform.Find("hudGroup");
        popMenu = transform.Find("PopList").gameObject;
        leaveBtn = transform.Find("leave").gameObject;

        popBg = transform.Find("PopList/Sprite_bg").GetComponent<UISprite>(); ;
        friendBtn = transform.Find("PopList/grid/Sprite_Friend").gameObject;
        equipBtn = transform.Find("PopList/grid/Sprite_Equip").gameObject;
        transferBtn = transform.Find("PopList/grid/Sprite_Transfer").gameObject;
        kickBtn = transform.Find("PopList/grid/Sprite_Kick").gameObject;

        UIEventListener.Get(leaveBtn).onClick = OnLeaveBtnClick;
        UIEventListener.Get(friendBtn).onClick = OnFriendBtnClick;
        UIEventListener.Get(equipBtn).onClick = OnEquipBtnClick;
        UIEventListener.Get(transferBtn).onClick = OnTransferBtnClick;
        UIEventListener.Get(kickBtn).onClick = OnKickBtnClick;

        // The menu starts closed, so Update only reacts after ShowPopMenu opens it.
        popMenu.gameObject.SetActive(false);
        originX = leaveBtn.transform.localPosition.x;

        // Applies the current device orientation once at startup, then follows later changes
        // through the event.
        OnIPhoneXMask(PhoneNativeUtil.GetDeviceOrientation());
        CustomEventSystem.EventManager.AddListener("OnIPhoneXMask", OnIPhoneXMask);
    }

    void OnDestroy()
    {
        CustomEventSystem.EventManager.RemoveListener("OnIPhoneXMask", OnIPhoneXMask);
    }

    #region call back metnods
    /// <summary>
    /// An existing friend leads to a removal confirmation. Otherwise a request is sent if the limit
    /// allows, with the new Friend stored in Friends.curFriend first. The menu closes on every
    /// path.
    /// </summary>
    void OnFriendBtnClick(GameObject go)
    {
        IFriend friend = new Friend(curItem.member.uid);

        if (Friends.GetFriend(curItem.member.uid) != null)
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
            UI.MessageBox_YesNo(TEXT.MESSAGE("DoRemoveFriend"), RemoveConfirm, "UI");
        }
        else
        {
            if (Friends.CanAddFriend)
            {
                Friends.curFriend = friend;
                friend.AddFriend(AddFriendResult);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("FriendFull"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
        }

        popMenu.SetActive(false);
    }

    /// <summary>
    /// The success message is shown as soon as the removal request is sent, without waiting for
    /// RemoveResult.
    /// </summary>
    void RemoveConfirm(bool isYes)
    {
        if(isYes)
        {
            IFriend friend = new Friend(curItem.member.uid);
            friend.Remove(RemoveResult);

            SOUND.PlaySound("Sound/system/pickup");
            UIPanel panelDepth = NGUITools.FindInParents<UIPanel>(gameObject);
            UI.FloatingBox(TEXT.MESSAGE("RemoveFriendSuccess"), panelDepth.depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    void RemoveResult(PKS_ZC_REMOVE_FRIEND msg)
    {
    }

    /// <summary>
    /// A FAILED result only shows a message when the friend list holds more than 50 entries.
    /// Results not handled here show nothing.
    /// </summary>
    public void AddFriendResult(PKS_ZC_ADD_FRIEND msg)
    {
        UIPanel panelDepth = NGUITools.FindInParents<UIPanel>(gameObject);

        if (msg.result == PKS_ZC_ADD_FRIEND.Result.SUCCESS)
        {
            UI.FloatingBox(TEXT.MESSAGE("AddFriendSuccess"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else if (msg.result == PKS_ZC_ADD_FRIEND.Result.FAILED)
        {
            if (Friends.allFriends.Count > 50)
            {
                UI.FloatingBox(TEXT.MESSAGE("FriendFull"),panelDepth.depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
        }
        else if (msg.result == PKS_ZC_ADD_FRIEND.Result.DELETED)
        {
            UI.FloatingBox(TEXT.MESSAGE("CantAddFriendImmed"), panelDepth.depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    void OnEquipBtnClick(GameObject go)
    {
        // The wait state set here is released in DetailResult when the detail message arrives.
        UI.Wait();
        Friends.GetDetail(curItem.member.uid, DetailResult);
        popMenu.SetActive(false);
    }

    void DetailResult(PKS_ZC_PLAYER_DETAIL_INFO msg)
    {
        UI.ReleaseWait();
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        Panel_PlayerDetailInfo detail = UI.GetPanel<Panel_PlayerDetailInfo>();
        IFriend friend = new Friend(msg);
        detail.friend = friend;
        detail.SetVisible(true);
    }

    void OnTransferBtnClick(GameObject go)
    {
        TeamManager.TransferCaptain(curItem.member.uid);
        popMenu.SetActive(false);
    }

    public Coroutine OnTransferCaptain(int applyUid)
    {
        coroutine = StartCoroutine(TeamManager.DoBoxTimer(applyUid, false));
        return coroutine;
    }

    public void OnStopCoroutine()
    {
        StopCoroutine(coroutine);
    }

    public Coroutine OnJoinTeam(int applyUid)
    {
        coroutine = StartCoroutine(TeamManager.DoBoxTimer(applyUid, true));
        return coroutine;
    }

    void OnKickBtnClick(GameObject go)
    {
        TeamManager.KickMember(curItem.member.uid);
        popMenu.SetActive(false);
    }

    /// <summary>
    /// Leaving is refused while the player is in a dungeon, and a floating message explains why.
    /// </summary>
    void OnLeaveBtnClick(GameObject go)
    {
        if (PLAYER.IsInDungeon)
        {
            UI.FloatingBox(TEXT.MESSAGE("CantLeaveTeamInDungeon"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        
        TeamManager.QuitTeam();
    }
    #endregion
}
