/*
 * Shows a camp leaderboard page. Selecting the toggle requests the board for the camp named by the
 * toggle's GameObject and shows a wait indicator, and Refresh releases that wait. Refresh fills
 * the player's own summary strip only when the viewed camp is the player's camp. It then fills a
 * reused grid of rank rows from CampManager.celebrityList.
 */
using System;
using DataProperty;
using Holoville.HOTween;
using UnityEngine;

public class ListItem_CampRankItem : ListItem_RankItem
{
	public override void Init()
	{
		// Param must be integer text, because int.Parse throws on anything else.
		this.mCampType = int.Parse(this.Param);
	}

	public override void Select(string parent, string child)
	{
		// The camp id comes from the clicked toggle object's name, not from mCampType.
		CampManager.LeaderBoard(ZALVEROUtil.ToInt(UIToggle.current.gameObject.name));
		UI.Wait(true, null);
	}

	public override void Deselect()
	{
	}

	public override void Refresh()
	{
		UI.ReleaseWait();
		// The bottom strip about the player is shown only when the displayed camp equals the
		// player's own camp type.
		if (CampManager.curCampId == (int)PLAYER.campType)
		{
			this.bottom.gameObject.SetActive(true);
			// Celebrities get a numeric rank and both arrows; everyone else gets the "no rank"
			// label and no arrows.
			if (CampManager.isCelebrity)
			{
				this.mLabels["Desc"].text = TEXT.MESSAGE("CampFamousMember");
				this.mLabels["Rank"].text = CampManager.celebrityRank.ToString();
				this.mSprites["ArrowL"].enabled = true;
				this.mSprites["ArrowR"].enabled = true;
			}
			else
			{
				this.mLabels["Desc"].text = TEXT.MESSAGE("CampFamousCondi");
				this.mLabels["Rank"].text = TEXT.LABEL("NoRank");
				this.mSprites["ArrowL"].enabled = false;
				this.mSprites["ArrowR"].enabled = false;
			}
			this.mLabels["MyName"].text = PLAYER.CurrentActorInfo.name;
			this.mLabels["Peerage"].text = CampManager.CampLvName;
			this.mLabels["Prestige"].text = TEXT.LABEL("Coin5") + ":" + PLAYER.Currrencise[CurrenciesType.Prestige, null].ToString();
			this.myTexture.material = (Singleton<ResManager>.inst.ResLoad("UI/Texture/Hud_Icon/pc/" + PLAYER.CurrentActorInfo.hudIcon, typeof(Material)) as Material);
		}
		else
		{
			this.bottom.gameObject.SetActive(false);
		}
		// Grid children are reused in order, missing rows are created, and extra children are
		// hidden rather than destroyed. Example: with 3 children and 5 entries, children 0-2 are
		// reused and 2 rows are created; with 5 children and 2 entries, children 2-4 are
		// deactivated.
		int childCount = this.grid.transform.childCount;
		int i;
		for (i = 0; i < CampManager.celebrityList.Count; i++)
		{
			ListItem_CampRankRes listItem_CampRankRes = null;
			if (i < childCount)
			{
				listItem_CampRankRes = this.grid.transform.GetChild(i).GetComponent<ListItem_CampRankRes>();
			}
			else
			{
				listItem_CampRankRes = UI.CreateListItem<ListItem_CampRankRes>(this.grid.transform, Vector3.zero, null, "UI/ListItem/Rank/");
			}
			listItem_CampRankRes.Init(CampManager.celebrityList[i]);
			listItem_CampRankRes.gameObject.SetActive(true);
		}
		while (i < childCount)
		{
			this.grid.transform.GetChild(i).gameObject.SetActive(false);
			i++;
		}
		// Removing the SpringPanel stops any running scroll spring, so the clip offset and fixed
		// position set below are not overridden.
		UnityEngine.Object.DestroyImmediate(this.grid.transform.parent.GetComponent<SpringPanel>());
		this.grid.Reposition();
		this.grid.transform.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		this.grid.transform.parent.localPosition = new Vector3(111.8f, -1.2f, 0f);
	}

	private int mCampType;
}
