/*
 * Runs the character-select lobby: it shows up to four character slots built from the server's
 * barrack character list, a 3D preview of the selected character, and a start button that asks to
 * enter a zone with that character. mLastSelectCharUID is the shared selection state. OnOpen fills
 * it in InitMulCharInfo, UpdatePreview reads it to rebuild the preview, and SelectTarget, the
 * slots' click callback, changes it and refreshes the preview. OnAwake adds the background effects
 * and, on some screen shapes, moves the side effects and the background. Logout asks for
 * confirmation, then reconnects and loads the Login scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class Panel_Barracks : IPanel
{

    private GameObject m_button_start;
    private GameObject m_button_delete;

    private Transform previewRoot;
    private GameObject m_shadow;
    private int mLastSelectCharUID = 0;
    /// <summary>
    /// Reusable buffer of ten part ids passed to ZooUtil.MakePreviewCharacter; UpdatePreview
    /// rewrites every slot each time, so nothing from an earlier character carries over.
    /// </summary>
    private int[] infoId = new int[10];
    private UIGrid mItemTable;
     protected override void OnAwake()
     {
        UI.AddPanel(this);

        // 粒子效果
        GameObject biEffect = UI.AddEffect(transform, "Eff_Xuanren_beijing", string.Empty);
        biEffect.transform.localScale = new Vector3(40f, 40f, 1f);

        m_button_start = transform.FindChild("Btn_Start").gameObject;
        UIEventListener.Get(m_button_start).onClick += OnClick_GameStart;
        // Stays hidden until UpdatePreview finds a selected UID greater than zero.
        m_button_start.SetActive(false);

        previewRoot = transform.FindChild("preview_root");
        m_shadow = transform.FindChild("Texture_Shadow").gameObject;

        mItemTable = transform.FindChild("ItemGrid").GetComponent<UIGrid>();

        Vector2 screenSize = UIAdapterUtil.GetFullScreenSize();
        // The edge effects are only repositioned when the screen is no taller than the manual
        // height and its width differs from the design width; otherwise their authored positions
        // stay.
        if (screenSize.y <= UIAdapterUtil.GetManualHeight()
            && screenSize.x != UIAdapterUtil.designWidth)
        {
            Transform effLeftTrans = transform.Find("EffNode/left");
            Vector2 vec2 = effLeftTrans.localPosition;
            float percent = 120f / UIAdapterUtil.designWidth;
            // Keeps the left effect inset by the same fraction of width that 120 units is of the
            // design width. For example, with a design width of 1000 and a screen width of 2000,
            // percent is 0.12 and x = -1000 + 240 = -760.
            vec2.x = -screenSize.x / 2f + percent * screenSize.x;
            effLeftTrans.localPosition = vec2;

            Transform effRightTrans = transform.Find("EffNode/right");
            vec2 = effRightTrans.localPosition;
            percent = 110f / UIAdapterUtil.designWidth;
            vec2.x = screenSize.x / 2f - percent * screenSize.x;
            effRightTrans.localPosition = vec2;

            // Invoke finds the method by its name string, so renaming DelaySetBgPos silently stops
            // the background shift.
            Invoke("DelaySetBgPos", 0.01f);

            GameObject eefLeftEffect = UI.AddEffect(effLeftTrans, "Eff_Xuanren_huoyan", string.Empty);
            eefLeftEffect.transform.localScale = new Vector3(40f, 40f, 1f);
            GameObject eefRightEffect = UI.AddEffect(effRightTrans, "Eff_Xuanren_huoyan", string.Empty);
            eefRightEffect.transform.localScale = new Vector3(40f, 40f, 1f);

            // In this layout the background effect's own Eff_huoyan_01 child is switched off,
            // leaving the two flames added to the side nodes above.
            for (int i = 0; i < biEffect.transform.childCount; i++)
            {
                if (biEffect.transform.GetChild(i).name == "Eff_huoyan_01")
                {
                    biEffect.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }
    private void DelaySetBgPos()
    {
        // 只有在比较长的情况下才这样做
        UITexture tex = transform.Find("Sprite_Background").GetComponent<UITexture>();
        Vector2 v2 = tex.transform.localPosition;
        // Shifts the background up by a quarter of its height beyond 960; a 1200-high texture gets
        // y = 60.
        v2.y = (tex.height - 960) / 4.0f;
        tex.transform.localPosition = v2;
    }
	 protected override void OnOpen()
     {
		// Pins the logout button 80 units in from the left screen edge and the slot grid 180 units
		// in from the right, keeping their authored y.
		transform.Find("Button_Logout").localPosition = new Vector3(
            -UIAdapterUtil.GetFullScreenSize().x / 2f + 80, transform.Find("Button_Logout").localPosition.y, 0);
		transform.FindChild("ItemGrid").localPosition = new Vector3(
            (UIAdapterUtil.GetFullScreenSize().x / 2f - 180), transform.FindChild("ItemGrid").localPosition.y, 0);
       
        // The order matters: InitMulCharInfo must set mLastSelectCharUID before UpdatePreview
        // reads it.
        InitMulCharInfo();
        UpdatePreview();
        ResetEnvironmentValue();
    }

    private void UpdatePreview()
    {
        // 只有再选中的情况下才操作
        List<Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO> infoList = NET.BARRACK_RES.GetCharacterArray();

        // 旧的先删除
        if (mLastSelectCharUID > 0)
        {
            m_button_start.SetActive(true);
            if (previewRoot != null)
            {
                if (previewRoot.childCount != 0)
                {
                    // The count is captured once; Unity's Destroy only takes effect at the end of
                    // the frame, so GetChild(i) still finds every old child during the loop.
                    for (int i = 0, count = previewRoot.childCount; i < count; i++)
                    {
                        
                        Destroy(previewRoot.GetChild(i).gameObject);
                    }
                }

                // 重新建立UI
                for (int i = 0; i < infoList.Count; i++)
                {
                    Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO c = infoList[i];
                    if (c.uid == mLastSelectCharUID)
                    {
                        // Slots 0–2, 7 and 8 are always zero; the others take the character's
                        // dummy fields. The break after the first UID match means only one model
                        // is built.
                        infoId[0] = 0;
                        infoId[1] = 0;
                        infoId[2] = 0;
                        infoId[3] = c.dummyBLWeapon;
                        infoId[4] = c.dummyBRWeapon;
                        infoId[5] = c.dummyHeadTop;
                        infoId[6] = c.dummyHeadMiddle;
                        infoId[7] = 0;
                        infoId[8] = 0;
                        infoId[9] = c.dummyRoot;
						
                        GameObject moodel = ZooUtil.MakePreviewCharacter(c.jobID, infoId, previewRoot, true);
                        moodel.transform.localScale = new Vector3(260f, 260f, 260f);
                        m_shadow.SetActive(true);
                        break;
                    }
                }
            }
        }
        else
        {
            if (previewRoot != null && previewRoot.childCount != 0)
            {
                for (int i = 0, count = previewRoot.childCount; i < count; i++)
                {
                    Destroy(previewRoot.GetChild(i).gameObject);
                }
            }
            m_button_start.SetActive(false);
            m_shadow.SetActive(false);
        }
    }

    private void OnClick_GameStart(GameObject btn)
    {
        int uid = mLastSelectCharUID;
        // A UID of zero means no character is selected, so no request is sent.
        if (uid > 0)
        {
            NET.BARRACK_REQ.Request_ConnectToZone(1, uid);
        }
    }

    public void OnButton_Logout()
    {
        UI.MessageBox_YesNo(TEXT.MESSAGE("Logout"), MsgBoxCallback, "UI");
    }

    private void MsgBoxCallback(bool isYes)
    {
        if (isYes)
        {
            // On confirm, the network is reconnected before the Login scene is loaded.
            NET.Reconnect();
            Singleton<GameManager>.inst.ChangeScene("Login");
        }
    }

	public void InitMulCharInfo()
	{
		//多角色显示
		int i = 0;
		List<Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO> infoList = NET.BARRACK_RES.GetCharacterArray();

        List<int> showInfo = new List<int>();
        // A remembered UID from PLAYER takes precedence. Otherwise the first character is picked,
        // or 0 when the list is empty, which keeps the start button hidden.
        if (PLAYER.current_character_uid == 0)
        {
            mLastSelectCharUID = infoList.Count > 0 ? infoList[0].uid : 0;
        }
        else
        {
            mLastSelectCharUID = PLAYER.current_character_uid;
        }
        showInfo = infoList.Select<Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO, int>(
                    (Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO p) => { return p.uid; }
                ).ToList();

        showInfo = showInfo.Distinct().ToList();
        int infoCount = showInfo.Count;
        // Exactly four slots are created, named "1" to "4". Characters beyond the fourth get no
        // slot, and slots past the character count are initialised with null as empty entries.
        for (; i < 4; ++i)
        {
            ListItem_CharSelectBtn it = UI.CreateListItem<ListItem_CharSelectBtn>(mItemTable.transform, Vector3.zero);
            it.gameObject.name = ((i + 1).ToString());
            if (i < infoCount)
            {
                if (infoList[i].uid == mLastSelectCharUID)
                {
                    it.OnInit(infoList[i], true, i, SelectTarget, infoList[i].exp);
                }
                else
                {
                    it.OnInit(infoList[i], false, i, SelectTarget, infoList[i].exp);
                }

                it.UID = infoList[i].uid;
            }
            else
            {
                it.OnInit(null, false, i, SelectTarget, 0);
            }
        }

        mItemTable.Reposition();
        showInfo.Clear();
	}

	 private void SelectTarget(int index)
    {
        // Every slot is toggled off except the one whose Index matches. That one is toggled on,
        // and its UID becomes the selection that the preview and the start button use. If no index
        // matches, the selection is left unchanged.
        for (int i = 0; i < mItemTable.transform.childCount; i ++)
        {
            ListItem_CharSelectBtn curChar = mItemTable.transform.GetChild(i).GetComponent<ListItem_CharSelectBtn>();
            if (curChar.Index != index)
            {
                curChar.Toggle(false);
            }
            else
            {
                curChar.Toggle(true);
                mLastSelectCharUID = curChar.UID;
                UpdatePreview();
            }
        }

        mItemTable.Reposition();
    }
	
	public void ResetEnvironmentValue()
    {
        // Re-arms the baptize second-confirmation flag and clears the wedding manager's lover info
        // each time the lobby opens.
        PLAYER.isNeedToShowBaptizeSecondConfirm = true;
        WeddingManager.inst.ResetLoverInfo();
    }
}
