/*
 * Shows the family battle rewards the player has received, in two item grids. Init empties both
 * grids first, fills each from its list or shows a "not got" text, and picks the headings by where
 * the player's family placed. The close button only hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using DataProperty;

public class Panel_FamilyBattleRewardReceive:IPanel{
	Dictionary<string, UILabel> mLabels;
	protected override void OnAwake(){
		UI.AddPanel<Panel_FamilyBattleRewardReceive>(this);
		mLabels=UI.GetUIElement<UILabel>(transform);
		UIEventListener.Get(transform.Find("Sprite_GetReward").gameObject).onClick = OnGetBtnClick;
	}
	public void Init(List<PLAYER.RewardInfo> list1, List<PLAYER.RewardInfo> list2){
		ClearGrid (transform.Find ("Sprite_Item1/Grid1"));
		ClearGrid (transform.Find ("Sprite_Item2/Grid2"));
		if (list1.Count > 0) {
			mLabels["Text1"].text = string.Empty;
			InitReward (list1, transform.Find ("Sprite_Item1/Grid1"));
		} else {
			mLabels["Text1"].text = TEXT.LABEL("NotGot");
		}

		if (list2.Count > 0) {
			mLabels["Text2"].text = string.Empty;
			InitReward (list2, transform.Find ("Sprite_Item2/Grid2"));
		} else {
			mLabels["Text2"].text = TEXT.LABEL("NotGot");
		}

		mLabels ["TitleName"].text=TEXT.LABEL ("GetRewardTitle");

		string str1 = string.Empty;
		string str2 = string.Empty;
		
		// There are three outcomes, matched by family name: the winner family; a family named in
		// winnerList[0] or winnerList[1], which need at least two entries when the family did not
		// win; and all others. In the first two cases the top member and the second get their own
		// second heading (4 or 5), and everyone else gets heading 6.
		if(FamilyManager.Inst.CurInfo.Name == FamilyBattleManager.inst.winnerFamily){
			 str1 = TEXT.LABEL("GetRewardTitle1");
			if(FamilyManager.Inst.PlayerIsTop() || FamilyManager.Inst.IsSecond()) {
				str2 = TEXT.LABEL("GetRewardTitle4");
			}else {
				str2 = TEXT.LABEL("GetRewardTitle6");
			}
		}else if(FamilyManager.Inst.CurInfo.Name == FamilyBattleManager.inst.winnerList[0].Value ||
		         FamilyManager.Inst.CurInfo.Name == FamilyBattleManager.inst.winnerList[1].Value){
			str1 = TEXT.LABEL("GetRewardTitle2");
			if(FamilyManager.Inst.PlayerIsTop() || FamilyManager.Inst.IsSecond()) {
				str2 = TEXT.LABEL("GetRewardTitle5");;
			}else {
				str2 = TEXT.LABEL("GetRewardTitle6");
			}
		}else {
			str1 = TEXT.LABEL("GetRewardTitle3");
			str2 = TEXT.LABEL("GetRewardTitle6");
		}
		mLabels ["Name1"].text = str1;
		mLabels ["Name2"].text = str2;
		
		
		mLabels ["Close"].text=TEXT.LABEL ("Got");
	}

	/// <summary>
	/// Always creates new item views, so it relies on Init clearing the grid first. "JOB" IDs are
	/// handled as in the preview panel, with the job value padded to two digits, and the ID is
	/// changed in place.
	/// </summary>
	void InitReward (List<PLAYER.RewardInfo> rewardList, Transform grid) {
		for (int i = 0; i<rewardList.Count; i++) {
			ListItem_ItemNew temp = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero, null, null);
			int id = 0;
			if (rewardList[i].ID.Contains ("JOB")) {
				string jobLevel = string.Empty;
				int lvl = PLAYER.CurrentActor.jobData.GetInt ("JobItemId");
				if (lvl < 10) {
					jobLevel = "0" + lvl;
				} else {
					jobLevel = lvl.ToString();
				}
				rewardList[i].ID = rewardList[i].ID.Replace ("JOB", jobLevel);
			}
			id = int.Parse (rewardList[i].ID);
			if(id < 1000) {
				temp.Init(id, ZALVEROUtil.ToInt(rewardList[i].Num),true);
			}else if(id > 40000000 && id < 50000000) {
				DataProperty.Data data = DataListManager.inst.GetData("Pet", id);
				Share.PetInfo petInfo = new Share.PetInfo(data);
				temp.Init(petInfo, 0);
				temp.EnableDrag();
				// A missing or "0" pet count is shown as 1.
				if(rewardList[i].Num == "0" || string.IsNullOrEmpty(rewardList[i].Num)) {
					rewardList[i].Num = "1";
				}
				temp.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
				temp.setEff(true,"UI_Overstory");
			}else {
				DataProperty.Data data = DataListManager.inst.GetData("Card", id);
				Share.CardInfo cardInfo = new Share.CardInfo(data);
				temp.Init(cardInfo, false, false, true);
				temp.EnableDrag();
				temp.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
				// Cards of Type 4, or with Quality above 5, also get the "UI_Overstory" effect;
				// pets always get it, with true passed as the flag.
				if(cardInfo.Type==4||cardInfo.Quality>5){
					temp.setEff(false,"UI_Overstory");
				}
			}
		}
		grid.GetComponent<UIGrid>().Reposition();
	}
	
	void ClearGrid (Transform grid) {
		while (grid.childCount > 0) {
			DestroyImmediate(grid.GetChild(0).gameObject);
		}
	}

	void OnGetBtnClick (GameObject go){
		SetVisible (false, false, false);
	}
}
