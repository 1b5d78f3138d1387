/*
 * Runs the skill inventory panel, which slides in from a hidden position and picks its layout from
 * a phase number. It also switches between basic mode and level-up mode. OnOpen saves the root
 * panel depth, raises it, and invalidates. OnInvalidate works out the phase from the player level
 * and the job level, passes the phase and the level-up flag to the slot, left and right
 * sub-panels, and then tweens the panel to Pos1 or Pos2. A leftward drag or swipe past a threshold
 * leaves hide mode and lays the panel out again. Clicking the mask slides it back to Pos0, and
 * after FadeInTime it hides and restores the saved depth. The static guide wrappers get callbacks
 * at set points in this flow.
 */
using UnityEngine;
using System.Collections;

public class Panel_SkillOP : IPanel
{
	/// <summary>
	/// Static guide hooks shared by every instance. When Done is set, it is called after a phase-1
	/// slide-in and after each button click.
	/// </summary>
	static public GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
	/// <summary>
	/// When Back is set, it is called with 1 each time the mask is clicked to close the panel.
	/// </summary>
	static public GuideCallBackWrapper GuideBackList = new GuideCallBackWrapper();
	
	private const string SkillLevelUpLabel = "skill_levelup";
	private const string BasicLabel = "basic";
	
	
	private SkillInventorySlots mSlots;
	private SkillInventoryLeftPanel mLeft;
	private SkillInventoryRightPanel mRight;
	private UISprite mBasicLabel;
	private UISprite mLevelUpLabel;
	
	private Transform mTrans;
	private Transform mSkillLevelUp;
	private Transform mEvent;
	private Transform mBack;
	private Transform mBtn;
	private Transform mDrag;
	
	/// <summary>
	/// Write-only. The value takes effect at the next Invalidate, through UpdateBtn.
	/// </summary>
	public bool LevelUpMode {set{mInLevelUpMode = value;}}
	
	private Panel_SkillDetailInfo mDetailInfo;
	
	bool mInLevelUpMode;
	/// <summary>
	/// Holds 0, 1 or 2 from UpdatePhaseNum. It picks the slide target and decides whether the right
	/// panel is shown.
	/// </summary>
	int mPhaseNum;
	/// <summary>
	/// Captured in OnOpen and written back in DelayDisappear after the close tween.
	/// </summary>
	int mSavedRootDepth;
	
	//Mask on Click Effect
	bool mFirUpdate;
	/// <summary>
	/// Mouse position recorded on the first frame the button is down after opening. Later frames
	/// measure the swipe against it.
	/// </summary>
	Vector3 mTouchPos = new Vector3();
	/// <summary>
	/// Once set, by a button release or a triggered swipe, OnUpdate skips all swipe checks until
	/// the next OnOpen clears it.
	/// </summary>
	bool mTouchUp = false;
	
	float FadeInTime = 0.2f;
	/// <summary>
	/// Pos0 is the hidden resting position. Pos1 and Pos2 are the slide-in targets for phase 1 and
	/// phase 2.
	/// </summary>
	public Vector3 Pos0 = new Vector3();
	public Vector3 Pos1 = new Vector3();
	public Vector3 Pos2 = new Vector3();
	
	/// <summary>
	/// Thresholds in screen units. TouchOffset applies to the accumulated mouse swipe in OnUpdate,
	/// and DragOffset applies to a single drag delta on the Drag object.
	/// </summary>
	public float TouchOffset = 10.0f;
	public float DragOffset = 2.5f;
	public Vector2 BtnOffsetPos = new Vector2(0.0f, 0.0f);
	

    public int LevelUpSkillID = -1;

	public int SetRootDepth = 50;
	
	/// <summary>
	/// While true, UpdateLayoutPos keeps the panel at Pos0 and shows the drag catcher instead of
	/// sliding in.
	/// </summary>
	public bool HideMode=false;
	
