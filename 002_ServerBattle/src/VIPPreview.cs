/*
 * Shows one VIP level's privileges and reward gift, with arrows to step between neighbouring
 * levels and a button to claim the gift. UpdateTitle is the single refresh path. It sets the
 * title, description, arrows, red dots, rewards and claim button for a level, then stores that
 * level in mCurLevel, which the arrows and the claim click read. Init starts at the player's
 * actual VIP level. Panel_VIP calls UpdateTitle with no argument to redraw the level already
 * shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPPreview : MonoBehaviour {

	VIPManager mManager;
	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;
	GameObject mPageLeft;
	GameObject mPageRight;
	int mCurLevel;
	UIGrid mGrid;
	Transform sv;//scrollView
	void Awake() {
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		mPageLeft = transform.FindChild("PageLeft").gameObject;
		mPageRight = transform.FindChild("PageRight").gameObject;
		UIEventListener.Get(mSprites["Left"].gameObject).onClick = OnLeftClick;
		UIEventListener.Get(mSprites["Right"].gameObject).onClick = OnRightClick;
		UIEventListener.Get(mSprites["Obtain"].gameObject).onClick = OnObtainClick;

		mManager = VIPManager.Inst;
		mGrid = transform.Find("Bottom/Grid").GetComponent<UIGrid>();
		sv = transform.Find("Middle/Scroll View");
	}

	// 由VIP面板实际等级开始
	public void UpdateTitle( int level = -1 ) {
		// The scroll view goes back to its fixed start position with zero clip offset, and any
		// SpringPanel is removed, so a drag or spring from the previous level doesn't carry over.
		sv.localPosition = Vector3.up * -193;
		sv.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		DestroyImmediate(sv.GetComponent<SpringPanel>());
		// The default -1 means redraw the level already stored in mCurLevel.
		if ( level == -1 ) {
			level = mCurLevel;
		}
		mLabels ["MiddleTitle"].text = string.Format( TEXT.LABEL("VIPLevelPower"), level );
		mLabels ["MiddleDec"].text = TEXT.LABEL ( "VIP" + level + "Dec" );
		// An arrow shows only where a neighbour exists. Level 0 hides the left one and MaxLevel or
		// above hides the right one. At level 3, the labels read level 2 and level 4.
		if ( level < 1 ) {
			mPageLeft.SetActive(false);
		}
		else {
			mPageLeft.SetActive(true);
			mLabels ["ValueLeft"].text = TEXT.LABEL ("VIPLabel") + (level - 1);
		}
        if ( level >= mManager.MaxLevel ) {
            mPageRight.SetActive(false);
        }
        else  {
            mPageRight.SetActive(true);
            mLabels ["ValueRight"].text = TEXT.LABEL ("VIPLabel") + (level + 1);
        }
		// Stored before the red-dot and reward lookups, which read mCurLevel. Every level
		// reachable by the arrows must be a valid index into VIP.
		mCurLevel = level;

        mSprites["RedL"].enabled = VIPManager.Inst.LeftRed(mCurLevel);
        mSprites["RedR"].enabled = VIPManager.Inst.RightRed(mCurLevel);

		CreateRewardList (mGrid.transform, mManager.VIP [mCurLevel].Rewards);
        // The claim button has three states. Already claimed and not yet reached (level above the
        // player's VIP level) both gray it and turn its collider off. Only the third state,
        // reached but unclaimed, enables clicks with the red sprite.
        if (mManager.VIP[mCurLevel].Obtain)
        {
            mSprites["Obtain"].collider.enabled = false;
            mSprites["Obtain"].spriteName = "btn_new_gray";
            mSprites["Obtain1"].spriteName = "get_already";
            mSprites["Obtain"].MakePixelPerfect();
            mSprites["Obtain1"].MakePixelPerfect();
        }
        else
        {
            mSprites["Obtain"].gameObject.SetActive(true);
            if (level > mManager.VIPLevel)
            {
                mSprites["Obtain"].collider.enabled = false;
                mSprites["Obtain"].spriteName = "btn_new_gray";
                mSprites["Obtain1"].spriteName = "no_get";
                mSprites["Obtain"].MakePixelPerfect();
                mSprites["Obtain1"].MakePixelPerfect();
            }
            else
            {
                mSprites["Obtain"].collider.enabled = true;
                mSprites["Obtain"].spriteName = "btn_new_red";
                mSprites["Obtain1"].spriteName = "get_titlr";
                mSprites["Obtain"].MakePixelPerfect();
                mSprites["Obtain1"].MakePixelPerfect();
            }
        }
	}

	// 领取VIP礼包
	void OnObtainClick(GameObject obj) {
		// Records the claimed level on the manager, then sends the request. The button itself is
		// not changed here, only by a later UpdateTitle.
		mManager.obtainVIPLevel = mCurLevel ;
		NET.GAME_REQ.Request_GetVIPReward (mCurLevel);
	}

	void OnLeftClick(GameObject obj) {
		UpdateTitle (mCurLevel - 1);
	}

	void OnRightClick(GameObject obj) {
		UpdateTitle (mCurLevel + 1);
	}

	public void Init() {
		UpdateTitle( mManager.VIPLevel );
	}






	/// <summary>
	/// Old reward icons are destroyed immediately rather than at frame end, so childCount and
	/// GetChild(i) below see only the newly created items.
	/// </summary>
	void CreateRewardList( Transform grid, List<PLAYER.RewardInfo> rewardList ) {
		while (grid.childCount > 0) {
			DestroyImmediate ( grid.GetChild(0).gameObject );
			
		}
		
		for (int i = 0; i < rewardList.Count; ++i) {
			ListItem_ItemNew l = UI.CreateListItem< ListItem_ItemNew > ( grid, Vector3.zero , null );
			
			// 保证位置不错乱
			grid.transform.GetChild(i).gameObject.SetActive(true);
			
			// 装备，需要特殊处理
			if( rewardList[i].Type != PLAYER.RewardInfo.RewardType.EQUIP ) {
                // Non-equipment IDs must parse as integers and are routed by range. Below 1000,
                // the numeric Init overload is used with the count. Strictly between 40000000 and
                // 50100000, a PetInfo item is built with the effect on. Anything else becomes a
                // CardInfo with its count set.
                int id = int.Parse(rewardList[i].ID);
                if (id < 1000)          //结晶
                {
                    l.Init(id, ZALVEROUtil.ToInt(rewardList[i].Num), true);
                }
                else if (id > 40000000 && id < 50100000) //幻兽进化石
                {
                    Share.PetInfo petInfo = new Share.PetInfo(rewardList[i].DataInfo);
                    l.inPackage = false;
                    l.Init(petInfo, ZALVEROUtil.ToInt(rewardList[i].Num));
                    l.setEff(true,"UI_Overstory");
                }
                else                    //卡牌
                {
                    Share.CardInfo rewardCard = new Share.CardInfo(rewardList[i].DataInfo);
                    rewardCard.CurrentCount = ZALVEROUtil.ToInt(rewardList[i].Num);
                    l.inPackage = false;
                    l.Init(rewardCard, false, false, true);
                    l.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
                    l.setEff(false,"UI_Overstory");
                }
				
			}
			else {
                // The job-specific ID is written back into the reward entry itself before the card
                // data is looked up by it.
                rewardList[i].ID = PLAYER.ParseCardIDByJob(rewardList[i].ID);
                DataProperty.Data d = DataProperty.DataListManager.inst.GetData("Card",int.Parse(rewardList[i].ID));
				Share.CardInfo equipCard = new Share.CardInfo( d );
                l.inPackage = false;
                l.Init(equipCard, false, false, true);
                l.setEff(false, "UI_Overstory");
			}
			// Reposition runs after each item is added, not once after the loop.
			grid.GetComponent<UIGrid>().Reposition();
		}
	}
}
