/*
 * Slides in a side panel that previews one job's details, basic skills and 3D model, and lets the
 * player start a job change. Init must run before the panel is invalidated or the change button is
 * used, because it stores the actor and fills mJobInfo and mPreJobName from the JobCharacter
 * table. Opening tweens the panel to x -215 and moves the character viewer from
 * Panel_CharacterInfo to this panel's own Character object. Closing tweens it back to x 188 and
 * reverses that swap on a timer before the panel closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel_JobPreview : IPanel 
{
	private Dictionary< string, UILabel> mLabels;
	private Dictionary< string, UISprite> mSprites;
	
	private bool mCanChangeJob = false;

	private JobInf mJobInfo = new JobInf();
	
	private Actor mActor = null;

    private Vector3 mSkillListInitPos = new Vector3();
    private ListItem_SkillSimpleIcon[] mSkillArray = null;
    private string mPreJobName = null;

    /// <summary>
    /// Not set in this class; OnClickChange looks up the Job row for this ID, so it must hold a
    /// valid ID by then.
    /// </summary>
    public int SelectedJobID = -1;
	
	/// <summary>
	/// Static, so one guide callback is shared by every instance; OnClickChange invokes Done when
	/// it is assigned.
	/// </summary>
	public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
	
	protected override void OnAwake()
	{
		UI.AddPanel(this);

        SetShowPosition(new Vector2(188f, 0f));

		mLabels = UI.GetUIElement<UILabel>( transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mSkillArray = GetComponentsInChildren<ListItem_SkillSimpleIcon>();

        UIEventListener.Get(mSprites["ButtonChange"].gameObject).onClick += OnClickChange;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick += OnClickMask;

        // Captured once so OnOpen can put the skill list back at its starting position each time
        // the panel opens.
        mSkillListInitPos = transform.FindChild("SkillList").transform.localPosition;
	}
	
	private void OnClickMask(GameObject go)
	{
        Close_go();
	}
	
	private void OnClickChange(GameObject go)
	{
		// 转职确认
		Panel_JobChangingConfirm jobChangingConfirm = UI.GetPanel< Panel_JobChangingConfirm>();
		// The current job's name comes from the actor's jobID. The dialog receives mJobInfo.Name
		// as the preview name and the Job table name of SelectedJobID as NextJobName.
		DataProperty.Data currJobData = DataProperty.DataListManager.inst.GetData("Job",mActor.Info.jobID);

		jobChangingConfirm.NextJobName = (DataProperty.DataListManager.inst.GetData("Job",SelectedJobID) ).Name;
		jobChangingConfirm.Init(currJobData.GetString("JobName"),mJobInfo.Name);
		jobChangingConfirm.SetVisible(true, false, false);
		
		if(GuideDoneList.Done != null)
			GuideDoneList.Done();
	}
	
	protected override void OnOpen()
	{
        StorePanelInfo();
		transform.FindChild("SkillList").transform.localPosition = mSkillListInitPos;
	}
	
	protected override void OnClose()
	{

	}

    public void Close_go()
    {
        TweenPosition.Begin(this.gameObject, 0.25f, new Vector2(188f, 0));
        SOUND.PlaySound(SOUND_PATH.BtnClick2);
        StartCoroutine(Close_wait());
    }
	
	void UpdateSkillList()
	{
        int[] skills = Share.SkillInfo.GetBasicSkillIDsByJob(mPreJobName);
        // Fills at most as many icons as exist. With 3 skills and 5 icons, icons 0 to 2 are shown
        // and 3 and 4 are hidden; with 7 skills and 5 icons, only the first 5 skills are shown.
        int num = skills.Length > mSkillArray.Length ? mSkillArray.Length : skills.Length;
		int index = 0;
		for(; index < num ; index++)
		{
			mSkillArray[index].gameObject.SetActive(true);
			mSkillArray[index].Init(skills[index]);
			mSkillArray[index].OnInvalidate();
		}
		
		for(; index < mSkillArray.Length ; index++)
		{
			mSkillArray[index].gameObject.SetActive(false);
		}
	}
	
	void StorePanelInfo()
	{
        TweenPosition.Begin(this.gameObject, 0.2f, new Vector2(-215f, 0f));
        transform.FindChild("Character").gameObject.SetActive(true);
        UI.GetPanel<Panel_CharacterInfo>().GetComponent<EquipCharViewer>().enabled = false;
	}
	
	void RecoverPanelInfo()
	{

	}
	
	IEnumerator Close_wait()
	{
		StartCoroutine(CloseViewer_wait());
		// The viewer swap back runs at 0.15 seconds and the panel closes at 0.23 seconds, both
		// inside the 0.25 second slide-out started by Close_go.
		yield return new WaitForSeconds(0.23f);
		OnButtonClose();
	}
	
	IEnumerator CloseViewer_wait()
	{
		yield return new WaitForSeconds(0.15f);
        UI.GetPanel<Panel_CharacterInfo>().GetComponent<EquipCharViewer>().enabled = true;
		transform.FindChild("Character").gameObject.SetActive(false);
	}
	
	protected override void OnInvalidate()
	{
		UpdateInfo();
		UpdateSkillList();
		UpdateBtn();
	}
	
	void UpdateInfo()
	{
		mLabels["Job"].text 		= mJobInfo.Name;
		mLabels["BloodType"].text 	= mJobInfo.BloodType;
		mLabels["AttackType"].text 	= mJobInfo.AttackType;
		mLabels["DamageType"].text 	= mJobInfo.DamageType;
	}
	
	void UpdateBtn()
	{
		// The collider is toggled together with the look, so a gray button also ignores clicks.
		mSprites["ButtonChange"].GetComponent<BoxCollider>().enabled = mCanChangeJob;
		if(mCanChangeJob)
		{
			mSprites["ButtonChange"].spriteName = "btn_green";
			mLabels["BtnChange"].effectColor = new Color(0.23137255f,0.42745098f,0.15686275f);
			mLabels["BtnChange"].text = TEXT.LABEL("JobPreViewChangeJob");
		}
		else
		{
			mSprites["ButtonChange"].spriteName = "btn_gray";
			mLabels["BtnChange"].effectColor = new Color(0.31764707f,0.31764707f,0.31764707f);
			mLabels["BtnChange"].text = TEXT.LABEL("JobPreViewChangeError");
		}
	}
	
	public void Init(Actor actor,int index, bool canChangeJob)
	{
		mActor = actor;
		mCanChangeJob = canChangeJob;
		
		// For female actors the job name gets a 2 suffix, and both UpdateSkillList and the
		// character viewer use that suffixed name.
		string post = mActor.GetPlayerSex() == (uint)PlayerSex.FEMALE ? "2" : string.Empty;

		DataProperty.Data jobCharacterData = DataProperty.DataListManager.inst.GetData("JobCharacter", index);
		mJobInfo.Name = jobCharacterData.Name;
		mJobInfo.BattlePower = jobCharacterData.GetInt("Power");
		mJobInfo.BloodType = jobCharacterData.GetString("BloodType");
		mJobInfo.AttackType = jobCharacterData.GetString("AttackType");
		mJobInfo.DamageType = jobCharacterData.GetString("DamageType");
		mPreJobName = jobCharacterData.GetString("JobName") + post;

		Transform char3d = transform.FindChild("Character");
		EquipCharViewer equipCharViewer = char3d.GetComponent<EquipCharViewer>();
		if (equipCharViewer != null)
			equipCharViewer.EnableCreateModelByJob(mPreJobName);
		// The model object stays hidden until StorePanelInfo activates it on open.
		char3d.gameObject.SetActive(false);
	}

	#region PanelInf
	
	struct JobInf
    {
        public string Name;
        public int BattlePower;
        public string BloodType;
		public string AttackType;
		public string DamageType;
    }

    struct PanelInfo
    {
        public IPanel Panel;
        public bool Visible;
        public Vector2 Pos;
    }

    #endregion
}