	override protected void OnAwake()
	{
		mTrans = transform;
		mBtn = mTrans.FindChild("Btn");
		mSkillLevelUp = mBtn.FindChild("LevelUp");
		mEvent = mSkillLevelUp.FindChild("Sprite_Event");
		mBack = mBtn.FindChild("Back");
		mSlots = mTrans.FindChild("Slot").GetComponent<SkillInventorySlots>();
		mLeft = mTrans.FindChild("BasicSkill").GetComponent<SkillInventoryLeftPanel>();
		mRight = mTrans.FindChild("ComboSkill").GetComponent<SkillInventoryRightPanel>();
		mBasicLabel = mTrans.FindChild("BasicSkill").FindChild("Sprite_BasicLabel").GetComponent<UISprite>();
		mLevelUpLabel = mTrans.FindChild("BasicSkill").FindChild("Sprite_LevelUpLabel").GetComponent<UISprite>();
		mDetailInfo = mTrans.FindChild("SkillDetailInfo").GetComponent<Panel_SkillDetailInfo>();
		mDrag = mTrans.FindChild("Drag");
		
		// The level-up and back buttons share one toggle, so whichever of the two is visible flips
		// the mode.
		UIEventListener.Get(mSkillLevelUp.FindChild("Sprite_BtnBG").gameObject).onClick += BtnClick;
		UIEventListener.Get(mBack.FindChild("Sprite_BtnBG").gameObject).onClick += BtnClick;
		UIEventListener.Get(mTrans.FindChild("Sprite_Mask").gameObject).onClick += CloseClick;
		UIEventListener.Get(mDrag.gameObject).onDrag += OnDrag;
		
		mDetailInfo.gameObject.SetActive(false);
		SetShowPosition(Pos0);
	}
	
