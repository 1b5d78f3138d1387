/*
 * Hosts the VIP screen, switching between recharge content, a per-level preview and the recharge
 * record. It also keeps the title's level and experience bar current. mState picks the view:
 * UpdateBtn shows the matching child and buttons, and OnInvalidate refreshes the title plus the
 * active view's data. Init sets the starting state and records whether the resources panel was
 * already visible, so closing hides that panel only if it was hidden before. OnPayFinish is a
 * one-shot static callback run and cleared on close.
 */
using UnityEngine;
using System.Collections.Generic;
public class Panel_VIP : IPanel {

	public enum State {
		Normal = 1, // 普通
		Preview = 2, // 预览
		Record = 3, // 记录
	}

    public delegate void PayBoxFinish();
    /// <summary>
    /// Static, so it outlives any one panel instance. OnCloseClick invokes it at most once and then
    /// resets it to null.
    /// </summary>
    public static PayBoxFinish OnPayFinish;


	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;
	UISlider mSlider;
	Transform mForeground;
	VIPManager mManager;
	VIPContent mContent;
	VIPPreview mPreview;
	VIPRecord mRecord;
	MsgPanel msgPanel;			// 支付窗口

    /// <summary>
    /// Captured in Init before this panel makes the resources panel visible in OnOpen.
    /// </summary>
    bool isResOpen = false;


	State mState = State.Normal;

	protected override void OnAwake()
	{
		UI.AddPanel<Panel_VIP>(this);
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);

		mContent = this.transform.FindChild("Content").GetComponent<VIPContent>();
		UIEventListener.Get(mSprites["Power"].gameObject).onClick = OnPowerClick;
		UIEventListener.Get(mSprites["Record"].gameObject).onClick = OnRecordClick;
		UIEventListener.Get(mSprites["Return"].gameObject).onClick = OnReturnClick;
		UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;

		mSlider = transform.GetComponentInChildren<UISlider>();
		mForeground = transform.Find("Title/Progress/Foreground");

		mManager = VIPManager.Inst;

