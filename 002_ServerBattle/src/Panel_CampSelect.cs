/*
 * Lets the player pick a camp, join one at random, or, once joined, pay to switch to the other
 * camp. Init picks one of three layouts from PLAYER.IsAlreadyJoin and the guide flag, and stores
 * in selCampIdx the camp index (1 or 2) that a later request will send. Button handlers open
 * confirmation boxes whose yes-callbacks call CampManager.CampJoin, Random or ChangeCamp. The
 * server replies arrive in OnSelect or OnChangeCamp, which rebuild Panel_Camp, show a floating
 * tip, swap the gauge-bar icon and hide this panel. The static guide wrappers let guide code hook
 * the join and close actions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static NET;
using Util;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// 玩家未加入阵营之前的阵营选择面板
/// </summary>
public class Panel_CampSelect : IPanel
{
	private Dictionary<string, UILabel> mLabels = null;
	private Dictionary<string, UISprite> mSprites = null;

	private Transform changeGroup;
	private Transform selectGroup;
	private Transform guideNote;

	private UIToggle[] togAry;
	/// <summary>
	/// Camp index sent to the server: -1 until chosen, then 1 (left button, TieWei01) or 2 (right
	/// button, JiaoMeng01).
	/// </summary>
	private int selCampIdx = -1;
    /// <summary>
    /// Static, so every instance shares them: Done is invoked right after a join or random-join
    /// request is confirmed, and Back(1) when the panel is closed; each is called only when
    /// non-null.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    public static GuideCallBackWrapper GuideBackList = new GuideCallBackWrapper();

	/// <summary>
	/// Relies on OnAwake having already filled the element dictionaries and the group transforms.
	/// </summary>
	public void Init(bool isGuide = false)
	{
		mLabels["Detail1"].text = CampManager.campAry[0].Detail;
		mLabels["Detail2"].text = CampManager.campAry[1].Detail;
		mLabels["CampSelect"].text = TEXT.LABEL("CampSelect").Replace("\\n", "\n");

        // Already in a camp: show the change-camp group with its cost, and hide the join buttons
        // and the guide note.
        if (PLAYER.IsAlreadyJoin)
        {
            base.transform.Find("Bg").GetComponent<UISprite>().height = 580;
            base.transform.Find("Bg/Toggle1").GetComponent<UISprite>().height = 510;
            base.transform.Find("Bg/Toggle2").GetComponent<UISprite>().height = 510;

			mLabels["Cost"].text = CampManager.ChangeCost.ToString();
			selectGroup.gameObject.SetActive(false);
			changeGroup.gameObject.SetActive(true);
			guideNote.gameObject.SetActive(false);

			mSprites["selectR"].gameObject.SetActive(false);
			mSprites["selectL"].gameObject.SetActive(false);

			// The target is always the other camp. A CAMP_LIMING player gets selCampIdx 2, the
			// Change button moves to x 175 and the message label to x -175; for any other camp the
			// values and sides swap.
			if (PLAYER.campType == CampType.CAMP_LIMING)
			{
				selCampIdx = 2;
				mSprites["Change"].transform.localPosition = new Vector3(175, -150);
				mLabels["Msg1"].transform.localPosition = new Vector3(-175, -192);
			}
			else
			{
				selCampIdx = 1;
				mSprites["Change"].transform.localPosition = new Vector3(-175, -150);
				mLabels["Msg1"].transform.localPosition = new Vector3(175, -192);
			}
		}
		else if (isGuide)
        {
            base.transform.Find("Bg").GetComponent<UISprite>().height = 600;
            base.transform.Find("Bg/Toggle1").GetComponent<UISprite>().height = 450;
            base.transform.Find("Bg/Toggle2").GetComponent<UISprite>().height = 450;

			selectGroup.gameObject.SetActive(false);
			changeGroup.gameObject.SetActive(false);
			guideNote.gameObject.SetActive(true);
			mSprites["selectR"].gameObject.SetActive(false);
			mSprites["selectL"].gameObject.SetActive(false);
		}
		else
		{
            base.transform.Find("Bg").GetComponent<UISprite>().height = 650;
            base.transform.Find("Bg/Toggle1").GetComponent<UISprite>().height = 510;
            base.transform.Find("Bg/Toggle2").GetComponent<UISprite>().height = 510;
            // Fresh join: show both select buttons and the random-join reward, e.g. a RandomReward
            // of 50 shows "x50".
            mLabels["Reward"].text = "x" + CampManager.RandomReward;
            mSprites["selectR"].gameObject.SetActive(true);
            mSprites["selectL"].gameObject.SetActive(true);
            selectGroup.gameObject.SetActive(true);
            changeGroup.gameObject.SetActive(false);
            guideNote.gameObject.SetActive(false);

        }
    }

	/// <summary>
	/// Reads UIToggle.current, which NGUI sets during a toggle's change callback, and parses the
	/// last character of its object name, so "Toggle2" gives 2. An unchecked toggle leaves
	/// selCampIdx unchanged.
	/// </summary>
	public void SelectCamp()
	{
		if(UIToggle.current.value)
		{
			selCampIdx = ZALVEROUtil.ToInt(UIToggle.current.gameObject.name.Substring(UIToggle.current.gameObject.name.Length-1  , 1));
		}
	}
	protected override void OnAwake()
	{
		UI.AddPanel<Panel_CampSelect>(this);

		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);


		changeGroup = transform.Find("Change");
		selectGroup = transform.Find("bg1");
		guideNote = transform.Find("Note");

		// The named elements must exist in the prefab, because the Dictionary indexer throws
		// KeyNotFoundException on a missing key.
		UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
		UIEventListener.Get(mSprites["Change"].gameObject).onClick = OnClickChange;
		UIEventListener.Get(mSprites["Random"].gameObject).onClick = OnClickRandom;
		UIEventListener.Get(mSprites["selectL"].gameObject).onClick = OnSelectL;
		UIEventListener.Get(mSprites["selectR"].gameObject).onClick = OnSelectR;
    }

	protected override void OnOpen()
	{
		transform.localPosition = new Vector3(0, -22f, 0f);
		UI.GetPanel<Panel_Resources>().SetVisible(true);
	}

	#region Event
	/// <summary>
	/// Hides the resources bar that OnOpen showed, then hides this panel, then notifies the guide
	/// with 1.
	/// </summary>
	void OnClickClose(GameObject go)
	{
		UI.GetPanel<Panel_Resources>().SetVisible(false);		
		SetVisible(false);
		if (GuideBackList.Back != null)
		{
			GuideBackList.Back(1);
		}
	}

	void OnClickChange(GameObject go)
	{
		// Changing camp is refused while in a team, before any cost prompt is shown.
		if (TeamManager.myTeam != null)
		{
			UI.FloatingBox(TEXT.MESSAGE("ChangeCampInTeam"));
			return;
		}
        // During honor battle time an extra warning box comes first. Its yes opens the same cost
        // box as the normal path, so both paths end in MsgBoxCallback.
        if (Singleton<HonorBattleManager>.inst.InBattleTime)
        {      
            string content = TEXT.MESSAGE("HonorChangeCamp");
            UI.MessageBoxInfo1(content, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory",MsgBoxInHonor);
        }
        else
        {
            string content = string.Format(TEXT.MESSAGE("ChangeCampCost"), CampManager.ChangeCost);
            UI.MessageBoxInfo1(content, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MsgBoxCallback);
        }
	}
    private void MsgBoxInHonor(bool isYes)
    {
        if (isYes)
        {
            string content = string.Format(TEXT.MESSAGE("ChangeCampCost"), CampManager.ChangeCost);

            UI.MessageBoxInfo1(content, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MsgBoxCallback);
        }
    }
	void MsgBoxCallback(bool isYes)
	{
		if (isYes)
		{
			// Sends selCampIdx, which Init set to the camp opposite the current one.
			CampManager.ChangeCamp(selCampIdx, OnChangeCamp);
		}
	}

	void OnChangeCamp(PKS_ZC_REPLACE_CAMP msg)
	{
		// On success the new camp drives the Panel_Camp rebuild, the join tip and the actor's
		// stored camp. Each known failure code has its own message, and any other result shows
		// JoinFail.
		if (msg.Result == PKS_ZC_REPLACE_CAMP.RESULT.SUCCESS)
		{
			CampType newCampType = (CampType)msg.CampId;
			ShowPanelCamp(newCampType);
			ShowTip(msg.CampId);
            string Icon = string.Empty;

            // Gauge-bar icon name: "zylm" for CAMP_LIMING, "hjwd" for any other camp.
            if (newCampType == CampType.CAMP_LIMING)
            {
                Icon = "zylm";
            }
            else
            {
                Icon = "hjwd";
            }
			PLAYER.CurrentActorInfo.Camp = newCampType;
			PLAYER.CurrentActor.m_gaugeBar.UpdateCampIcon(Icon);
			SetVisible(false);
		}
		else if (msg.Result == PKS_ZC_REPLACE_CAMP.RESULT.IS_LEADER)
		{
			UI.FloatingBox(TEXT.MESSAGE("CampLeaderCantReplace"));
		}
		else if (msg.Result == PKS_ZC_REPLACE_CAMP.RESULT.NO_DIAMOND)
        {
            UI.MessageBox_YesNo(TEXT.MESSAGE("NOTENOUGH_DIAMOND"), "MESSAGE_YES", "MESSAGE_NO", null, SOUND_PATH.BuyFaild);
		}
		else if (msg.Result == PKS_ZC_REPLACE_CAMP.RESULT.IN_FAMILY)
		{
			UI.FloatingBox(TEXT.MESSAGE("QuitFamilyFir"));
		}
		else
		{
			UI.FloatingBox(TEXT.MESSAGE("JoinFail"));
		}
	}
	/// <summary>
	/// Set on a confirmed random join and cleared by OnSelect, so ShowTip appends the random reward
	/// only for that reply.
	/// </summary>
	private bool mIsRandom = false;
	void OnClickRandom(GameObject go)
	{
		SOUND.PlaySound(SOUND_PATH.BtnClick6);
        UI.MessageBoxInfo1(TEXT.MESSAGE("JoinCampRandom"), "MESSAGE_YES", "MESSAGE_NO", false, "Guide", MsgBoxCallback_SelectdRandom);
	}
    void MsgBoxCallback_SelectdRandom(bool isYes)
    {
        if (isYes)
        {
            // The reply comes back in OnSelect, as for a normal join. The guide is notified right
            // after the request is sent, not after the reply.
            CampManager.Random(OnSelect);
            mIsRandom = true;
            if (GuideDoneList.Done != null)
            {
                GuideDoneList.Done();
            }
        }
    }

	void ShowPanelCamp(CampType campType)
	{
		List<int> list= new List<int>();
		// Needs at least four totems (Count > 3) to copy the first four energy counts; otherwise
		// four zeros are passed, so CampManager.Init always gets four values.
		if (CampManager.CurCamp!=null && CampManager.CurCamp.totemList.Count > 3)
		{
			var totem = CampManager.CurCamp.totemList;
			list.Add(totem[0].EnergyCnt);
			list.Add(totem[1].EnergyCnt);
			list.Add(totem[2].EnergyCnt);
			list.Add(totem[3].EnergyCnt);
		}
		else
		{
			list.Add(0);
			list.Add(0);
			list.Add(0);
			list.Add(0);
		}

		CampManager.Init(campType, list);

		Panel_Camp camp = UI.GetPanel<Panel_Camp>();
		camp.Init (0);
		camp.SetVisible(true);
	}

	void ShowTip(int id)
	{
		// Camp id 1 uses the TieWei label; every other id uses JiaoMeng.
		string camp = string.Empty;

		if (id == 1)
		{
			camp = TEXT.LABEL("TieWei");
		}
		else
		{
			camp = TEXT.LABEL("JiaoMeng");
		}

		string random = string.Empty;
        // For a random join the formatted reward is prefixed with a comma, so JoinSuccess receives
        // the camp label, then ",", then the reward text.
        if (mIsRandom)
        {
            random = string.Format(TEXT.MESSAGE("RandomReward"), CampManager.RandomReward);
            random = "," + random;
        }

		string content = camp + random;


		string tip = string.Format(TEXT.MESSAGE("JoinSuccess"), content);
		UI.FloatingBox(tip);
	}
    /// <summary>
    /// The left button fixes camp 1 before asking; the shared yes-callback then joins whatever
    /// selCampIdx holds.
    /// </summary>
    void OnSelectL(GameObject go)
    {
		selCampIdx = 1;
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        string des = string.Format(TEXT.MESSAGE("JoinCampConfirm"), TEXT.LABEL("TieWei01"));
        UI.MessageBoxInfo1(des, "MESSAGE_YES", "MESSAGE_NO", false, "Guide", MsgBoxCallback_Selectd);
    }
    void MsgBoxCallback_Selectd(bool isYes)
    {
        if (isYes)
        {
            CampManager.CampJoin(selCampIdx, OnSelect);
            if (GuideDoneList.Done != null)
            {
                GuideDoneList.Done();
            }
        }
    }
    void OnSelectR(GameObject go)
    {
		selCampIdx = 2;
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        string des = string.Format(TEXT.MESSAGE("JoinCampConfirm"), TEXT.LABEL("JiaoMeng01"));
        UI.MessageBoxInfo1(des, "MESSAGE_YES", "MESSAGE_NO", false, "Guide", MsgBoxCallback_Selectd);
    }

	/// <summary>
	/// Rejects a join while no camp index has been chosen (still -1).
	/// </summary>
	void OnClickOk(GameObject go)
	{
		if (selCampIdx == -1)
		{
			UI.FloatingBox(TEXT.MESSAGE("SelectCamp"));
			return;
		}

        CampManager.CampJoin(selCampIdx, OnSelect);
        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }
	}

	void MsgBoxCallback1(bool isYes)
	{
		if (isYes)
		{
            CampManager.CampJoin(selCampIdx, OnSelect);            
		}
	}
	/// <summary>
	/// Handles replies to both CampJoin and Random. mIsRandom is cleared whatever the result, so
	/// the next tip omits the reward.
	/// </summary>
	void OnSelect (PKS_ZC_JOININ_CAMP msg)
	{
		if (msg.Result)
		{
			CampType newCampType = (CampType)msg.CampId;
			ShowPanelCamp(newCampType);
			ShowTip(msg.CampId);
            string Icon = string.Empty;

            if (newCampType == CampType.CAMP_LIMING)
            {
                Icon = "zylm";
            }
            else
            {
                Icon = "hjwd";
            }
			PLAYER.CurrentActor.m_gaugeBar.UpdateCampIcon(Icon);
			SetVisible(false);
		}
		else
		{
			UI.FloatingBox(TEXT.MESSAGE("JoinFail"));
		}
		mIsRandom = false;
	}
	#endregion
}
