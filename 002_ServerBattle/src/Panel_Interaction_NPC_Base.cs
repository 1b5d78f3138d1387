/*
 * Base for NPC dialogue panels. SetNPCScene hides HUD panels, points the camera at mNPC in Zoom
 * mode, and moves the map, NPC and player objects onto layer NPCLAYER while saving their previous
 * layers. RecoverNPCScene undoes those steps from the saved camera mode and layer lists, so it
 * must follow SetNPCScene. GetTextEmotion loads one TextEmotion row into the fields that the
 * emotion and sound methods read, so it must run before them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using Share;
public class Panel_Interaction_NPC_Base: IPanel
{
	
	
	/// <summary>
	/// This layer is given to every object that StoreLayout touches.
	/// </summary>
	public	int NPCLAYER=11;
	
	protected bool mLeftMode = true;

	protected ZooGameCamera.CameraMode mStoreM3Mode;
	protected Actor mNPC;

	protected List<int> mMapLayer=new List<int>();
	protected List<int> mNPCLayer=new List<int>();
	protected List<int> mPlayerLayer=new List<int>();
	protected string mTotalMsg;
	
	protected int mEmotionID;
	protected float mEmo_Delay;
	
	protected int m_pcEmotionID;
	protected float m_pcEmo_Delay;
	
	protected string mTextSoundPath;
	protected string mWordSoundPath;
	
	protected Data mData;
	
	// Camera Info 
	private void StoreCameraInfo() 
	{
		// The current mode is saved before Init switches to Zoom, so RecoverCameraInfo can restore
		// it.
		mStoreM3Mode = Singleton<ZooGameCamera>.inst.cameraMode;
		
		Singleton<ZooGameCamera>.inst.Init(mNPC.transform, ZooGameCamera.CameraMode.Zoom);
	}

	private void RecoverCameraInfo() 
	{

			// The camera goes back to the current player actor, not to the target it had before.
			Singleton<ZooGameCamera>.inst.Init(PLAYER.CurrentActor.transform, mStoreM3Mode);

	}
	
	// Panel & GameObject visible setting
	private void SetPanelVisible(bool visible) 
	{
		UI.SetVisiblePanel<Panel_PlayerInfoSimple>(visible, false);
		UI.SetVisiblePanel<Panel_MiniMap>(visible, false);
		UI.SetVisiblePanel<Panel_Attack>(visible, false);
		UI.SetVisiblePanel<Panel_Chat>(visible, false);
		transform.parent.FindChild("Title").gameObject.SetActive(visible);
	}
	
	private void StoreLayout() 
	{
		// The lists are cleared first because RecoverLayout reads them from index 0, and stale
		// entries would shift every layer.
		mMapLayer.Clear();
		mNPCLayer.Clear();
		mPlayerLayer.Clear();

		InitSubLayout(Singleton<SetTopCamera>.inst.transform, mMapLayer, NPCLAYER);
		InitSubLayout(mNPC.transform, mNPCLayer, NPCLAYER);
		InitSubLayout(PLAYER.CurrentActor.transform, mPlayerLayer, NPCLAYER);

	}
	
	private void RecoverLayout() 
	{
		SetSubLayout(Singleton<SetTopCamera>.inst.transform, mMapLayer);
		SetSubLayout(mNPC.transform, mNPCLayer);
		SetSubLayout(PLAYER.CurrentActor.transform, mPlayerLayer);
	}
	
	private void InitSubLayout(Transform parent, List<int> layout, int layer) 
	{

		// The parent's layer is saved first, then each direct child's layer in enumeration order.
		// Grandchildren keep their layers. A parent with two children stores three entries.
		layout.Add(parent.gameObject.layer);
		parent.gameObject.layer = layer;
		
		foreach(Transform sub in parent) 
		{
			layout.Add(sub.gameObject.layer);
			sub.gameObject.layer = layer;
		}
	}
	
	/// <summary>
	/// Replays the saved layers in the same order as InitSubLayout. If the children changed in
	/// between, children past the saved list keep their layer or the wrong layers are assigned.
	/// </summary>
	private void SetSubLayout(Transform parent, List<int> layout) 
	{
		int index = 0;

			parent.gameObject.layer = layout[index++];

		
		foreach(Transform sub in parent) 
		{
			if (index >= layout.Count)
				break;
			sub.gameObject.layer = layout[index++];
		}
	}
	
	protected void SetNPCScene() 
	{
		SetPanelVisible(false);
		StoreCameraInfo();
		StoreLayout();
	}
	
	protected void RecoverNPCScene() 
	{
		SetPanelVisible(true);
		RecoverCameraInfo();
		RecoverLayout();
	}
	
	protected void SetNPCEmotion() 
	{

			// Emotion IDs 0 and -7 skip playback.
			if (mEmotionID == 0 || mEmotionID==-7)
				return;
			StartCoroutine(PlayEmoticon(mEmo_Delay));

	}
	
	IEnumerator PlayEmoticon(float delayTime) {
		// The NPC emotion plays only after the delay read from the table.
		yield return new WaitForSeconds(delayTime);
		mNPC.PlayEmoticon(mEmotionID);
	}
	
	protected void SetPCEmotion() 
	{
		
		if (m_pcEmotionID == 0 || m_pcEmotionID==-7)
			return;
		
		StartCoroutine(PlayPcEmoticon(m_pcEmo_Delay));
	
	}
	
	
	IEnumerator PlayPcEmoticon(float delayTime) {
		yield return new WaitForSeconds(delayTime);
		PLAYER.CurrentActor.PlayEmoticon(m_pcEmotionID);
	}
	
	protected void PlayWordSound() 
	{

		if (mWordSoundPath != string.Empty) 
		{
			SOUND.PlaySound(mWordSoundPath, false, null, 1.0f);

		}
	}
	
	protected void PlayTextSound() 
	{
		if (mTextSoundPath != string.Empty) 
		{

			// The language check applies only to paths containing "voice_npc/Npc". Its result
			// replaces mTextSoundPath, so later calls reuse the converted path.
			if(CFG.isChangeLanuage && mTextSoundPath.Contains("voice_npc/Npc")){
				mTextSoundPath = SOUND.CheckLanguage(mTextSoundPath);
			}
			SOUND.PlaySound(mTextSoundPath, false, null, 1.4f);
		}

	}
	
	protected void GetTextEmotion(int id) 
	{
		DataList dataList = DataListManager.inst.GetDataList("TextEmotion");
		mData = dataList.Get(id);
		mEmotionID = mData.GetInt("emotion");
		mEmo_Delay = mData.GetFloat("emotion_delay");
		
		m_pcEmotionID = mData.GetInt("my_emotion");
		m_pcEmo_Delay = mData.GetFloat("my_emotion_delay");
		
		// The message column is chosen by adding CFG.Language to "msg_".
		mTotalMsg = mData.GetString("msg_" + CFG.Language);
		
		mTextSoundPath = mData.GetString("text_sound");
		mWordSoundPath = mData.GetString("word_sound");
		// Only an npc_pos of 1 sets left mode; any other value clears it.
		mLeftMode = mData.GetInt("npc_pos") == 1 ? true : false;
	}

	
	public virtual void OnCloseBtnClick() 
	{
		SetVisible(false);

		// Outside town, closing also shows Panel_Attack again.
		if(!Singleton<MapManager>.inst.IsTown()){
			UI.SetVisiblePanel<Panel_Attack>(true, false);
		}
	}
}