	override protected void OnOpen()
	{
		SOUND.PlaySound("Sound/system/skill_onopen2");
		mFirUpdate = true;
		mTouchUp = false;
		
		// Reset to Pos0 first, because UpdateLayoutPos starts a slide only when the panel sits
		// exactly at Pos0.
		mTrans.localPosition = Pos0;
		mSavedRootDepth = UI.GetRootPanel().depth;
		UI.GetRootPanel().depth = SetRootDepth;
		Invalidate();
		
		PLAYER.DisableAutoHuntMode();
		if(UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
		PLAYER.ResetAuto(false);
	}
	
	override protected void OnInvalidate()
	{
	
		// The phase must be computed before it is pushed into the sub-panels below.
		UpdatePhaseNum();
		UpdateBtn();

		mSlots.PhaseMode = mPhaseNum;
		mLeft.PhaseMode = mPhaseNum;
		mSlots.OnInvalidate();
		mLeft.OnInvalidate();
		
		// Only phase 2 refreshes and shows the combo-skill panel.
		if(mPhaseNum == 2)
		{		
			mRight.PhaseMode = mPhaseNum;
			mRight.OnInvalidate();

			mRight.gameObject.SetActive(true);
		}
		else 
		{
			mRight.gameObject.SetActive(false);
		}

		UpdateLayoutPos();
	}
	
	void UpdateLayoutPos()
	{
		if(HideMode)
		{
			mTrans.localPosition = Pos0;
			mDrag.gameObject.SetActive(true);
			return;
		}
		
		// Once the panel has moved off Pos0, later invalidations such as a mode toggle return here
		// without restarting the slide or touching the drag object.
		if(mTrans.localPosition != Pos0)
			return;
		
		// Phase 0 plays no sound and starts no tween. The panel stays at Pos0, and the drag
		// catcher is still hidden.
		if(mPhaseNum == 1)
		{
			SOUND.PlaySound("Sound/system/skill_window_open");
			mTrans.localPosition = Pos0;
			TweenPosition.Begin(gameObject, FadeInTime, Pos1);
			
			if (GuideDoneList.Done != null)
				GuideDoneList.Done();
		}
		else if(mPhaseNum == 2)
		{
			SOUND.PlaySound("Sound/system/skill_window_open");
			mTrans.localPosition = Pos0;
			TweenPosition.Begin(gameObject, FadeInTime, Pos2);
		}
		mDrag.gameObject.SetActive(false);
	}
	
	void OnDrag(GameObject go, Vector2 vec)
	{
		// A positive dot product with -right means the delta has a leftward x part. For example,
		// (-3, 1) gives 3, and its magnitude of about 3.16 exceeds 2.5, so the panel leaves hide
		// mode and slides in.
		if(Vector2.Dot(vec, - Vector2.right) > 0.0f)
		{
			if(vec.magnitude > DragOffset)
			{
				HideMode = false;
				mTouchUp = true;
				mDrag.gameObject.SetActive(false);
				Invalidate();
			}
		}
		
	}
	
	override protected void OnUpdate()
	{
		//Touch Effect
		if(mTouchUp)
			return;
		
		if(Input.GetMouseButtonUp(0))
			mTouchUp = true;
		
		// Example: the press starts at x 500 and the mouse is now at x 488. That gives vec (-12,
		// 0), whose leftward length of 12 exceeds TouchOffset 10 and triggers the slide.
		if(mFirUpdate)
        {
            if(Input.GetMouseButton(0))
			{
	            mTouchPos = Input.mousePosition;
				mFirUpdate = false;
			}
        }
        else if(Input.GetMouseButton(0))
        {
            // Converting the Vector3 difference to Vector2 drops the z part.
            Vector2 vec = Input.mousePosition - mTouchPos;	
			
			if(Vector2.Dot(vec, - Vector2.right) > 0.0f)
			{
	            if(vec.magnitude > TouchOffset)
				{
					HideMode = false;
					mTouchUp = true;
					mDrag.gameObject.SetActive(false);
					Invalidate();
				}
			}
        }
	}
	
	void CloseClick(GameObject go)
	{
		// Cleared so that a later open starts in basic mode. The hide is delayed so the slide-out
		// tween can finish first.
		mInLevelUpMode = false;
		LayoutFadeOut();
		StartCoroutine(DelayDisappear());
		if(GuideBackList.Back != null)
			GuideBackList.Back(1);
	}
	
	void LayoutFadeOut()
	{
		SOUND.PlaySound("Sound/system/skill_window_close");
		TweenPosition.Begin(gameObject, FadeInTime, Pos0);
	}
	
	IEnumerator DelayDisappear()
	{
		yield return new WaitForSeconds(FadeInTime);
		SetVisible(false);
		UI.GetRootPanel().depth = mSavedRootDepth;
		mDrag.gameObject.SetActive(false);
		// In Normal mode the skill slot bar is shown again. In JJC mode the arena's ModelRoot is
		// moved back to the origin instead.
		if( PLAYER.SkillInventoryMode == PLAYER.InventoryMode.Normal)
			UI.GetPanel<Panel_SkillSlot>().SetVisible(true);
		else if(PLAYER.SkillInventoryMode == PLAYER.InventoryMode.JJC)
			UI.GetPanel<Panel_Arena>().transform.Find("ModelRoot").transform.localPosition = Vector3.zero;
	}
	
	void BtnClick(GameObject go)
	{
		// After the toggle, Invalidate swaps labels and buttons through UpdateBtn. The panel does
		// not re-slide, because it has already left Pos0.
		mInLevelUpMode = !mInLevelUpMode;
		
		Invalidate();
		
		SOUND.PlaySound(SOUND_PATH.BtnClick1);
		
		if(GuideDoneList.Done != null)
				GuideDoneList.Done();
		
	}

    /// <summary>
    /// The phase is the lower of two tiers. The player level gives 0 below 5, 1 from 5 to 12, and 2
    /// from 13 up. The job "Level" gives 0 below 3, 1 for 3 to 4, and 2 from 5 up. For example,
    /// player level 15 with job level 3 gives min(2, 1) = 1.
    /// </summary>
    void UpdatePhaseNum()
	{
		int slotNum = 0;
		int jobNum = 0;
		int playerLevel = PLAYER.CurrentActor.Info.level;
		int jobLevel = PLAYER.actorData.GetInt("Level");
		
		if(playerLevel < 5)
		{
			slotNum = 0;
		}
		else if(playerLevel >= 5 && playerLevel < 13)
		{
			slotNum = 1;
		}
		else if(playerLevel >= 13)
		{
			slotNum = 2;
		}
		
		if(jobLevel < 3)
		{
			jobNum = 0;
		}
		else if(jobLevel >= 3 && jobLevel < 5)
		{
			jobNum = 1;
		}
		else
		{
			jobNum = 2;
		}
		
		mPhaseNum = (slotNum > jobNum) ? jobNum : slotNum;
	}
	
	void UpdateBtn()
	{
		if(mInLevelUpMode)
		{
			SwitchLeftLabel(false);
			mLeft.LevelUpMode = true;
			mRight.LevelUpMode = true;
			mSlots.LevelUpMode = true;
		}
		else
		{	
			SwitchLeftLabel(true);
			mLeft.LevelUpMode = false;
			mRight.LevelUpMode = false;
			mSlots.LevelUpMode = false;
		}
		
		// The mode buttons are hidden entirely in JJC mode.
		if(PLAYER.SkillInventoryMode == PLAYER.InventoryMode.JJC)
		{
			mBtn.gameObject.SetActive(false);
		}
		else
		{
			mBtn.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Fades the event sprite on the level-up button in or out through alpha. The call is ignored
	/// while level-up mode is on.
	/// </summary>
	public void SetBtnEvent(bool show)
	{
		if(mInLevelUpMode)
			return;
		
		if(show)
		{
			mEvent.GetComponent<UISprite>().alpha = 1.0f;
		}
		else
		{
			mEvent.GetComponent<UISprite>().alpha = 0.0f;
		}
	}
	
	/// <summary>
	/// True shows the level-up button and the basic label. False shows the level-up label and the
	/// back button.
	/// </summary>
	void SwitchLeftLabel(bool basicMode)
	{
		mSkillLevelUp.gameObject.SetActive(basicMode);
		mBasicLabel.gameObject.SetActive(basicMode);
		mLevelUpLabel.gameObject.SetActive(!basicMode);
		mBack.gameObject.SetActive(!basicMode);
	}
	
	/// <summary>
	/// Hides the detail popup and turns its mask back on for the next showing.
	/// </summary>
	public void DisableDetailInfo()
	{
		mDetailInfo.gameObject.SetActive(false);
		mDetailInfo.EnableMask(true);
	}
	
	public void DisableDetailInfoMask()
	{
		mDetailInfo.EnableMask(false);
	}
	
		
	public void UpdateDetailInfo(
		Share.SkillInfo info,
		Vector3 iconPos,
		bool fixPos = false
		)
	{
		// By default the popup is placed at world x = icon x + 0.4, y 0. With fixPos, combo skills
		// use the popup's OffsetX in local space instead.
		float offset = 0.4f;
		float mOffset = 0.0f;
		if(fixPos)
		{
			if(Share.SkillInfo.IsComboSkill(info.skillID))
			{
				mDetailInfo.transform.localPosition = new Vector3(mDetailInfo.OffsetX , 0.0f,0.0f);
			}
			else
				mDetailInfo.transform.position = new Vector3(offset + iconPos.x, 0.0f,0.0f);
		}
		else
			mDetailInfo.transform.position = new Vector3(offset + iconPos.x, 0.0f,0.0f);
		
		// In phase 1 the earlier placement is overridden with a fixed local x of -720.
		if(mPhaseNum ==1)//Skill Press
		{
			Vector3 pos = new Vector3(-720.0f,0.0f,0.0f);
			mDetailInfo.transform.localPosition = pos;
		}
		// Keeps the local x and y but forces local z to 0, because the world-space placement above
		// may have left a nonzero local z.
		mDetailInfo.transform.localPosition = new Vector3(mDetailInfo.transform.localPosition.x,mDetailInfo.transform.localPosition.y,0.0f);
		
		mDetailInfo.gameObject.SetActive(true);
		mDetailInfo.OnInvalidate(info);
	}
	

}
