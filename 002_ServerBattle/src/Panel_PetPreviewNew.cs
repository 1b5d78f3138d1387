/*
 * Presents a pet or mount preview whose text depends on flags that Init sets before the panel
 * opens: whether the item was just obtained, came from a chest, or is shown for the guide. OnOpen
 * fills the name, score, prompt and title, builds the 3D model, optionally applies the gift mount
 * mode and tweens the panel in. For obtained items a coroutine plays the matching effect and
 * animation, then closes the panel by itself; otherwise the mask becomes clickable at once.
 * Closing destroys the model, hides the skill tooltip and calls the shared guide callback if one
 * is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel_PetPreviewNew : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private PetInfoNew petInfo;

    private Transform mainModel;
    private GameObject petObj;
    private bool m_isGet = false;
    private bool m_isChest = false;
    private bool m_isGuide = false;
    /// <summary>
    /// OnOpen reads this value once and resets it to 0 at the end, so callers must set it before
    /// each opening. Values 1 and 2 select different prompt and title states in UpdateUnGotMode.
    /// </summary>
    public int GiftMountMode = 0;

    private DataProperty.Data skillData;
 
    /// <summary>
    /// Because it is static, one callback wrapper is shared by every instance of the panel.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    public  void Init(PetInfoNew petInfo, bool isGet = false, bool isChest = false, bool isGuide = false)
    {
        this.petInfo = petInfo;
        m_isGet = isGet;
        m_isChest = isChest;
        m_isGuide = isGuide;
        // Skill data comes from the pet's first skill id, and OnOpen reads its icon for non-mount
        // pets, so Init must be called before the panel opens.
        skillData = DataProperty.DataListManager.inst.GetData("Skill", petInfo.skillId1);
    }

    protected override void  OnAwake()
    {
        UI.AddPanel<Panel_PetPreviewNew>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        mainModel = transform.Find("MainModel");
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["OK"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["SkillIcon"].gameObject).onPress = OnClickSkillIcon;
    }

    protected override void OnOpen()
    {
        SOUND.PlaySound("Sound/system/skill_window_close");
        mSprites["Mask"].transform.localPosition = new Vector3(0, 0, 100);
        // The mask collider stays off while opening. It is switched on at the end of OnOpen for
        // items not obtained, or after the intro animation in DoPlayAnim, so an obtained item
        // can't be closed mid-animation.
        mSprites["Mask"].GetComponent<BoxCollider>().enabled = false;

        if (petInfo.IsMount)
        {
            mSprites["Type"].spriteName = "none";
            mLabels["Score"].text = string.Empty;
            mLabels["Name"].text = petInfo.Name_CN;
            // The colour components are written on a 0–255 scale and divided by 255 to reach
            // Unity's 0–1 range.
            mLabels["Name"].color = new Color(255, 239, 220, 255) / 255f;
            mSprites["SkillIcon"].spriteName = string.Empty;
            mSprites["SkillIcon"].GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            mSprites["Type"].spriteName = petInfo.TypeIcon;
            mLabels["Score"].text = TEXT.LABEL("BattlePower") + "  " + petInfo.NextQualityScore;
            mLabels["Name"].text = petInfo.NextQualityName.ToString();
            mLabels["Name"].color = petInfo.QualityColor;
            mSprites["SkillIcon"].spriteName = skillData.GetString("icon");
            mSprites["SkillIcon"].GetComponent<BoxCollider>().enabled = true;
        }
        // For items not obtained, the chest case shows a mount or VIP prompt, or else the pet's
        // current name and score. The guide case shows a guide prompt, and any other case shows a
        // piece-count prompt. Every one of these cases hides the title.
        if (!m_isGet)
        {
            if (m_isChest )
            {
                if (petInfo.IsMount)
                {
                    string text = string.Empty;
                    if (petInfo.IsVipMount)
                    {
                        text = string.Format(TEXT.LABEL("VipMount"), petInfo.NeedVip);
                    }
                    else
                    {
                        text = TEXT.LABEL("MountPerviewTitle");
                    }
                    mLabels["Prompt"].text = text;
                    mSprites["Title"].alpha = 0;
                }
                else
                {
                    mLabels["Prompt"].text = string.Empty;
                    mSprites["Title"].alpha = 0;
                    mLabels["Name"].text = petInfo.Name_CN;
                    mLabels["Score"].text = TEXT.LABEL("BattlePower") + "  " + petInfo.Score;
                }
            }
            else if (m_isGuide)
            {
                if (petInfo.IsMount)
                {
                    mLabels["Prompt"].text = TEXT.LABEL("GuideMount");
                    mSprites["Title"].alpha = 0;
                }
                else
                {
                    mLabels["Prompt"].text = TEXT.LABEL("GuidePet");
                    mSprites["Title"].alpha = 0;
                    mLabels["Name"].text = petInfo.Name_CN;
                    mLabels["Score"].text = TEXT.LABEL("BattlePower") + "  " + petInfo.Score;
                }
            }
            else
            { 
                // A piece count of -1 selects the prompt that shows only the maximum; any other
                // value is formatted as max, current and max.
                if (petInfo.PieceCount == -1)
                { 
                    mLabels["Prompt"].text =string.Format(TEXT.LABEL("Piect_PromptPre"), petInfo.PieceCntMax);
                } 
                else
                {
                    mLabels["Prompt"].text = string.Format(TEXT.LABEL("Piect_Prompt"), petInfo.PieceCntMax, petInfo.PieceCount, petInfo.PieceCntMax);
                }
               
                mSprites["Title"].alpha = 0;
            }
        }
        else
        {
            // An item obtained from a chest replaces the next-quality name and score set above
            // with the pet's current ones.
            if (m_isChest)
            {
                mLabels["Name"].text = petInfo.Name_CN;
                mLabels["Score"].text = TEXT.LABEL("BattlePower") + "  " + petInfo.Score;
            }
            mLabels["Prompt"].text = string.Empty;
            mSprites["Title"].alpha = 1;
        }
      
        CreateObj();
        // Gift mount mode runs after the normal text setup and overwrites the prompt, title, score
        // and skill collider.
        if (GiftMountMode != 0)
        {
            UpdateUnGotMode(GiftMountMode);
        }

        transform.localPosition = new Vector3(0, 630, -400);
        TweenPosition.Begin(gameObject, 0.3f, new Vector3(transform.localPosition.x, 0, -400));

        if (m_isGet)
        {
            StartCoroutine(DoPlayAnim());
        }
        else
        {
            mSprites["Mask"].GetComponent<BoxCollider>().enabled = true;
        }
        GiftMountMode = 0;
    }

    /// <summary>
    /// Mode 1 shows a prompt chosen by whether the gift mount was got, and mode 2 shows the title
    /// instead. Pets then get their score, name and skill collider back. Mounts have the type
    /// sprite cleared and read the last ':'-separated field of MountNature from PetMounts, divided
    /// by 100; a last field of 25 gives 0.25.
    /// </summary>
    public void UpdateUnGotMode(int mode)
    {
        mSprites["SkillIcon"].GetComponent<BoxCollider>().enabled = false;
        mSprites["Title"].alpha = 0;
        mLabels["Score"].text = string.Empty;
        mLabels["Prompt"].text = string.Empty;
        if (mode == 1)
        {
            mLabels["Prompt"].text = PLAYER.GiftMountGot == PLAYER.GiftMountMode.Got ? TEXT.LABEL("GetGiftPet") : TEXT.LABEL("GetGiftMount");
        }
        else if (mode == 2)
        {
            mSprites["Title"].alpha = 1;
        }
        if (petInfo.IsPet)
        {
            mLabels["Score"].text = TEXT.LABEL("BattlePower") + "  " + petInfo.Score;
            mSprites["SkillIcon"].GetComponent<BoxCollider>().enabled = true;
            mLabels["Name"].text = petInfo.Name_CN;
        }
        else if (petInfo.IsMount)
        {
            mSprites["Type"].spriteName = string.Empty;
            DataProperty.Data petData = DataProperty.DataListManager.inst.GetData("PetMounts", PLAYER.GiftMount.Id);
            string[] nature = petData.GetString("MountNature").Split(':');
            float mountNatureP = ZALVEROUtil.ToFloat(nature[nature.Length - 1]);
            mountNatureP /= 100f;
        }
    }

    private void CreateObj()
    {
        DestroyImmediate(petObj);

        // The model is looked up by the pet id. Mounts sit lower and are turned -90 degrees, pets
        // sit higher and are turned 30 degrees, and both are scaled to 280.
        petObj = ZooUtil.MakePreviewPet(petInfo.Id.ToString(), mainModel, true, true);
        petObj.transform.localScale = Vector3.one * 280;
        if (petInfo.IsMount)
        {
            petObj.transform.localPosition = Vector3.up * -90;
            petObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));
        }
        else
        {
            petObj.transform.localPosition = Vector3.up * -45;
            petObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 30, 0));
        }

        // The whole model hierarchy moves onto the UI_Overstory layer, the same layer that
        // DoPlayAnim puts its effects on.
        ZooUtil.ChangeLayersRecursively(petObj.transform, LayerMask.NameToLayer("UI_Overstory"));

     
    }

    private IEnumerator DoPlayAnim()
    {
        yield return new WaitForSeconds(0.35f);

        SOUND.PlaySound("Sound/system/pet_get");

        // Purple quality and every mount get the purple effect, orange quality gets the orange
        // one, and other qualities get no effect.
        if (petInfo.QualityColor == COLOR.Tip_Purple || petInfo.IsMount)
        {
            GameObject eff = UI.AddEffect(transform, "Eff_UI_ChongWu_huode_zi");
            ZooUtil.ChangeLayersRecursively(eff.transform, LayerMask.NameToLayer("UI_Overstory"));
        }
        else if (petInfo.QualityColor == COLOR.Tip_Orange) 
        {
            GameObject eff = UI.AddEffect(transform, "Eff_UI_ChongWu_huode_cheng");
            ZooUtil.ChangeLayersRecursively(eff.transform, LayerMask.NameToLayer("UI_Overstory"));
        }

        float delaytime = 0;
        if (petInfo.IsMount)
        {
            delaytime = PlayAnim("astd");
        }
        else
        {
            delaytime = PlayAnim("born"); 
        }
        
        
        // The coroutine waits for the clip length minus 0.1 seconds and then cross-fades to
        // "astd". For example, a 1.5-second "born" clip switches at 1.4 seconds.
        yield return new WaitForSeconds(delaytime - 0.1f);
        petObj.transform.GetComponentInChildren<Animator>().CrossFade("astd", 0.03f);
        float closetime = 5;
        // A chest reward stays up for 10 seconds and plays an extra sound; any other obtained item
        // stays up for 5 seconds before closing itself.
        if (m_isGet && m_isChest)
        {
            closetime = 10;
            SOUND.PlaySound("Sound/system/jjc_huanhu", false, null, 0.7f);
        }
        mSprites["Mask"].GetComponent<BoxCollider>().enabled = true;

        yield return new WaitForSeconds(closetime);
        OnClickClose(null);
    }

    private float PlayAnim(string anim)
    {
        Actor actor = petObj.GetComponent<Actor>();
        Animator animator = petObj.transform.GetComponentInChildren<Animator>();
        animator.CrossFade(anim, 0.1f);
        // Updating by zero time applies the cross-fade, so the length is read from the target
        // state rather than the one that was playing before.
        animator.Update(0f);
        AnimatorStateInfo info = animator.IsInTransition(0) ? animator.GetNextAnimatorStateInfo(0) : animator.GetCurrentAnimatorStateInfo(0);
        return info.length;
    }

    private void OnClickClose(GameObject go)
    {
        DestroyImmediate(petObj);
        // Chest rewards also call Panel_PetBoxRes's mask-click handler, just as if its mask had
        // been clicked.
        if (m_isGet && m_isChest)
        {
            UI.GetPanel<Panel_PetBoxRes>().OnClickMask();
        }
        Panel_PetSkillDetailInfo panel = UI.GetPanel<Panel_PetSkillDetailInfo>();
        panel.SetVisible(false);
        SetVisible(false);

        // Done is invoked but not cleared here, so it runs again on later closes until something
        // else resets it.
        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }

        Panel_VIP vip = UI.GetPanel<Panel_VIP>();
        vip.ChangeLayerToUI_Overstory();
    }

    /// <summary>
    /// Pressing shows the skill tooltip at a fixed position and releasing hides it, so the tooltip
    /// is visible only while the icon is held.
    /// </summary>
    private void OnClickSkillIcon(GameObject go, bool press)
    {
        Panel_PetSkillDetailInfo panel = UI.GetPanel<Panel_PetSkillDetailInfo>();
        if (press)
        {
            panel.Init(petInfo);
            panel.SetPosition(new Vector2(-116, -184));
            panel.SetVisible(true);
        }
        else
        {
            panel.SetVisible(false);
        }
    }
}
