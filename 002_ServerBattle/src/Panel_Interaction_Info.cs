/*
 * Runs an NPC dialogue box. It types out TextEmotion lines one character at a time, follows their
 * next_id chain on clicks, and on the last line either closes or shows quest rewards and sends the
 * completion to the server. Bind loads a line and lays out the portrait, the title and up to three
 * function buttons. OnUpdate calls DisplayWords on a timer, and clicks on the Mask sprite go to
 * ShowNext, which either shows the whole line or advances through CheckShowNext and ChangeNext.
 * When a quest finishing at this NPC is found, ChangeNext fills the reward grid and routes the
 * Mask click to OnGetRewardClick; its CheckQuestDone checks package space and commits the camp,
 * branch, treasure or main quest, asking through a Yes/No box when space is short. Bind resets the
 * typing counters, while OnCloseBtnClick clears showTextImmed, the reward grid and the branch and
 * treasure quests.
 */
using System;
using UnityEngine;
using DataProperty;
using System.Collections.Generic;
using System.Collections;

public class Panel_Interaction_Info : Panel_Interaction_NPC_Base
{
	/// <summary>
	/// Child labels keyed by object name, such as InfoLeft, TitleRight or LGetReward; indexing a
	/// name that is not present throws KeyNotFoundException.
	/// </summary>
	private Dictionary<string, UILabel>	mLabels;					// 레이블
	private Dictionary<string, UISprite>	mSprites;					// 스프라이트
	/// <summary>
	/// Text typed so far on the current page; DisplayWords clears it when a new page starts.
	/// </summary>
	private string	mDisplayMsg;
	/// <summary>
	/// Number of mTotalMsg characters already consumed, where an escaped line break consumes two;
	/// HaveShownEnd compares it with mTotalMsg.Length.
	/// </summary>
	private int		mDisplayedCnt;
	/// <summary>
	/// Line on the current page, counted from 1; reaching label.maxLineCount starts a new page.
	/// </summary>
	private int		mCurLineIndex = 1;
	/// <summary>
	/// Characters typed on the current page; line breaks do not add to it.
	/// </summary>
	private int		mCurPageCnt;
	/// <summary>
	/// Time.fixedTime of the last DisplayWords step, used by OnUpdate to pace typing.
	/// </summary>
	private float	mOldTime;
	/// <summary>
	/// Page size limit compared with mCurPageCnt in DisplayWords.
	/// </summary>
	public int		MaxCharactersPerPage = -1;
	/// <summary>
	/// Seconds between typed characters; Bind overwrites it with 0.06.
	/// </summary>
	public float	DisplaySpeed = 0.5f;
	/// <summary>
	/// NPC table row for the bound actor's jobID; its Name is compared with each quest's
	/// complete_trigger.
	/// </summary>
	private Data	mNPCData;
	private Transform mLeft;
	private Transform mRight;
	/// <summary>
	/// Set when ShowNext reveals the whole line, so the next click advances instead; Bind clears
	/// it.
	/// </summary>
	private bool	mShowedFullText;
	/// <summary>
	/// Portrait textures under the Left and Right groups; SetNPCImage writes to the one on the
	/// active side.
	/// </summary>
	private UITexture	LeftTexture;
	private UITexture	RightTexture;

	/// <summary>
	/// Only the value 1 makes StartDelayOpenDungeonMap pick the normal tab; any other value picks
	/// the other tab.
	/// </summary>
	private int		mMapType = 1;	// 던전 이동하기 맵타입  normal:1   elite:2
	/// <summary>
	/// Set by Bind; when true, OnGetRewardClick also opens the dungeon map.
	/// </summary>
	private bool	mMapMode;
	/// <summary>
	/// Map page passed to Panel_DungeonStage.SwitchMap.
	/// </summary>
	private int		mMapPage;
	/// <summary>
	/// Both quest references are assigned from outside this class, and OnCloseBtnClick clears them.
	/// </summary>
	public Quest	curBrunchQuest = null;			// 보조퀘스트
	public Quest	curTreasureQuest = null;		// 보물찾기퀘스트

