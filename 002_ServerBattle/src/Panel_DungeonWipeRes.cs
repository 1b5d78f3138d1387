/*
 * Shows dungeon sweep results, one list item per raid in the message passed to SetWipeRes, which
 * must be set before the panel invalidates. OnInvalidate builds every item out of view and starts
 * the first one. StartItem centres the current item, plays its reveal and waits 0.35 s per button
 * it reports; SetTweenPosition then slides the next item into place, and the tween's finish calls
 * StartItem again. After the last item the touch mask is removed, and only then does a close click
 * work.
 */
using Message.Server.Game.Protocol.ZC;using System.Collections;using System.Collections.Generic;using UnityEngine;
/// <summary>
/// Item i rests at y = -(120 + i*350): item 0 at -120, item 2 at -820.
/// </summary>
public class Panel_DungeonWipeRes:IPanel{const int mItemHeight=350;const int mStartOffset=120;const int MaxShowCnt=1;
Dictionary<string,UILabel>mLabels;Dictionary<string,UISprite>mSprites;
PKS_ZC_DUNGEON_RAIDS mRewardList;UIScrollView mItemRoot;Transform mGrid;Transform mTouchMask;
UICenterOnChild mCenterOnChild;int mCurItemIdx;
#region NativeMethods
protected override void OnAwake(){
UI.AddPanel<Panel_DungeonWipeRes>(this);
mLabels=UI.GetUIElement<UILabel>(transform);mSprites=UI.GetUIElement<UISprite>(transform);
// The grid parent's starting position is stored so ResetScrollView can restore it on each rebuild;
// both viewports draw from the effect camera.
mItemRoot=transform.FindChild("ItemRoot").GetComponent<UIScrollView>();mGrid=mItemRoot.GetComponent<Transform>().FindChild("GridRoot");mTouchMask=mItemRoot.transform.FindChild("TouchMask");mCenterOnChild=mGrid.GetComponent<UICenterOnChild>();UIEventListener.Get(mSprites["Mask"].gameObject).onClick+=OnCloseClick;UIEventListener.Get(mSprites["Res"].gameObject).onClick+=OnCloseClick;SetShowPosition(new Vector2(0f,0f));UIViewport vp=transform.Find("View Camera").GetComponent<UIViewport>();vp.sourceCamera=GameObject.Find("UI Root/Camera_Eff").GetComponent<Camera>();transform.Find("View_Pop Camera").GetComponent<UIViewport>().sourceCamera=vp.sourceCamera;ItemRootOriginPos = mGrid.parent.localPosition;}
/// <summary>
/// The item info panel moves to the CustomClipPopup layer while this panel is open; closing moves
/// it to UI_Overstory.
/// </summary>
protected override void OnOpen(){Invalidate();Panel_DungeonItemInfo itemInfoPanel=UI.GetPanel<Panel_DungeonItemInfo>();var tsortTransform=itemInfoPanel.GetComponentsInChildren<Transform>(true);foreach(var item in tsortTransform){item.gameObject.layer=LayerMask.NameToLayer("CustomClipPopup");}}
/// <summary>
/// The scroll view's panel is kept two depth steps above this one so the items draw on top.
/// </summary>
protected override void OnSetDepth(){mItemRoot.GetComponent<UIPanel>().depth=GetComponent<UIPanel>().depth+2;}
#endregion
/// <summary>
/// With no raids the method returns before the mask is shown or any item is made.
/// </summary>
protected override void OnInvalidate(){int wcnt=mRewardList.Raids.Count;if(wcnt==0){return;}EnableMask(true);
// Items start at y -4000, out of view, and each reward is sorted into the item by UpdateItem; item
// ID is the raid's index.
ResetScrollView();UIGrid grid=mGrid.GetComponent<UIGrid>();mCurItemIdx=0;for(int index=0;index<mRewardList.Raids.Count;index++){ListItem_DungeonWipeResNew item=UI.CreateListItem<ListItem_DungeonWipeResNew>(mGrid,Vector3.zero,null,"UI/ListItem/Dungeon/");item.IconList.Clear();item.transform.localPosition=Vector3.up*-4000;PKS_ZC_DUNGEON_REWARD rewardData=mRewardList.Raids[index];for(int i=0;i<rewardData.Rewards.Count;i++){UpdateItem(index,rewardData.Rewards[i],item);}item.ID=index;Transform[] tsortTransform=item.GetComponentsInChildren<Transform>(true);
    foreach(var subitem in tsortTransform){subitem.gameObject.layer=LayerMask.NameToLayer("CustomClip");}}
{Transform child=mGrid.transform.GetChild(mCurItemIdx);child.localPosition=-Vector3.up*(mStartOffset+mCurItemIdx*mItemHeight);StartItem();}}
void ClearOriginItem(){if(mGrid==null)return;ListItem_DungeonWipeResNew[]items=mGrid.GetComponentsInChildren<ListItem_DungeonWipeResNew>();foreach(var item in items){Destroy(item.gameObject);}}
/// <summary>
/// Clicks are ignored while the touch mask is active, so the panel cannot close mid-sequence.
/// </summary>
void OnCloseClick(GameObject go){if(mTouchMask.gameObject.activeSelf){return;}ClearOriginItem();if(UI.IsPanelVisible<Panel_DungeonStage>())UI.GetPanel<Panel_DungeonStage>().UpdateEnergy();
UI.GetPanel<Panel_PlayerInfoSimple>().action.CheckCharEvent();mItemRoot.ResetPosition();
SetVisible(false);Panel_DungeonItemInfo itemInfoPanel=UI.GetPanel<Panel_DungeonItemInfo>();var tsortTransform=itemInfoPanel.GetComponentsInChildren<Transform>(true);foreach(var item in tsortTransform){item.gameObject.layer=LayerMask.NameToLayer("UI_Overstory");}}
/// <summary>
/// EXP and GOLD are stored as numbers, PHYSICAL and DIAMOND are dropped, and any other type becomes
/// an icon; unparsed rewards are skipped.
/// </summary>
void UpdateItem(int wipeID,PKS_ZC_REWARD_ITEM reward,ListItem_DungeonWipeResNew item){PLAYER.RewardInfo info=PLAYER.ParseReward(reward.RewardId.ToString(),reward.Number);if(info==null){return;}switch(info.Type){case PLAYER.RewardInfo.RewardType.EXP:item.EXP=info.Num;break;case PLAYER.RewardInfo.RewardType.PHYSICAL:break;case PLAYER.RewardInfo.RewardType.GOLD:item.GOLD=info.Num;break;case PLAYER.RewardInfo.RewardType.DIAMOND:break;default:item.IconList.Add(info);break;}}
/// <summary>
/// Same sorting for a bare resource ID, parsed with a count of 0.
/// </summary>
void UpdateItem(int wipeID,string resouceID,ListItem_DungeonWipeResNew item){PLAYER.RewardInfo info=PLAYER.ParseReward(resouceID,0);if(info==null){return;}switch(info.Type){case PLAYER.RewardInfo.RewardType.EXP:item.EXP=info.Num;break;case PLAYER.RewardInfo.RewardType.PHYSICAL:break;case PLAYER.RewardInfo.RewardType.GOLD:item.GOLD=info.Num;break;case PLAYER.RewardInfo.RewardType.DIAMOND:break;default:item.IconList.Add(info);break;}}
public void SetWipeRes(PKS_ZC_DUNGEON_RAIDS rewardList){mRewardList=rewardList;}
void ResetScrollView(){mGrid.transform.parent.GetComponent<UIPanel>().clipOffset=new Vector2(0,0);mGrid.transform.parent.localPosition = ItemRootOriginPos;}
private Vector3 ItemRootOriginPos;
/// <summary>
/// Once the index passes the last child, the mask is lifted instead of starting another tween;
/// otherwise the item moves to its slot in 0.3 s.
/// </summary>
IEnumerator SetTweenPosition(float delayTime){yield return new WaitForSeconds(delayTime);if(mCurItemIdx < mGrid.transform.childCount){Transform curItem=mGrid.transform.GetChild(mCurItemIdx);TweenPosition tp=TweenPosition.Begin(curItem.gameObject,0.3f,-Vector3.up*(mStartOffset+mCurItemIdx*mItemHeight));tp.eventReceiver=gameObject;tp.callWhenFinished="StartItem";}else{EnableMask(false);}}
void EnableMask(bool enable){mTouchMask.gameObject.SetActive(enable);foreach(var item in mGrid.GetComponentsInChildren<ListItem_DungeonWipeResNew>()){item.SetTouchMask(enable);}}
/// <summary>
/// The index is advanced before the coroutine runs, so the tween moves the next item. Example: an
/// Init returning 3 gives a wait of 3*0.35 = 1.05 s.
/// </summary>
void StartItem(){if(mCurItemIdx>=0 && mCurItemIdx<mGrid.transform.childCount){Transform curItem=mGrid.transform.GetChild(mCurItemIdx);mCenterOnChild.CenterOn(curItem);}ListItem_DungeonWipeResNew[]items=mGrid.GetComponentsInChildren<ListItem_DungeonWipeResNew>();int btnCount=items[mCurItemIdx].Init(0.2f);float delayTime=btnCount*0.35f;mCurItemIdx++;StartCoroutine(SetTweenPosition(delayTime));SOUND.PlaySound("Sound/system/pickup");
}
}
