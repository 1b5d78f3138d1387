/*
 * Shows one job-change card. Awake must gather the labels and sprites by name before Init runs.
 * Init fills the stage, name and icon, decides which controls show, and builds a 3D preview
 * character under MainModel. The change button has two states: BtnChangeJob makes it open the
 * change panel on Panel_JobChangingNew, and BtnReturn makes the same button close it. The two
 * static guide wrappers are shared by every card and are called after the panel opens or closes,
 * so the tutorial can advance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;

public class ListItem_JobChanging : MonoBehaviour
{
    /// <summary>
    /// Shared by all cards. Its Done callback is called after the change panel opens, and
    /// OnSwitchJob also checks that it is set.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList    = new GuideCallBackWrapper();

    /// <summary>
    /// Its Back callback is called with 1 after the change panel is closed.
    /// </summary>
    public static GuideCallBackWrapper GuideBackList    = new GuideCallBackWrapper();
    private UIDraggableCamera dcamera;
    public JobChangingInfo myInfo;

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private GameObject characterObj;
    private Transform mainModel;

    /// <summary>
    /// Alpha alone would leave the button clickable, so its collider is switched together with it.
    /// </summary>
    private void SetSwitch()
    {
        if(JobChangingManager.CanSwitchJob)
        {
            mSprites["SwitchJob"].alpha = 1f;
            mSprites["SwitchJob"].collider.enabled = true;
        }
        else
        {
            mSprites["SwitchJob"].alpha = 0f;
            mSprites["SwitchJob"].collider.enabled = false;
        }
    }
    public void Init(JobChangingInfo info, UIDraggableCamera dcamera = null)
    {
        myInfo = info;
        string slv = string.Format(TEXT.LABEL("JobStage"), myInfo.JobStage);
        
        mLabels["JobLevel"].text = slv;
        mLabels["Name"].text = myInfo.JobName;
        mSprites["JobIcon"].spriteName = myInfo.Icon;

        SetSwitch();
        var myNowJob = DataListManager.inst.GetData("Job", PLAYER.CurrentActorInfo.jobID);
        // Initial jobs, and jobs whose stage is at or below the current job's Level, count as
        // reached: all action controls are hidden, overriding SetSwitch. For example, stage 2 with
        // current Level 3 hides them.
        if (myInfo.IsChuXinZ || myInfo.JobStage <= myNowJob.GetInt("Level"))
        {
            mSprites["SwitchJob"].alpha = 0f;
            mSprites["SwitchJob"].collider.enabled = false;
            
            mSprites["Open"].gameObject.SetActive(false);            
            
            mSprites["BottomRect"].alpha = 0f;
            
            mLabels["LevelCondi"].gameObject.SetActive(false);
            mSprites["jobBg"].gameObject.SetActive(false);
        }
        else
        {
            mSprites["BottomRect"].alpha = 0.6f;
            
            var isNextJob = JobChangingManager.IsMyNextJob(myInfo.ID);
            mSprites["Open"].gameObject.SetActive(isNextJob);
            
            mLabels["LevelCondi"].gameObject.SetActive(true);
            mLabels["LevelCondi"].text = myInfo.LevelCondi;

            // While the change panel is open, the enabled next-job card shows the return state so
            // it can close the panel; every other card shows the plain change state.
            if (UI.GetPanel<Panel_JobChangingNew>().IsCJPanelVisible)
            {
                if (myInfo.IsEnable && isNextJob)
                {
                    BtnReturn();
                }
                else
                {
                    BtnChangeJob();
                }
            }
            else
            {
                BtnChangeJob();
            }

        }

        UIEventListener.Get(mSprites["SwitchJob"].gameObject).onClick = OnSwitchJob;

        CreateCharacter();

    }


    /// <summary>
    /// 애니메이션재생
    /// </summary>
    public float PlayAnim(string anim, bool isEff = false)
    {
        // Binds the preview weapons, crossfades, then forces a zero-delta update so the transition
        // state is current before its length is read.
        Actor actor = characterObj.transform.GetComponent<Actor>();
        actor.PreviewBindWeapon(); 

        Animator anima = characterObj.transform.GetComponentInChildren<Animator>();
        anima.CrossFade(anim, 0.03f);
        anima.Update(0f);

        // 이펙트
        if (isEff)
        {
            GameObject eff = OBJ.CreateObject("Effect/System/Eff_JobChange_UI", transform, true);
            eff.transform.localPosition = new Vector2(222f, -130f);
            eff.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            eff.transform.localRotation = Quaternion.Euler(new Vector3(-13f, 0f, 0f));
            // The effect is removed after 1.5 seconds, whatever the animation length.
            Destroy(eff, 1.5f);
        }

        // Returns the length of the state being entered if a transition is running, otherwise the
        // length of the current state.
        return anima.IsInTransition(0) ? anima.GetNextAnimatorStateInfo(0).length : anima.GetCurrentAnimatorStateInfo(0).length;
    }

    /// <summary>
    /// 전직버튼텍스트 전환
    /// </summary>
    void BtnReturn()
    {
        mSprites["Open"].spriteName = "btn_new_yellow";
        UI.AddEffect(mSprites["Open"].transform, "Eff_UI_zhuanzhi_saoguang");
        mSprites["OpenText"].spriteName = "back";
        Color color = COLOR.EffColor_Orange;
        color.a = 1f;
        mLabels["Open"].effectColor = color;
        UIEventListener.Get(mSprites["Open"].gameObject).onClick = OnReturn;
    }

    /// <summary>
    /// 전직버튼텍스트 전환
    /// </summary>
    public void BtnChangeJob()
    {
        // The button is active only when the job is enabled and is the player's next job;
        // otherwise it is greyed out and its collider is disabled.
        var isNext = myInfo.IsEnable && JobChangingManager.IsMyNextJob(myInfo.ID);
        mSprites["Open"].spriteName = isNext ? "btn_new_yellow" : "btn_new_gray";
        mSprites["OpenText"].spriteName = isNext ? "zhuanzhiText" : "zhuanzhiGaryText";
        mLabels["Open"].text = TEXT.LABEL("Jobchange");
        Color color = (isNext ? COLOR.EffColor_Red : COLOR.EffColor_Gray);
        color.a = 1f;
        mLabels["Open"].effectColor = color;
        mSprites["Open"].collider.enabled = isNext; 
        
        if (isNext)
        {
            UI.AddEffect(mSprites["Open"].transform, "Eff_UI_zhuanzhi_saoguang");
            UIEventListener.Get(mSprites["Open"].gameObject).onClick = OnOpenCJPanel;
        }
    }

    void OnSwitchJob(GameObject go)
    {
        // While guide 106 runs and a done callback is registered, its step highlight is hidden
        // before the panel handles the switch.
        if (GuideDoneList.Done != null &&
            GuideManager.inst.CurGuideInfo != null &&
            GuideManager.inst.CurGuideInfo.ID == 106)
        {
            var eff = GuideManager.inst.CurGuideInfo.CurStep.Eff1;
            if (eff != null)
                eff.SetActive(false);
        }

        UI.GetPanel<Panel_JobChangingNew>().OnSwitch(go);
    }
    void OnOpenCJPanel(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick2);
        // The button switches to return mode before the panel opens, so the next click on it
        // closes the panel.
        BtnReturn();
        UI.GetPanel<Panel_JobChangingNew>().OpenCJPanel(this);
        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }
    }
    void OnReturn(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick2);
        UI.GetPanel<Panel_JobChangingNew>().CloseCJPanel();
        BtnChangeJob();
        if (GuideBackList.Back != null)
        {
            GuideBackList.Back(1);
        }
    }
    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mainModel = transform.Find("MainModel");
    }

    /// <summary>
    /// 캐릭터 생성
    /// </summary>
    private void CreateCharacter()
    {
        // Ten slots, all zero except the last mount at index 8; the preview weapons are then
        // written into their slot indexes.
        int[] equipInfo = new int[] { 0, 0, 0, 0, 0, 0, 0, 0, PLAYER.CurrentActorInfo.lastMount, 0 };
        equipInfo[(int)ItemSlot.Type.WEAPON_L] = myInfo.PreviewWeaponL;
        equipInfo[(int)ItemSlot.Type.WEAPON_R] = myInfo.PreviewWeaponR;
        characterObj = ZooUtil.MakePreviewCharacter(myInfo.JobID, equipInfo, mainModel,true,true);
        characterObj.transform.localPosition = new Vector3(0f, -108.52f, 0f);
        characterObj.transform.localScale = Vector3.one * 260;
        // Removes the preview's BoxCollider at once rather than at the end of the frame.
        DestroyImmediate(characterObj.GetComponent<BoxCollider>());
    }

    IEnumerator PlayPreviewAnim()
    {
        yield return new WaitForSeconds(0.1f);
    }

    void Update()
    {

    }
}
