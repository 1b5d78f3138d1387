/*
 * Shows the family battle reward preview. Init fills three reward groups from the lists passed in:
 * entry i of group n goes into the child "ScrollView/grid{n}/{i}", has its text in label
 * "Text{n}{i}" and uses message key "FamilyBattleReward{n}{i}". For example, the second topTen
 * entry uses grid2/1, Text21 and FamilyBattleReward21. The remaining labels use fixed texts.
 */
using System.Collections.Generic;
using UnityEngine;
using DataProperty;

public class Panel_FamilyBattleRewardPreview:IPanel{

	Dictionary<string, UILabel> mLabels;

	protected override void OnAwake(){
		UI.AddPanel<Panel_FamilyBattleRewardPreview>(this);
		mLabels = UI.GetUIElement<UILabel> (transform);
		UIEventListener.Get (transform.Find ("Mask").gameObject).onClick = OnCloseBtnClick;
	}

	protected override void OnOpen () {
		mLabels ["Title"].text = TEXT.LABEL ("FamilyBattleDescTitle");
		mLabels ["SubTitle1"].text = TEXT.LABEL ("FamilyBattleDescSubTitle1");
		mLabels ["SubTitle2"].text = TEXT.LABEL ("FamilyBattleDescSubTitle2");
		mLabels ["SubTitle3"].text = TEXT.LABEL ("FamilyBattleDescSubTitle3");
		mLabels ["SubTitle4"].text = TEXT.LABEL ("FamilyBattleDescSubTitle4");
		mLabels ["SubTitle5"].text = TEXT.LABEL ("FamilyBattleDescSubTitle5");
		mLabels ["SubTitle6"].text = TEXT.LABEL ("FamilyBattleDescSubTitle6");
		mLabels ["SubTitle7"].text = TEXT.LABEL ("FamilyBattleDescSubTitle7");
	}

	public void Init(List<PLAYER.RewardInfo> fast, List<PLAYER.RewardInfo> topTen, List<PLAYER.RewardInfo> normal){
		for (int i = 0; i<fast.Count; i++) {
			PLAYER.RewardInfo rewardInfo = fast[i];
			Transform tGrid = transform.Find("ScrollView/grid1/"+i.ToString());
			InitReward(rewardInfo, tGrid, mLabels["Text1"+i], i,"1"+i);

		}

		for (int i = 0; i<topTen.Count; i++) {
			PLAYER.RewardInfo rewardInfo = topTen[i];
			Transform tGrid = transform.Find("ScrollView/grid2/"+i.ToString());
			InitReward(rewardInfo, tGrid, mLabels["Text2"+i], i,"2"+i);		
		}

		for (int i = 0; i<normal.Count; i++) {
			PLAYER.RewardInfo rewardInfo = normal[i];
			Transform tGrid = transform.Find("ScrollView/grid3/"+i.ToString());
			InitReward(rewardInfo, tGrid, mLabels["Text3"+i], i,"3"+i);		
		}

		mLabels["Text4"].text = TEXT.MESSAGE("FamilyBattleReward4");
		mLabels["Text5"].text = TEXT.MESSAGE("FamilyBattleReward5");
		mLabels["Text6"].text = TEXT.MESSAGE("FamilyBattleReward6");
		mLabels["Text7"].text = TEXT.MESSAGE("FamilyBattleReward7");
	}

	/// <summary>
	/// Reuses an item view already under the slot and creates one only if none is there, so calling
	/// Init again does not stack items.
	/// </summary>
	void InitReward (PLAYER.RewardInfo reward, Transform grid, UILabel text, int index, string tip) {
		ListItem_ItemNew temp = grid.GetComponentInChildren<ListItem_ItemNew>();
		if (temp == null) {
			temp = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero, null, null);
		}
		int id = 0;
		// A "JOB" placeholder in the ID is replaced with the current actor's JobItemId, padded to
		// two digits (7 becomes "07"). The reward's ID is changed in place, so later calls with
		// the same object no longer see "JOB".
		if (reward.ID.Contains ("JOB")) {
			string jobLevel = string.Empty;
			int lvl = PLAYER.CurrentActor.jobData.GetInt ("JobItemId");
			if (lvl < 10) {
				jobLevel = "0" + lvl;
			} else {
				jobLevel = lvl.ToString();
			}
			reward.ID = reward.ID.Replace ("JOB", jobLevel);
		}
		id = int.Parse (reward.ID);
		// IDs below 1000 go straight to the item view with their count. IDs strictly between
		// 40000000 and 50000000 are looked up in the Pet table, and all others in the Card table.
		// In the last two cases the count is blanked and the label is given the item name in its
		// quality colour.
		if(id < 1000) {
			temp.Init(id, ZALVEROUtil.ToInt(reward.Num),true);
		}else if(id > 40000000 && id < 50000000) {
			DataProperty.Data data = DataListManager.inst.GetData("Pet", id);
			Share.PetInfo petInfo = new Share.PetInfo(data);
			temp.Init(petInfo, 0);
			temp.EnableDrag();
			if(reward.Num == "0" || string.IsNullOrEmpty(reward.Num)) {
				reward.Num = "1";
			}
			temp.SetCount(string.Empty);
			text.text = TEXT.MESSAGE("FamilyBattleReward"+ tip) + COLOR_CARD.NQualityColor(petInfo.Quality)+petInfo.Name+ COLOR.NEnd;
		}else {
			DataProperty.Data data = DataListManager.inst.GetData("Card", id);
			Share.CardInfo cardInfo = new Share.CardInfo(data);
			temp.Init(cardInfo, false, false, true);
			temp.EnableDrag();
			temp.SetCount(string.Empty);
			text.text = TEXT.MESSAGE("FamilyBattleReward"+ tip) + COLOR_CARD.NQualityColor(cardInfo.Quality)+cardInfo.Name+ COLOR.NEnd;
		}
		// The item is shown at 0.6 scale, and the slot's parent grid is laid out again.
		temp.transform.localScale = Vector3.one * 0.6f;
		grid.parent.GetComponent<UIGrid>().Reposition();
	}
	
	void ClearGrid (Transform grid) {
		// DestroyImmediate lowers childCount at once, so the loop ends when the grid is empty.
		while (grid.childCount > 0) {
			DestroyImmediate(grid.GetChild(0).gameObject);
		}
	}

	void OnCloseBtnClick (GameObject go){
		SetVisible (false, false, false);
	}
}
