/*
 * A character slot button on the character select screen. Awake caches widgets, builds reusable
 * HOTween parameters and sends clicks on both the Add and UnSelect sprites to ItemClick. OnInit
 * sets the row up in one of three states: Add for an empty slot, or Select or UnSelect for an
 * existing character. ItemClick branches on that state. An Add row opens character creation, and
 * an UnSelect row reports its Index through the finish callback. The owner then calls Toggle to
 * animate the change.
 */
using UnityEngine;
using System.Collections.Generic;
using Message.Server.Barrack.Protocol.Client;
using DataProperty;
using Holoville.HOTween;

public class ListItem_CharSelectBtn : MonoBehaviour
{


    Transform mInfoGroup;
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    GameObject mSelect;



    private TweenPosition selectAnimation;
    /// <summary>
    /// Offset the info group slides to when selected; unselected is the origin.
    /// </summary>
    Vector3 selectPosition = new Vector3(-190f, 0f, 0f);
    bool m_isSelected = false;

    TweenParms onSelectTweenPosition;
    TweenParms unSelectTweenPosition;

    TweenParms onSelectTweenAlpha;
    TweenParms unSelectTweenAlpha;

    UITexture mTexture;
    public int Index;
    public string a;
    public enum State
    {
        Select,
        UnSelect,
        Add,
    }
    /// <summary>
    /// Drives ItemClick and Toggle; Add rows ignore both selection paths.
    /// </summary>
    public State StateInfo = State.UnSelect;
    System.Action<int> mFinishClick;
    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        // The tween parameters are built once and passed to every HOTween.To call in Toggle.
        onSelectTweenPosition = new TweenParms().Prop("localPosition", selectPosition);
        unSelectTweenPosition = new TweenParms().Prop("localPosition", Vector3.zero);

        onSelectTweenAlpha = new TweenParms().Prop("alpha", 1);
        unSelectTweenAlpha = new TweenParms().Prop("alpha", 0);

        mInfoGroup = transform.FindChild("Info_Group");
        mSelect = mInfoGroup.FindChild("OnSelect").gameObject;
        mTexture = (UITexture)mInfoGroup.FindChild("Texture_job").GetComponent("UITexture");
        
        UIEventListener.Get(mSprites["Add"].gameObject).onClick = ItemClick;
        UIEventListener.Get(mSprites["UnSelect"].gameObject).onClick = ItemClick;
    }

    public int UID;
    public void OnInit(PKS_BC_CHARACTER_INFO info, bool isSelect,int index,System.Action<int> finish,int exp)
    {
        Index = index; 
        mFinishClick = finish;
        // A null info marks an empty slot: only the Add sprite shows and the info group is hidden.
        if (info == null)
        {
            mSprites["Add"].gameObject.SetActive(true);
            mInfoGroup.gameObject.SetActive(false);
            StateInfo = State.Add;
        }
        else
        {
            mSprites["Add"].gameObject.SetActive(false);
            mLabels["Name"].text = info.charName;
            int lv,nextExp;
			int tempExp = 0;
			// The assignment stores the return value in lv, which replaces the value written to
			// the out argument.
			lv = Calc.GetLevelByExp("type1", info.exp, out lv, out nextExp, out tempExp);
            mLabels["LV"].text = "Lv" + lv;
            Data data = DataListManager.inst.GetData("Job", info.jobID);
            if (data != null)
            {
                mLabels["Job"].text = data.GetString("JobName");
            }
            Singleton<ChangeIconManager>.inst.UpdateFaceIcon(mTexture, info.faceUrl, data.GetString("face_Icon"), null, false);
            mInfoGroup.gameObject.SetActive(true);
            if (isSelect)
            {
                StateInfo = State.Select;
                mSelect.gameObject.SetActive(true);
                mSprites["UnSelect"].gameObject.SetActive(false);
                // An initially selected row is placed at selectPosition directly, with no tween.
                mInfoGroup.transform.localPosition = selectPosition;
            }
            else
            {
                StateInfo = State.UnSelect;
                mSelect.gameObject.SetActive(false);
                mSprites["UnSelect"].gameObject.SetActive(true);
            }
        }
    }

    public void ItemClick(GameObject obj)
    {
        if (this.StateInfo == State.Add)
        {
            // Empty slot: leaves for the character creation scene.
            Singleton<GameManager>.inst.ChangeScene("CreateCharacter");
        }
        else if (this.StateInfo == State.Select)
        {
          
        }
        else if (this.StateInfo == State.UnSelect)
        {

            SOUND.PlaySound("Sound/system/skill_window_close");
            if (mFinishClick != null)
            {
                // The owner gets the slot index and calls Toggle on the rows itself; this row's
                // state does not change here.
                mFinishClick(Index);
            }
        }
    }

    public void Toggle(bool select)
    {
        // Empty slots have no info group to move, so they never select.
        if (this.StateInfo == State.Add)
        {
            return;
        }
        bool lastSelectState = m_isSelected;
        m_isSelected = select;

        // The visuals and tween are applied even when select equals the previous state, so
        // repeated calls replay the 0.2 second slide.
        if (m_isSelected)
        {
            mSelect.gameObject.SetActive(true);
            mSprites["UnSelect"].gameObject.SetActive(false);
            HOTween.To(mInfoGroup, 0.2f, onSelectTweenPosition);
            this.StateInfo = State.Select;
        }
        else if (!m_isSelected)
        {
            mSelect.gameObject.SetActive(false);
            mSprites["UnSelect"].gameObject.SetActive(true);
            HOTween.To(mInfoGroup, 0.2f, unSelectTweenPosition);
            this.StateInfo = State.UnSelect;
        }
    }



}