    /// <summary>
    /// When true, DisplayWords writes the whole text each tick instead of typing it; ChangeNext
    /// sets it for quest completion lines.
    /// </summary>
    private bool showTextImmed = false;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);

		Vector2 v = UI.GetRootPanel().GetLeft();
		Debug.Log(v.x);

		// Background is made twice the full screen width, 268 high, and moved left by half the
		// screen width.
		mSprites["Background"].SetDimensions((int)UIAdapterUtil.GetFullScreenSize().x * 2, 268);
		mSprites["Background"].transform.localPosition = new Vector3(-(int)UIAdapterUtil.GetFullScreenSize().x / 2, mSprites["Background"].transform.localPosition.y, 0);
		// Anchors the panel 639 units right of the root panel's left edge and 200 above its
		// bottom.
		SetShowPosition(new Vector2( UI.GetRootPanel().GetLeft().x + 639 , UI.GetRootPanel().GetBottom().y + 200));
		mDisplayMsg = string.Empty;

		// Left and Right must exist, since Transform.Find returns null and the texture lookups
		// below would then throw.
		mLeft = transform.FindChild("Left");
		mRight = transform.FindChild("Right");
		LeftTexture = mLeft.Find("LeftTexture").GetComponent<UITexture>();
		RightTexture = mRight.Find("RightTexture").GetComponent<UITexture>();

		mLabels["LGetReward"].text = TEXT.LABEL("GetReward");
    }

	/// <summary>
	/// A click while the line is still typing shows the whole line and marks every character
	/// consumed; a click after that, or after typing ends, advances the dialogue.
	/// </summary>
	public void ShowNext(GameObject go)
	{
		// 문자열을 한번에 출력해준다
		if(!mShowedFullText && !HaveShownEnd())
		{
			UILabel label = null;
			if(mLeftMode)
				label = mLabels["InfoLeft"];
			else
				label = mLabels["InfoRight"];
			
			label.text = mTotalMsg;
			mDisplayedCnt = mTotalMsg.Length;
			// This only runs while the flag is false, so it always sets it to true.
			mShowedFullText = !mShowedFullText;
		}
		else
		{
			CheckShowNext();
		}	
	}
	/// <summary>
	/// At the end of the chain (next_id of 0 or less) it passes the current ID again, so ChangeNext
	/// runs its end-of-dialogue checks on the same line; isFir is true only from OnOpen, where
	/// ChangeNext skips rebinding.
	/// </summary>
	private void CheckShowNext(bool isFir = false)
	{
		int next_id = mData.GetInt("next_id");
		if(next_id > 0)
		{
			ChangeNext(next_id, isFir);
		}
		else
		{
			ChangeNext(mData.ID, isFir);
		}
	}

	private void ChangeNext(int next, bool isFir)
	{
		Data data = DataListManager.inst.GetData("TextEmotion", next);
		// The Mask click is reset to ShowNext on every call, so a reward or guide route set for an
		// earlier line does not carry over.
		UIEventListener.Get(mSprites["Mask"].gameObject).onClick = ShowNext;
		// 다음 정보가 없다면
		if(data.GetInt("next_id") <= 0)
		{
            // isok stays true unless a reward or guide step must keep the panel open; when it is
            // true and the text is fully shown, the panel closes instead of rebinding.
            bool isok = true;
            // Treasure quests are looked up by NPC name here, not read from curTreasureQuest.
            Quest trQuest = QuestManager.GetCompleteTreasureQuestByNPCName(mNPCData.Name);
            // Any one match counts: the main, branch or camp build quest is complete, names this
            // NPC in complete_trigger and has CanShow set, or a completed treasure quest belongs
            // to this NPC.
            if ((QuestManager.curMainQuest != null && QuestManager.curMainQuest.IsComplete && mNPCData.Name == QuestManager.curMainQuest.data.GetString("complete_trigger") && QuestManager.curMainQuest.CanShow)
                || (curBrunchQuest != null && curBrunchQuest.IsComplete && mNPCData.Name == curBrunchQuest.data.GetString("complete_trigger") && curBrunchQuest.CanShow)
                || (QuestManager.campBuildQuest != null && QuestManager.campBuildQuest.IsComplete && mNPCData.Name == QuestManager.campBuildQuest.data.GetString("complete_trigger") && QuestManager.campBuildQuest.CanShow)
                || trQuest != null)
            {
                //  퀘스트 완료 대화면 문자열을 한번에 출력해준다
                showTextImmed = true;

                Transform grid = null;
				if(mLeftMode)
					grid = mLeft.Find("RewardGrid");
				else
					grid = mRight.Find("RewardGrid");

                // Rewards come from the main, branch or treasure quest, in that order of priority;
                // a camp build match alone leaves the list null, so no grid is built.
                List<PLAYER.RewardInfo> rewardList = null;
                // curMainQuest may be null here when a branch, camp or treasure quest matched.
                if (QuestManager.curMainQuest != null && mNPCData.Name == QuestManager.curMainQuest.data.GetString("complete_trigger"))
                {
                    rewardList = QuestManager.curMainQuest.RewardList;
                }
                else if (curBrunchQuest != null && mNPCData.Name == curBrunchQuest.data.GetString("complete_trigger"))
                {
                    rewardList = curBrunchQuest.RewardList;
                }
                else if (trQuest != null)
                {
                    rewardList = trQuest.RewardList;
                }
                // The grid is filled only while it is empty, so repeated clicks at the end of the
                // chain do not duplicate items; OnCloseBtnClick empties it.
                if (grid.childCount == 0 && rewardList != null)
                    CreateRewardList(grid, rewardList);

                isok = false;
                // The next Mask click goes to OnGetRewardClick, which commits the quest.
                UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnGetRewardClick;
            }

            else if (QuestManager.curMainQuest != null)
            { // 가이드 던전설정
                string trigger = QuestManager.curMainQuest.data.GetString("complete_trigger");
                var guide = QuestManager.curMainQuest.data.GetString("Guide");

                if (guide != null && guide != string.Empty)
                {
                    if (trigger == mNPC.npcData.Name)
                    {
                        // Guide must hold at least two ':'-separated integers, or int.Parse or the
                        // index throws; here only a first value of 6 changes the click route, and
                        // mQuestComplete uses the second as the dungeon ID.
                        var guideNum = guide.Split(':');
                        int npcAni = int.Parse(guideNum[0]);
                        int dungeonID = int.Parse(guideNum[1]);

                        // 대사 후, 시작 버튼 활성화
                        if (npcAni == 6)
                        {
                            isok = false;
                            UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnGetRewardClick;
                        }
                    }
                }
            }

			// HaveShownEnd still reflects the line bound before this call, because Bind for the
			// next line has not run yet.
			if(HaveShownEnd())
			{
				// 티칭 대사였다면
                if (isok)
				{
					OnCloseBtnClick();
					return;
				}
			}
		}
		// OnOpen passes true, so the line already bound is kept and only the checks above and the
		// sound run.
		if(isFir == false)
		{
			Bind(mNPC, next, mMapMode);
			SetNPCEmotion();
			SetPCEmotion();
		}
		// 사운드 재생
		PlayTextSound();
	}

	/// <summary>
	/// Clears the per-dialogue quest state and rewards before the base class closes the panel.
	/// </summary>
	public override void OnCloseBtnClick()
	{
        curBrunchQuest = null;
        curTreasureQuest = null;
        Transform grid = null;
        if (mLeftMode)
            grid = mLeft.Find("RewardGrid");
        else
            grid = mRight.Find("RewardGrid");
        // DestroyImmediate removes the child at once, so childCount drops on each pass;
        // Object.Destroy is deferred to the end of the frame and would never let this loop end.
        while (grid.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(grid.GetChild(0).gameObject);
        }
        showTextImmed = false;
        base.OnCloseBtnClick();
    }

	void OpenDungeonMap()
	{
		float delay = 0.5f;
		// The coroutine runs on the player actor rather than this panel, so the 0.5 s wait does
		// not depend on this panel's GameObject staying active.
		PLAYER.CurrentActor.StartCoroutine(StartDelayOpenDungeonMap(delay));
	}

	IEnumerator StartDelayOpenDungeonMap(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		bool isNormal = mMapType == 1? true : false;
		Panel_DungeonStage panel = UI.GetPanel<Panel_DungeonStage>();
		panel.SetVisible(true);

		// 기본 설정 Normal
		panel.SwitchTab(isNormal);
		panel.SwitchMap(mMapPage);
	}

	/// <summary>
	/// Counts only ITEM, FASHION and PET rewards, which are the ones checked against package space;
	/// for example ITEM, EQUIP, PET gives 2.
	/// </summary>
	int GetQuestRewardCnt(Quest quest)
	{
		int num = 0;

		foreach (PLAYER.RewardInfo info in quest.RewardList)
		{
			if (info.Type == PLAYER.RewardInfo.RewardType.ITEM || info.Type == PLAYER.RewardInfo.RewardType.FASHION || info.Type == PLAYER.RewardInfo.RewardType.PET)
				num++;
		}
		
		return num;
	}

	/// <summary>
	/// Requires curMainQuest to be non-null. It either completes the main quest at its trigger NPC
	/// or, when Guide starts with 6 at that NPC, enters the guide dungeon.
	/// </summary>
	void mQuestComplete()
	{
		string trigger = QuestManager.curMainQuest.data.GetString("complete_trigger");
		if(QuestManager.curMainQuest.IsComplete && trigger != null && trigger == mNPCData.Name)
		{
			NET.GAME_REQ.QuestComplete(QuestManager.curMainQuest.ID);
		}
		else
		{
			string guideStr = QuestManager.curMainQuest.data.GetString("Guide");
			
			if(guideStr != null && guideStr != string.Empty)
			{
				if(trigger == mNPC.npcData.Name)
				{
					var guideNum = guideStr.Split(':');
					int npcAni = int.Parse(guideNum[0]);
					int dungeonID = int.Parse(guideNum[1]);
					
					if(npcAni == 6)
					{
						// Looks in the normal table first, then the elite one; if neither has the
						// ID, CurDungeonInfo becomes null and the request is still sent.
						DungeonInfo dinfo = null;
						if (PLAYER.TotalNormalDungeonInfo.ContainsKey(dungeonID))
							dinfo = PLAYER.TotalNormalDungeonInfo[dungeonID];
						else if (PLAYER.TotalEliteDungeonInfo.ContainsKey(dungeonID))
							dinfo = PLAYER.TotalEliteDungeonInfo[dungeonID];
						PLAYER.CurDungeonInfo = dinfo;
						PLAYER.IsChallenageNPC = true;
						NET.GAME_REQ.Request_EnterDungeon(dungeonID, PLAYER.CurrentActor.Info.uid, Message.Server.Game.Protocol.CZ.PKS_CZ_ENTER_DUNGEON.DungeonIdType.Dungeon);
					}
				}
			}
		}
	}
    
	void CreateRewardList(Transform grid, List<PLAYER.RewardInfo> rewardList)
	{
		for (int i = 0; i < rewardList.Count; i++)
		{
			ListItem_ItemNew itemp = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero);
			
			if (rewardList[i].Type != PLAYER.RewardInfo.RewardType.EQUIP)
			{
				int itemId = int.Parse(rewardList[i].ID);
				// ID ranges pick the kind: below 1000 is initialised from the plain ID (999 is,
				// 1000 is not); strictly between 40000000 and 50000000 is a pet built from
				// DataInfo; anything else is a card built from DataInfo.
				if(itemId < 1000)
					itemp.Init(itemId, rewardList[i].Num.ToInt(),true);
                else if (itemId > 40000000 && itemId < 50000000)
				{
					Share.PetInfo info = new Share.PetInfo(rewardList[i].DataInfo);
					itemp.inPackage = false;
					itemp.Init(info, rewardList[i].Num.ToInt());
				}
				else
				{
					Share.CardInfo card = new Share.CardInfo(rewardList[i].DataInfo);
					itemp.inPackage = false;
					itemp.Init(card, false, false,true);
				}
			}
			else
			{
				// 아이템 종류가 직업별로 다르기 때문에 해당 직업별로 보여준다.
				rewardList[i].ID = PLAYER.ParseCardIDByJob(rewardList[i].ID);
				// The entry's ID was overwritten in place with the job-specific card ID just
				// above, so the list keeps that ID afterwards.
				Data idata = DataListManager.inst.GetData("Card", int.Parse(rewardList[i].ID));
				Share.CardInfo info = new Share.CardInfo(idata);
				itemp.inPackage = false;
				itemp.Init(info, false, false,true);
			}
		}

		// The grid is laid out once, after all items exist.
		grid.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// The map opens after a 0.5 s delay, while CheckQuestDone runs at once.
	/// </summary>
	private void OnGetRewardClick(GameObject go)
	{
		if (mMapMode)
			OpenDungeonMap();

		CheckQuestDone();
	}

	/// <summary>
	/// Requires curBrunchQuest to be non-null; it sends nothing unless that quest is complete at
	/// this NPC.
	/// </summary>
	void bQuestComplete()
	{
		string trigger = curBrunchQuest.data.GetString("complete_trigger");
		if(curBrunchQuest.IsComplete && 
		   trigger != null && trigger == mNPCData.Name)
		{
			NET.GAME_REQ.QuestComplete(curBrunchQuest.ID);
		}
	}
	void TreasureQuestComplete()
    {
        Quest treasurequest = QuestManager.GetCompleteTreasureQuestByNPCName(mNPCData.Name);
        if (treasurequest != null)
        {
            NET.GAME_REQ.QuestComplete(treasurequest.ID);
        }
    }
	/// <summary>
	/// Checks run in a fixed order. A completed camp build quest is committed without a package
	/// check and closes the panel. A branch quest returns whether it was committed or the player
	/// was asked. The treasure and main checks can both run in one call.
	/// </summary>
	void CheckQuestDone()
	{
		if(QuestManager.campBuildQuest != null)
		{
			string trigger = QuestManager.campBuildQuest.data.GetString("complete_trigger");
			if(QuestManager.campBuildQuest.IsComplete && trigger != null && trigger == mNPCData.Name)
			{
				// isCommit is set before the request is sent.
				QuestManager.campBuildQuest.isCommit = true;
				NET.GAME_REQ.QuestComplete(QuestManager.campBuildQuest.ID);
				OnCloseBtnClick();
				return;
			}
		}

		if (curBrunchQuest != null)
		{
			if (PLAYER.CheckPackageVolume(GetQuestRewardCnt(curBrunchQuest)))
			{
				bQuestComplete();
				OnCloseBtnClick();
			}
			else
			{
				UI.MessageBox_YesNo(TEXT.MESSAGE("PackFullQuest"), "ClearPack", "CommitQuest", B_ClearPackCallback);
			}
			return;
		}

		// This block does not return, so the main quest block below also runs in the same call.
		if (curTreasureQuest != null)
		{
			Quest quest = QuestManager.GetCompleteTreasureQuestByNPCName(mNPCData.Name);
			if (quest != null)
			{
				if (PLAYER.CheckPackageVolume(GetQuestRewardCnt(quest)))
				{
					NET.GAME_REQ.QuestComplete(quest.ID);
					OnCloseBtnClick();
				}
				else
				{
					UI.MessageBox_YesNo(TEXT.MESSAGE("PackFullQuest"), "ClearPack", "CommitQuest", Treasure_ClearPackCallback);
				}
			}
		}
		if (QuestManager.curMainQuest != null)
		{
			if (PLAYER.CheckPackageVolume(GetQuestRewardCnt(QuestManager.curMainQuest)))
			{
				mQuestComplete();
				OnCloseBtnClick();
			}
			else
			{
				UI.MessageBox_YesNo(TEXT.MESSAGE("PackFullQuest"), "ClearPack", "CommitQuest", M_ClearPackCallback);
			}
		}
	}

	/// <summary>
	/// Yes opens the package panel and hides this one without committing; No commits the main quest
	/// despite the full package.
	/// </summary>
	void M_ClearPackCallback(bool isYes)
	{
		if(isYes)
		{
			Panel_PackageNew panel = UI.GetPanel<Panel_PackageNew>();
			
			panel.SetVisible(true);
			
			SetVisible(false);
		}
		else
			mQuestComplete();
	}
	/// <summary>
	/// Same choice as M_ClearPackCallback, but No commits the branch quest.
	/// </summary>
	void B_ClearPackCallback(bool isYes)
	{
		if(isYes)
		{
			Panel_PackageNew panel = UI.GetPanel<Panel_PackageNew>();
			
			panel.SetVisible(true);
			
			SetVisible(false);
		}
		else
			bQuestComplete();
	}
	/// <summary>
	/// Same choice again, but No commits the completed treasure quest found by NPC name.
	/// </summary>
	void Treasure_ClearPackCallback(bool isYes)
	{
		if (isYes)
		{
			Panel_PackageNew panel = UI.GetPanel<Panel_PackageNew>();

			panel.SetVisible(true);

			SetVisible(false);
		}
		else
			TreasureQuestComplete();
	}
	

	private void SetNPCImage(string path)
	{
		if(mLeftMode)
		{
			// If the loaded resource is not a Material, the as-cast gives null.
			LeftTexture.material = Singleton<ResManager>.inst.ResLoad(path, typeof(Material)) as Material;
		}
		else
		{
			RightTexture.material = Singleton<ResManager>.inst.ResLoad(path, typeof(Material)) as Material;
		}
	}


	private void SetTitleName(string name)
	{
		if(mLeftMode)
		{
			mLabels["TitleLeft"].text = name;
		}
		else
		{
			mLabels["TitleRight"].text = name;
		}
	}

	/// <summary>
	/// True once every character of mTotalMsg has been consumed, whether by typing or by ShowNext.
	/// </summary>
	private bool HaveShownEnd()
	{
		bool end = false;
		
		// 다 보여줬으면 리턴
		if(mDisplayedCnt >= mTotalMsg.Length)
		{
			end = true;
		}

		return end;
	}

	/// <summary>
	/// Advances the typewriter by one step per call and plays a sound for each step.
	/// </summary>
	private void DisplayWords()
	{
		// 다 보여줬으면 리턴
		if(mDisplayedCnt >= mTotalMsg.Length)
			return;
		
		UILabel label = null;
		if(mLeftMode)
		{
			label = mLabels["InfoLeft"];		
		}
		else
		{
			label = mLabels["InfoRight"];	
		}

        #region 퀘스트 수락 완료시 문자열 체크

        // This path writes the whole text but leaves mDisplayedCnt unchanged, so ShowNext still
        // treats the line as unfinished until clicked.
        if (showTextImmed)
        {
            label.text = mTotalMsg;
            return;
        }
        #endregion
		// 화면에 보여줄수 있는 글자 갯수를 리셋해준다
		if(mCurPageCnt >= MaxCharactersPerPage
		   || mCurLineIndex >= label.maxLineCount)
		{
			// A new page clears the typed text, so the label shows only the new page.
			mDisplayMsg = string.Empty;
			mCurPageCnt = 0;
			mCurLineIndex = 1;
		}
	
		// The data marks a line break as a backslash followed by n. For example, the characters a,
		// b, backslash, n, c move mDisplayedCnt 0→1→2→4→5 over four ticks and mCurLineIndex from 1
		// to 2.
		string curstr = mTotalMsg.Substring(mDisplayedCnt, 1);
		string nextstr = string.Empty;
		
		// 다음 자리가 있으면 다음 글자까지 붙여서 출력한다
		if(mDisplayedCnt + 2 <= mTotalMsg.Length)
		{
			// Needs two characters left; on the last character nextstr stays empty and the
			// one-character path runs.
			nextstr = mTotalMsg.Substring(mDisplayedCnt, 2);
		}		

		// 줄바꿈일 경우
		if(nextstr == "\\n")
		{
			// A line break advances the line count but not mCurPageCnt.
			mDisplayedCnt += 2;
			mDisplayMsg += nextstr;
			mCurLineIndex ++;
		}
		else
		{
			mDisplayedCnt ++;
			mCurPageCnt ++;
			mDisplayMsg += curstr;
		}
		
		label.text = mDisplayMsg;
		
		PlayWordSound();
	}

	private void ChangeForwardToNPC(Actor npc)
	{
		if(PLAYER.CurrentActor != null)
			PLAYER.CurrentActor.SetForward(PLAYER.CurrentActor.Pos, npc.Pos);
	}

	/// <summary>
	/// Stored for StartDelayOpenDungeonMap, where type 1 means the normal tab.
	/// </summary>
	public void SetDungeonMapInfo(int page, int type)
	{
		mMapPage = page;
		mMapType = type;
	}
	
	/// <summary>
	/// Loads TextEmotion row id, resets typing state, sets the portrait and title, and in left mode
	/// chooses buttons from the NPC's FunctionType and FightID.
	/// </summary>
	public void Bind(Actor npc, int id, bool mapMode = false)
	{	
		Data data = DataListManager.inst.GetData("TextEmotion", id);
		int next = data.GetInt("next_id");
		mNPC = npc;
		mMapMode = mapMode;
		
		GetTextEmotion(id);
		
		if(mLeftMode)
		{
			SetDialogMode(true);
		}
		else
		{
			SetDialogMode(false);
		}

		mDisplayMsg = string.Empty;
		mCurPageCnt = 0;
		mCurLineIndex = 1;
		mDisplayedCnt = 0;
		// Speed is forced to 0.06 s per character on every bind, replacing the 0.5 default.
		DisplaySpeed = 0.06f;
		mShowedFullText = false;
		mNPCData = DataListManager.inst.GetData("NPC", npc.Info.jobID);

		SetTitleName(mNPCData.GetString("NpcName"));
		// With no Icon_B, the portrait is hidden and the left group and title shift to -350 and
		// -250; otherwise the material loads from npc_lihui and both return to their default
		// spots.
		if(string.IsNullOrEmpty(mNPCData.GetString("Icon_B")))
		{
			LeftTexture.gameObject.SetActive(false);
			mLeft.localPosition = new Vector3(-350,0,0);
			mSprites["Title"].transform.localPosition = new Vector3(-250, 55,0);
		}
		else
		{
			LeftTexture.gameObject.SetActive(true);
			SetNPCImage("UI/Texture/npc_lihui/" + mNPCData.GetString("Icon_B"));
			mLeft.localPosition = Vector3.zero;
			mSprites["Title"].transform.localPosition = new Vector3(103, 55,0);
		}
		mLabels["InfoLeft"].text = string.Empty;
		mLabels["InfoRight"].text = string.Empty;

		// Both reward labels start hidden; below, the one on the active side is shown only for a
		// last line (next_id of 0 or less) with an ID above 9999, and the left side also excludes
		// 121003.
		mLabels["LGetReward"].enabled = false;
		mLabels["RGetReward"].enabled = false;

		ChangeForwardToNPC(npc);

		if(mLeftMode)
		{
			// 티칭중이면 버튼 설정 변경
			if(next <= 0 && id > 9999 && id != 121003)
			{
				// 여기에 보상
				mLabels["LGetReward"].enabled = true;
			}

			mSprites["Btn1"].gameObject.SetActive(true);
			mSprites["Btn2"].gameObject.SetActive(true);
			mSprites["Btn3"].gameObject.SetActive(true);
			
			// A FunctionType or FightID of 0 or -7 counts as none. None and none gives 0, function
			// only gives 1, fight only gives 2, and both gives 4, so -99 never survives.
			int	tmpValue = -99;
			// 기능 없음
			if(mNPCData.GetInt("FunctionType") == 0 || mNPCData.GetInt("FunctionType") == -7)
			{
				if(mNPCData.GetInt("FightID") == 0 || mNPCData.GetInt("FightID") == -7)
					tmpValue = 0;
				else
					tmpValue = 2;
			}
			// 기능 있음
			else
			{
				if(mNPCData.GetInt("FightID") == 0 || mNPCData.GetInt("FightID") == -7)
					tmpValue = 1;
				else
					tmpValue = 4;
			}

			// Forces case 0, hiding all buttons, when the main or branch quest completes at this
			// NPC; curMainQuest must be non-null here.
			if(QuestManager.curMainQuest.data.GetString("complete_trigger") == mNPCData.Name 
                || (curBrunchQuest != null && curBrunchQuest.data.GetString("complete_trigger") == mNPCData.Name))
				tmpValue = 0;
			
			switch(tmpValue)
			{
				case 0:
				mSprites["Btn1"].gameObject.SetActive(false);
				mSprites["Btn2"].gameObject.SetActive(false);
				mSprites["Btn3"].gameObject.SetActive(false);
				break;
				
				case 1:
				mSprites["Btn1"].gameObject.SetActive(false);
				mSprites["Btn3"].gameObject.SetActive(false);
				UIEventListener.Get(mSprites["Btn2"].gameObject).onClick = OnClickTrans;
				break;
				
				// 전투
				case 2:
				mSprites["Btn1"].gameObject.SetActive(false);
				mSprites["Btn2"].gameObject.SetActive(false);
				UIEventListener.Get(mSprites["Btn3"].gameObject).onClick = OnClickFight;
				break;
				
				// 전투 및 기능
				case 4:
				mSprites["Btn3"].gameObject.SetActive(false);
				UIEventListener.Get(mSprites["Btn1"].gameObject).onClick = OnClickFight;
				UIEventListener.Get(mSprites["Btn2"].gameObject).onClick = OnClickTrans;
				break;
				
			}
		}
		else
		{
			if(next <= 0 && id > 9999)
			{
				// 여기에 보상
				mLabels["RGetReward"].enabled = true;
			}
		}
		
		// 이동하기 버튼에 이동할 위치 표시
		if(mSprites["Btn2"].gameObject.activeSelf)
		{
			// For example, FunctionType 3 shows the label NPCF3. In right mode Bind leaves the
			// buttons' active state as it was.
			mLabels["Btn2"].text = TEXT.LABEL("NPCF"+ mNPCData.GetInt("FunctionType"));
		}
	}
	
	/// <summary>
	/// Quest rewards are checked before the panel closes; mNPCData is still read afterwards because
	/// closing does not clear it. FunctionType values other than 1 to 5 only close.
	/// </summary>
	private void OnClickTrans(GameObject go)
	{
		//	퀘스트 보상 체크
		CheckQuestDone();

		OnCloseBtnClick();
		// 기능 분기
		switch(mNPCData.GetInt("FunctionType"))
		{
			// 상점인 경우
		case 1:
		{
			Panel_ShopSystem panel = UI.GetPanel<Panel_ShopSystem>();
				
			panel.Init(1);

			panel.SetVisible(true);
		}
			break;
			
			// 마운트
		case 2:
			if(Util.Verification.Verify(Util.Verification.Function.RIDE_P, PLAYER.CurrentActor,null))
			{
				UI.ClosePopupAll();
				UI.GetPanel<Panel_Mount>().Init();
				UI.SetVisiblePanel<Panel_Mount>(true);
			}
			else
			{
				// When the level check fails, the unlock level comes from the Limit row for
				// RIDE_P.
				int unlockLv = DataListManager.inst.GetData("Limit", (int)Util.Verification.Function.RIDE_P).GetInt("level");
				string text = string.Format(TEXT.MESSAGE("FunctionOpenLevelLimit"), unlockLv);
				UI.FloatingBox(text, 100, Color.clear, 400,"UI","Sound/system/button_click_2");
			}
			break;
			// 동상 신단
		case 3:
			UI.SetVisiblePanel<Panel_WonderLandMap>(true);
			UI.GetPanel<Panel_WonderLandMap>().Invalidate();
			break;
			//몬스터카드
		case 4:
			UI.SetVisiblePanel<Panel_MonsterCardMain>(true);
			break;
		case 5:
		{
			Panel_ShopSystem panel = UI.GetPanel<Panel_ShopSystem>();
			panel.Init(2);
			panel.SetVisible(true);
		}
			break;
		}
	}
	
	/// <summary>
	/// FightID is looked up only in the normal dungeon table; a missing ID leaves CurDungeonInfo
	/// null, but the enter request is still sent.
	/// </summary>
	private void OnClickFight(GameObject go)
	{
		//	퀘스트 보상 체크
		CheckQuestDone();

		OnCloseBtnClick();
		DungeonInfo dinfo = null;
		int dungeonID = mNPCData.GetInt("FightID");
		if (PLAYER.TotalNormalDungeonInfo.ContainsKey(dungeonID))
			dinfo = PLAYER.TotalNormalDungeonInfo[dungeonID];
		
		PLAYER.CurDungeonInfo = dinfo;
		PLAYER.IsChallenageNPC = true;
		NET.GAME_REQ.Request_EnterDungeon(dungeonID, PLAYER.CurrentActor.Info.uid, Message.Server.Game.Protocol.CZ.PKS_CZ_ENTER_DUNGEON.DungeonIdType.Dungeon);
	}
	
	private void SetDialogMode(bool enable)
	{
		mLeft.gameObject.SetActive(enable);
		mRight.gameObject.SetActive(!enable);
	}

	protected override void OnUpdate()
	{
		// Types one character per call once more than DisplaySpeed has passed, however much time
		// has elapsed; for example, 0.06 needs Time.fixedTime to advance past 0.06 s between
		// steps.
		if(Time.fixedTime - mOldTime > DisplaySpeed)
		{
			DisplayWords();
			mOldTime = Time.fixedTime;
		}
	}
	
	protected override void OnOpen() 
    {
		mLabels["InfoLeft"].text = string.Empty;
		mLabels["InfoRight"].text = string.Empty;
		SetNPCEmotion();
		SetPCEmotion();
		// Passing true keeps the current binding and runs only the end-of-chain checks and the
		// sound.
		CheckShowNext(true);
		HidePanels();
    }

	private void HidePanels()
	{
		UI.RemoveVisiblePanel(this);
		UI.HidePanelWithNpc();
	}

}
