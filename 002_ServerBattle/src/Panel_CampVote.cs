/*
 * Shows the camp election candidates and lets the player stand for election. Init sorts the
 * candidates by power, fills the grid by reusing or creating list items, takes a renown title from
 * the CampTitle table, and greys the run button if the player is already a candidate. OnOpen
 * resets the scroll view and starts a minute-by-minute countdown to the next configured election
 * time. Finishing a drag on the list can request the next set of candidates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using static NET;
using System;

/// <summary>
/// 阵营竞选面板
/// </summary>
public class Panel_CampVote : IPanel
{
	private Dictionary<string, UILabel> mLabels = null;
	private Dictionary<string, UISprite> mSprites = null;

	private UIScrollView mScrollView = null;
	private UIGrid grid = null;
	private GameObject detailPanel = null;
	public void Init(List<CampCandidates> pcList)
	{
		bool isJoin = false;
		int maxPrestige = 0;
		string title = string.Empty;
		// Highest Power comes first. Equal Power compares as 0, and List.Sort is unstable, so the
		// order of tied candidates is not fixed.
		pcList.Sort((mem1, mem2)
			=> {
				if (mem1.Power > mem2.Power)
					return -1;
				else if (mem1.Power == mem2.Power)
					return 0;
				else
					return 1;
			});

		int gridChildCount = grid.transform.childCount;

		int i = 0;
		for (; i < pcList.Count; ++i)
		{
			ListItem_CampVote item = null;
			var data = pcList[i];
			// Existing grid children are reused by position, and new items are created only when
			// the list is longer; children beyond the list are hidden after the loop.
			if (i < gridChildCount)
			{
				item = grid.transform.GetChild(i).GetComponent<ListItem_CampVote>();
			}
			else
			{
				item = UI.CreateListItem<ListItem_CampVote>(grid.transform);
			}
			item.gameObject.SetActive(true);
			item.Init(data);

			if (data.Uid == PLAYER.current_character_uid)
			{
				isJoin = true;
			}

			if (data.Prestige > maxPrestige)
			{
				maxPrestige = data.Prestige;
			}
		}

		for (; i < gridChildCount; ++i)
			grid.transform.GetChild(i).gameObject.SetActive(false);

		// Uses the first CampTitle row whose Renown exceeds the highest candidate prestige, then
		// steps back three rows: a match at index 5 gives index 2, and the clamp turns a match at
		// index 0 to 3 into index 0. If no row exceeds it, title stays empty.
		var idDataList = DataListManager.inst.GetDataList("CampTitle");
		for (i = 0; i < idDataList.Count; ++i)
		{
			var data = idDataList.GetByIndex(i);
			var iprestige = data.GetInt("Renown");

			if (iprestige > maxPrestige)
			{
				var randIndex = Mathf.Clamp(i - 3, 0, i - 3);
				title = idDataList.GetByIndex(randIndex).Name;
				break;
			}
		}

		// If the player's uid is among the candidates, the run button is greyed and its collider
		// disabled, so it cannot be pressed.
		if (isJoin)
		{
			mSprites["RunFor"].spriteName = "btn_new_gray";
			mLabels["Join"].text = TEXT.LABEL("RunForEd");
			mLabels["Join"].effectColor = COLOR.EffColor_Gray;
			mLabels["Join"].spacingX = 0;
			mSprites["RunFor"].gameObject.collider.enabled = false;
		}
		else
		{
			mSprites["RunFor"].spriteName = "itembg1";
			mLabels["Join"].text = TEXT.LABEL("RunFor");
			mLabels["Join"].effectColor = COLOR.EffColor_Red;
			mLabels["Join"].spacingX = 3;
			mSprites["RunFor"].gameObject.collider.enabled = true;
		}

		string str = string.Format(TEXT.MESSAGE("CampFamousV"), title);
		mLabels["Text"].text = str;

		grid.Reposition();
	}
	protected override void OnAwake()
	{
		UI.AddPanel<Panel_CampVote>(this);
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		grid = transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
		mScrollView = transform.Find("Scroll View").GetComponent<UIScrollView>();
		detailPanel = transform.Find("DetailPanel").gameObject;
		detailPanel.SetActive(false);
		mScrollView.OnFinalDragFinish = OnDragFinish;
		mScrollView.transform.localPosition = Vector3.zero;
		UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
		UIEventListener.Get(mSprites["RunFor"].gameObject).onClick = OnRunFor;
		UIEventListener.Get(mSprites["Info"].gameObject).onClick = OnInfoClick;
		UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseHelp;
	}

	/// <summary>
	/// Requests the next election page only when the clip offset is below zero and a SpringPanel is
	/// present and enabled on the scroll view.
	/// </summary>
	private void OnDragFinish()
	{
		Vector2 clipOffset = mScrollView.GetComponent<UIPanel>().clipOffset;
		SpringPanel panel = mScrollView.gameObject.GetComponent<SpringPanel>();
		if (clipOffset.y < 0f && panel != null && panel.enabled)
		{
			CampManager.RequestNextElection();
		}
	}

	private void OnInfoClick(GameObject go)
	{
		detailPanel.SetActive(true);
		mLabels["DetailTitle"].text = TEXT.LABEL(5225);
		mLabels["Detail"].text = TEXT.LABEL(5226);
	}

	private void OnCloseHelp(GameObject go)
	{
		detailPanel.SetActive(false);
	}

	void OnClickClose(GameObject go)
	{
		SOUND.PlaySound(SOUND_PATH.BtnClick1);
		SetVisible(false);
	}

	void OnRunFor(GameObject go)
	{
		if (TeamManager.InTeam)
		{
			UI.FloatingBox(TEXT.MESSAGE("CampRunForError"));
			return;
		}

		// With two or more grid children, a PK warning must be confirmed first; otherwise the run
		// request is sent directly. childCount also counts children that Init deactivated.
		if (grid.transform.childCount >= 2)
		{
			UI.MessageBoxInfo1(TEXT.MESSAGE("CampFamousPK"), "MESSAGE_PK", "MESSAGE_NO", false, "UI_Overstory", MessageBoxCallback);
		}
		else
		{
			CampManager.RunFor();
		}
	}

	static void MessageBoxCallback(bool isYes)
	{
		if (isYes)
		{
            CampManager.RunFor();
		}
	}

	/// <summary>
	/// Moves the scroll view to y 5.1 with a zero clip offset, then waits for the end of the frame
	/// before repositioning the grid.
	/// </summary>
	IEnumerator Reset()
	{
		grid.transform.parent.localPosition = Vector3.up * 5.1f;
		grid.transform.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		yield return new WaitForEndOfFrame();
		grid.Reposition();
	}

	protected override void OnOpen()
	{
		StartCoroutine(Reset());

		Data data = DataListManager.inst.GetData("CampConfig", 1);
		//重置时间周日为7,换为0来进行计算
		var iElectDay = data.GetInt("CampElectionDay") == 7 ? 0 : data.GetInt("CampElectionDay");
		//计算下一次竞选时间
		string[] electionTime = data.GetString("CampElectionTime").Split(':');
		DateTime currTime = RefreshTimer.inst.GetSyncTime();
		// Days until the election weekday, wrapping past Saturday. Wednesday (3) to Saturday (6)
		// gives 3, Saturday (6) to Monday (1) gives 1 + 7 - 6 = 2, and the same weekday gives 0.
		int cutDays = (int)currTime.DayOfWeek <= iElectDay ? iElectDay - (int)currTime.DayOfWeek : iElectDay + 7 - (int)currTime.DayOfWeek;
		DateTime electionDateTime = currTime.AddDays(cutDays);
		// Keeps the date and takes hour and minute from the colon-separated config string, with
		// seconds set to 0. If that moment has already passed on the same weekday, the remaining
		// time is not positive and the label is cleared.
		electionDateTime = new DateTime(electionDateTime.Year, electionDateTime.Month, electionDateTime.Day, ZALVEROUtil.ToInt(electionTime[0]), ZALVEROUtil.ToInt(electionTime[1]), 0);
		TimeSpan remainTS = electionDateTime - currTime;
		if (remainTS.Ticks > 0)
		{
			StartCoroutine(DoTimer(remainTS, mLabels["Time"]));
		}
		else
		{
			mLabels["Time"].text = string.Empty;
		}
	}

    /// <summary>
    /// Counts down in whole minutes and drops the seconds in ts, so 1 h 30 min 40 s starts at 0
    /// days, 1 hour, 30 minutes. After each 60 s of Time.time the minute drops with borrowing:
    /// minute 0 becomes 59 and takes an hour, hour 0 becomes 23 and takes a day. The label is
    /// cleared once all three reach zero.
    /// </summary>
    IEnumerator DoTimer(TimeSpan ts, UILabel label)
    {
        float lastTime = Time.time;        

        int day = ts.Days <= 0 ? 0 : ts.Days;
        int hour = ts.TotalSeconds > 0 ? ts.Hours : 0;
        int minute = ts.TotalSeconds > 0 ? ts.Minutes : 0;

        label.enabled = true;
        label.text = string.Format(TEXT.MESSAGE("CampVoteRestTime"), day, hour, minute);
        while (day > 0 || hour > 0 || minute > 0)
        {
            if (Time.time - lastTime >= 60f)
            {
                --minute;
                if (minute < 0)
                {
                    minute = 59;
                    --hour;
                }

                if (hour < 0)
                {
                    hour = 23;
                    --day;
                }

                if (day < 0)
                {
                    day = 0;
                }

                lastTime = Time.time;

                label.text = string.Format(TEXT.MESSAGE("CampVoteRestTime"), day, hour, minute);
            }

            yield return new WaitForEndOfFrame();
        }
        label.text = string.Empty;
    }

    /// <summary>
    /// Stops the reset and countdown coroutines along with the panel.
    /// </summary>
    void OnDestroy()
    {
        this.StopAllCoroutines();
    }

    protected override void OnInvalidate()
	{ }
}