		mContent = this.transform.FindChild("Content").GetComponent<VIPContent>();
		mPreview = this.transform.FindChild("VIPPreview").GetComponent<VIPPreview>();
		mRecord = this.transform.FindChild("Record").GetComponent<VIPRecord>();
		msgPanel = this.transform.FindChild("MsgPanel").GetComponent<MsgPanel>();
		mContent.gameObject.SetActive( true );
	}

    protected override void OnOpen()
    {
        Panel_Resources panel = UI.GetPanel<Panel_Resources>();

        UI.SetVisiblePanel<Panel_Resources>(true, false);
    }

    public void ChangeLayerToUI()
    {
        ZooUtil.ChangeLayersRecursively(this.transform, LayerMask.NameToLayer("UI"));
    }

    public void ChangeLayerToUI_Overstory()
    {
        ZooUtil.ChangeLayersRecursively(this.transform, LayerMask.NameToLayer("UI_Overstory"));
    }


	protected override void OnInvalidate() {
		UpdateVIPInfo ();

		if ( mState == State.Normal ) {
			mContent.Init();
		}
		else if ( mState == State.Preview ) {
			mPreview.UpdateTitle ();
		}
		else if ( mState == State.Record ) {
			mRecord.Init ();
		}
	}

	public void SetPowerEvent( bool enable ) {
		mSprites ["Power"].transform.FindChild ("Event").GetComponent<UISprite>().enabled = enable;
	}

	/// <summary>
	/// The state is set first because both UpdateBtn and OnInvalidate branch on it.
	/// </summary>
	public void OnPowerClick(GameObject obj) {
		mState = State.Preview;
		UpdateBtn ();
		OnInvalidate ();
	}

	void OnRecordClick(GameObject obj) {
		mState = State.Record;
		UpdateBtn ();
		OnInvalidate ();
	}

	/// <summary>
	/// Return only swaps the children back and reloads nothing, so the content view shows what it
	/// last loaded.
	/// </summary>
	void OnReturnClick(GameObject obj) {
		mState = State.Normal;
		UpdateBtn ();
	}

	void OnCloseClick(GameObject obj) {
        if (OnPayFinish != null)
        {
            OnPayFinish();
            OnPayFinish = null;
        }

        // The panel is hidden with SetVisible rather than removed and destroyed, so its fields and
        // state survive a later reopen.
        if (!isResOpen)
        {
            UI.SetVisiblePanel<Panel_Resources>(false, false);
        }
        SetVisible(false, false, false);
	}

	void UpdateVIPInfo() {
		int lower, upper;
		int curExp = 0;
		// VIP
		mManager.VIPLevel = Calc.GetVIPLevelByExp (mManager.VIPExp, out lower, out upper, out curExp);
		mLabels ["VIP"].text = TEXT.LABEL ("VIPLabel") + mManager.VIPLevel;
		// With lower 100, upper 300 and curExp 50, the bar is 50 / 200 = 0.25 and diffExp below is
		// 300 - 100 - 50 = 150. An empty bar hides its foreground sprite entirely.
		mSlider.value = (float)curExp / (float)(upper - lower);
		if ( mSlider.value == 0 ) {
			mForeground.gameObject.SetActive(false);
		}
		else {
			mForeground.gameObject.SetActive(true);
		}
		// 距离下一等级所需
		int diffExp = upper - lower - curExp;
		int nextLevel = 0;
		// At or above MaxLevel, the hint reports the maximum level instead of the experience left.
		if ( mManager.VIPLevel >= mManager.MaxLevel ) {
			mLabels ["Ptip"].text = TEXT.LABEL ("AlreadyMaxLevel");
		}
		else {
			nextLevel = mManager.VIPLevel + 1;
			mLabels ["Ptip"].text = string.Format( TEXT.LABEL ("VIPRest"), diffExp, nextLevel);
		}
	}

	void UpdateBtn() {
		if ( mState == State.Normal ) {
			mSprites ["Power"].gameObject.SetActive (true);
			mSprites ["Record"].gameObject.SetActive (false);
			mSprites ["Return"].gameObject.SetActive (false);
			mContent.gameObject.SetActive(true);
			mPreview.gameObject.SetActive(false);
			mRecord.gameObject.SetActive(false);
		}
		else {
			mSprites ["Power"].gameObject.SetActive (false);
			mSprites ["Record"].gameObject.SetActive (false);
			mSprites ["Return"].gameObject.SetActive (true);
			if ( mState == State.Record ) {
				mContent.gameObject.SetActive(false);
				mPreview.gameObject.SetActive(false);
				mRecord.gameObject.SetActive(true);
				// Entering the record view resets paging: the page counter goes to 0, the manager
				// is cleared, and then the first page is requested.
				mManager.curRecPage = 0;
				mManager.Clear();
				mManager.RequestNextPage();
			}
			else if( mState == State.Preview ) {
				mContent.gameObject.SetActive(false);
				mPreview.gameObject.SetActive(true);
				mRecord.gameObject.SetActive(false);
				mPreview.Init();
			}
		}
	}

	public void ShowMsgPanel(RechargeItem item)
	{
		msgPanel.Init( item);
		msgPanel.gameObject.SetActive(true);
	}

	/// <summary>
	/// Visibility of the resources panel is read before anything else so OnCloseClick can restore
	/// it. OnInvalidate is not called here, so the content view is filled by its own Start.
	/// </summary>
	public void Init(State state = State.Normal) {
        isResOpen = UI.IsPanelVisible<Panel_Resources>();
		mState = state;
		UpdateBtn ();
		UpdateVIPInfo ();
	}

	public void UpdateRecord() {
		mRecord.gameObject.SetActive(true);
		mRecord.Init();
	}
}
