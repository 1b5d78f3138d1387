/*
 * Shows a reward panel with experience, gold and a grid of reward items, then closes itself after
 * a countdown. Init fills the two value labels and rebuilds the grid from the reward list. Opening
 * the panel starts a coroutine that counts down from waitSeconds. When the count ends, it calls
 * the same close handler as the close sprite, which raises OnFinish and then hides the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataProperty;

public class Panel_FamilyVictory:IPanel
{
	public delegate void FinishEvent();


	Dictionary<string,UILabel> mLabels;
	public FinishEvent OnFinish;

	UIGrid mGrid;

	public int waitSeconds=15;

	public Panel_FamilyVictory()
	{
	}
	
	protected override void OnAwake()
	{
		UI.AddPanel(this);
		
		mLabels=UI.GetUIElement<UILabel>(transform);

		// The close sprite and the finished countdown both go through OnCloseBtnClick.
		UIEventListener.Get(transform.Find("Sprite_Close").gameObject).onClick = OnCloseBtnClick;

		mGrid = transform.FindChild ("Grid").GetComponent<UIGrid> ();
	}

	public void Init(List<PLAYER.RewardInfo> list1,int exp,int gold)
	{
		UILabel label1 = transform.Find ("Sprite_Exp/Label_ExpValue").GetComponent<UILabel> ();
		UILabel label2 = transform.Find ("Sprite_Exp/Label_GoldValue").GetComponent<UILabel> ();
		label1.text = exp.ToString ();
		label2.text = gold.ToString ();

		ClearGrid (mGrid.transform);
		InitReward (list1, mGrid.transform);
	}

	protected override void OnOpen ()
	{
		StartCoroutine (DoTimer());
	}

	IEnumerator DoTimer()
	{
		float lastTime = Time.time;
		int cnt = waitSeconds;
		
		while (cnt >=0) 
		{
			// The label changes only after more than one second has passed since the last change.
			// With waitSeconds at 15 it shows 15 down to 0, which is 16 updates, before closing.
			if (Time.time-lastTime>1)
			{
				mLabels["Time"].text=cnt.ToString();
				lastTime=Time.time;
				cnt --;
			}
			yield return new WaitForEndOfFrame();
		}
		
		OnCloseBtnClick(null);
	}


	void InitReward(List<PLAYER.RewardInfo> rewardList ,Transform grid)
	{
		for (int i = 0; i < rewardList.Count; i++) {
			ListItem_ItemNew tempItem = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero);
			int itemID = 0;
			// The "JOB" placeholder is replaced by the actor's JobItemId padded to two digits, so
			// 3 becomes "03". The replacement is written back into the caller's list entry.
			if(rewardList[i].ID.Contains("JOB"))
			{
				string id=string.Empty;
				int jobid = PLAYER.CurrentActor.jobData.GetInt("JobItemId");
				if(jobid<10)
				{
					id="0"+jobid;
				}
				else
				{
					id=jobid.ToString();
				}
				rewardList[i].ID=rewardList[i].ID.Replace("JOB",id);
			}

			itemID = int.Parse (rewardList [i].ID);
			// The ID range picks the item kind: below 1000 is a plain item, between 40000000 and
			// 50000000 (exclusive) is a pet from the "Pet" table, and anything else is a card from
			// "Card".
			if (itemID < 1000) {
				tempItem.Init (itemID, ZALVEROUtil.ToInt (rewardList [i].Num), true);
			}  else if(itemID>40000000&&itemID<50000000){
				Data cardData=DataListManager.inst.GetData("Pet",itemID);
				Share.PetInfo pet=new Share.PetInfo(cardData);
				tempItem.Init(pet,0);
				tempItem.EnableDrag();
				// A pet count of "0" or an empty count is shown as 1.
				if (rewardList[i].Num=="0"||string.IsNullOrEmpty(rewardList[i].Num))
                {
                    rewardList[i].Num="1";
                }
                tempItem.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
				tempItem.setEff(true, "UI_Overstory");
			}
			else {
				Data cardData=DataListManager.inst.GetData("Card",itemID);
				Share.CardInfo card=new Share.CardInfo(cardData);
				tempItem.Init(card,false,false,true);
				tempItem.EnableDrag();
				tempItem.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
				if(card.Type==4||card.Quality>5)
				{
					tempItem.setEff(false,"UI_Overstory");
				}
			}
		}
		
		// Reposition runs once, after every item has been added.
		grid.GetComponent<UIGrid> ().Reposition ();
	}


	
	void ClearGrid(Transform grid)
	{
		while (grid.childCount>0) {
			// DestroyImmediate is required because Destroy waits until the end of the frame. With
			// Destroy, childCount would never drop and this loop would not end.
			GameObject.DestroyImmediate(grid.GetChild(0).gameObject);
		}
	}

	void OnCloseBtnClick(GameObject go)
	{
		if(OnFinish != null){
			OnFinish();
		}
		SetVisible(false);	
	}
}
