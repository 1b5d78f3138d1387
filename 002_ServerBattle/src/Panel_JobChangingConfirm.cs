/*
 * Confirmation dialog for changing the player's job. Init stores the source and target job names
 * and loads their face textures, OnOpen writes the names into the labels, and the Confirm and
 * Cancel sprites send the change request or close the panel. Static guide callbacks shared by all
 * instances are invoked after either choice when they are set.
 */
using UnityEngine;
using DataProperty;
using System.Collections.Generic;

public class Panel_JobChangingConfirm : IPanel {
	private Dictionary<string, UILabel>	mLabels;					// 레이블
	private Dictionary<string, UISprite>	mSprites;					// 스프라이트
	private UITexture	mLeftJob;
	private UITexture	mRightJob;
	
	private string mSrcText;
	private string mDstText;
	public string NextJobName;
	public int ZDepth = -7;
	
    /// <summary>
    /// Static, so a guide can hook Done or Back without holding a panel instance.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    public static GuideCallBackWrapper GuideBackList = new GuideCallBackWrapper();

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		mLeftJob = transform.FindChild("JobLeft").GetComponent<UITexture>();
		mRightJob = transform.FindChild("JobRight").GetComponent<UITexture>();

		UIEventListener.Get(mSprites["Confirm"].gameObject).onClick += new UIEventListener.VoidDelegate(OnClickConfirm);
		UIEventListener.Get(mSprites["Cancel"].gameObject).onClick += new UIEventListener.VoidDelegate(OnClickCancel);
	}

	void OnClickConfirm(GameObject go)
	{
		// Sends NextJobName, which is set separately from Init's display texts; the panel hides
		// before the guide's Done hook runs.
		NET.GAME_REQ.Request_ChangeJob(NextJobName, PLAYER.CurrentActor.GetPlayerSex());
		SetVisible(false);
        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }
		
		UI.Wait(true);
	}

	void OnClickCancel(GameObject go)
	{
		OnButtonClose();

        if (GuideBackList.Back != null)
        {
            GuideBackList.Back(1);
        }
	}


	protected override void OnOpen()
	{
		mLabels["srcName"].text = mSrcText;
		mLabels["targetName"].text = mDstText;
		mLabels["dest"].text = mDstText + "?";
		// Only z changes, to ZDepth (-7 by default).
		transform.position = new Vector3(transform.position.x, transform.position.y, ZDepth);
	}
	
	public void Init(string srcJob, string targetJob)
	{
		mSrcText = srcJob;
		mDstText = targetJob;

		// The path is UI/Texture/Job/face_ plus the Job row's Icon, an underscore and its Gender;
		// OnAwake must have run first so that mLeftJob exists.
		mLeftJob.mainTexture = Singleton<ResManager>.inst.ResLoad("UI/Texture/Job/face_" + 
		                                                          DataListManager.inst.GetData("Job", GetJobName(srcJob)).GetString("Icon") +"_" +
	                                                              DataListManager.inst.GetData("Job", GetJobName(srcJob)).GetString("Gender") as string,typeof(Texture)) as Texture;
        
		mRightJob.mainTexture = Singleton<ResManager>.inst.ResLoad("UI/Texture/Job/face_" + 
		                                                           DataListManager.inst.GetData("Job", GetJobName(targetJob)).GetString("Icon") +"_" +
	                                                              DataListManager.inst.GetData("Job", GetJobName(targetJob)).GetString("Gender") as string,typeof(Texture)) as Texture;
	}

	/// <summary>
	/// Appends 2 to JobName when the player's sex is 2, so JobName X becomes X2; otherwise JobName
	/// is returned unchanged.
	/// </summary>
	string GetJobName(string text)
	{
		Data jdata = DataListManager.inst.GetData("JobCharacter", text);
		string ch = PLAYER.CurrentActor.GetPlayerSex() == 2 ? "2" : string.Empty;
		return jdata.GetString("JobName") + ch;
	}

}
