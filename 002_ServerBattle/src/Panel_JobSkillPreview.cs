/*
 * Builds a preview tree of jobs: the basic job at the root, the two next jobs from GetNextJobs as
 * the left and right branches, and each branch extended along GetNextJob with items cloned under
 * line transforms. Each item gets Cur, Unlock or Lock mode from the manager's state. mListenerList
 * holds every item so ReflushSelect can highlight one; mItemList holds only the clones, which
 * Release destroys.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_JobSkillPreview : IPanel {

	ListItem_JobItem mRoot;
	ListItem_JobItem mLeftRoot;
	ListItem_JobItem mRightRoot;
	
	JobChangingInfo mBasicJob;
	JobChangingInfo mBasicLeft;
	JobChangingInfo mBasicRight;

	List<ListItem_JobItem> mItemList = new List<ListItem_JobItem>();
	List<ListItem_JobItem> mListenerList = new List<ListItem_JobItem>();

	Transform leftLine2;
	Transform leftLine3;
	Transform rightLine2;
	Transform rightLine3;

	protected override void OnAwake(){

		UI.AddPanel<Panel_JobSkillPreview>(this);
		
		SetShowPosition(new Vector2(0, 0));
		
		//start create job
		mRoot = transform.FindChild("ListItem_JobItem").GetComponent<ListItem_JobItem>();
		mLeftRoot = transform.Find("LeftLine/ListItem_JobItem").GetComponent<ListItem_JobItem>();
		mRightRoot = transform.Find("RightLine/ListItem_JobItem").GetComponent<ListItem_JobItem>();

		leftLine2 = transform.Find("LeftLine/LeftLine2");
		leftLine3 = transform.Find("LeftLine/LeftLine3");

		rightLine2 = transform.Find("RightLine/RightLine2");
		rightLine3 = transform.Find("RightLine/RightLine3");
	}

	/// <summary>
	/// The lists only grow, so Release must run before Init is called again, or items are
	/// duplicated.
	/// </summary>
	public void Init(){
		//start init skill
		InitBasic();
		InitLeft();
		InitRight();
		
		UI.GetPanel<Panel_SkillPreview>().Init(PLAYER.CurrentActor.jobData, Panel_SkillPreview.Mode.Cur);
	}

	public void Release() {
		for (int i = 0; i < mItemList.Count; i ++) {
			Destroy(mItemList[i].gameObject);
		}
		mItemList.Clear();
		mListenerList.Clear();
	}
	
	private void InitBasic() {
		mBasicJob = JobChangingManager.GetBasicJob();
		if (mBasicJob.IsPlayerCurJob) {
			mRoot.Init(mBasicJob, Panel_SkillPreview.Mode.Cur);
		}
		else {
			mRoot.Init(mBasicJob, Panel_SkillPreview.Mode.Unlock);
		}
		mListenerList.Add(mRoot);
		
		List<JobChangingInfo> ret = JobChangingManager.GetNextJobs(mBasicJob);
		// Needs GetNextJobs to return at least two jobs; the first becomes the left branch and the
		// second the right.
		mBasicLeft = ret[0];
		mBasicRight = ret[1];
	}
	
	private void InitLeft() {
		InitItem(mLeftRoot, mBasicLeft);
		mListenerList.Add(mLeftRoot);
		if (!mBasicLeft.IsFinal) {
			InitNext(mBasicLeft, true);
		}
	}
	
	/// <summary>
	/// The unlock check comes first, so an unlocked job shows Unlock even if it is also the
	/// player's current job.
	/// </summary>
	private void InitItem(ListItem_JobItem item, JobChangingInfo info) {
		bool bUnlock = JobChangingManager.IsJobUnlock(info.ID);
		if (bUnlock) {
			item.Init(info, Panel_SkillPreview.Mode.Unlock);
		}
		else if (info.IsPlayerCurJob) {
			item.Init(info, Panel_SkillPreview.Mode.Cur);
		}
		else {
			item.Init(info, Panel_SkillPreview.Mode.Lock);
		}
	}
	
	/// <summary>
	/// Follows GetNextJob from the given job until it returns null, cloning one scaled item per
	/// step.
	/// </summary>
	private void InitNext(JobChangingInfo info, bool isLeft) {
		JobChangingInfo lastJob = null;
		JobChangingInfo curJob = info;
		do {
			lastJob = JobChangingManager.GetNextJob(curJob);
			if (lastJob != null) {
				// 克隆对象。
				Transform parent = null;
				if (isLeft) {
					parent = mLeftRoot.transform;
					// Clones 0 and 1 go under leftLine2 and leftLine3, and clones 2 and 3 go under
					// the right lines. Any other clone falls back to its branch root, so the right
					// side expects the left side to have made exactly two.
					if (mItemList.Count == 0)
						parent = leftLine2;
					else if (mItemList.Count == 1)
						parent = leftLine3;
				}
				else {
					parent = mRightRoot.transform;
					if (mItemList.Count == 2)
						parent = rightLine2;
					else if (mItemList.Count == 3)
						parent = rightLine3;
				}
				ListItem_JobItem item = UI.CreateListItem<ListItem_JobItem>(parent, Vector3.zero);
				item.transform.localScale = Vector3.one * 1.1f;
				
				InitItem(item, lastJob);
		
				mItemList.Add(item);
				
				//control by click
				mListenerList.Add(item);
				
				curJob = lastJob;
			}
		} while (lastJob != null);
	}
	
	private void InitRight() {
		InitItem(mRightRoot, mBasicRight);
		mListenerList.Add(mRightRoot);
		if (!mBasicRight.IsFinal) {
			InitNext(mBasicRight, false);
		}
	}

	//calculate height
	private int GetHeight(Transform tran){
		return Mathf.CeilToInt(NGUIMath.CalculateRelativeWidgetBounds(tran).size.y);
	}

	/// <summary>
	/// id is compared with each item's GameObject instance ID; the match gets a warm tint (255,
	/// 209, 149), and every other item is reset to white.
	/// </summary>
	public void ReflushSelect(int id){
		foreach(ListItem_JobItem item in mListenerList)
		{
			if(item.gameObject.GetInstanceID() == id)
			{
				item.SetSelect(true, 255, 209, 149);
			}
			else
			{
				item.SetSelect(false, 255, 255, 255);
			}
		}
	}
}
