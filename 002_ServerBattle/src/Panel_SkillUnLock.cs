/*
 * Shows a newly unlocked skill. Init fills in the icon, name, backdrop and note and hides them
 * all. OnOpen then runs a timed fade-in. A tap on the mask, or the timeout in DelayClose, runs
 * OnGetClick. OnGetClick fades out the text and either flies the icon toward its slot on
 * Panel_Attack or, for an ultimate skill, fades it out. Close then plays a follow-up effect,
 * updates the player's basic-skill lock state, flags the level, gold and card red-dot events, and
 * hides the panel.
 */
using UnityEngine;
using System.Collections;
using Share;
using System.Collections.Generic;
public class Panel_SkillUnLock : IPanel
{
	Transform mMask;
	Transform mEff_mask;
	UISprite mSkillIcon;
	UILabel mSkillName;
	UISprite mSkillNameBg;
	UILabel mSkillNote;
	BoxCollider mMask_box;
	/// <summary>
	/// Seconds DelayClose waits, after taps become possible, before it closes the panel on its own.
	/// </summary>
	float DelayCloseTime=0.5f;
	
	/// <summary>
	/// Set when the closing sequence starts, so DelayClose does not run OnGetClick again after a
	/// tap. Init clears it.
	/// </summary>
	bool isGeting=false;
	
	SkillInfo info;
    Transform titleEff;
	/// <summary>
	/// Call before opening. It hides every element so Open_Delaytime can fade them in, and it
	/// disables the mask collider so taps are ignored until that fade-in ends.
	/// </summary>
	public void Init(SkillInfo skillinfo)
	{
		info = skillinfo;
		mEff_mask.gameObject.SetActive(false);
		mSkillIcon.alpha = 0;
		mSkillName.alpha = 0;
		mSkillNameBg.alpha = 0;
		mSkillNote.alpha = 0;
		mSkillIcon.transform.localPosition = new Vector3(0, 0, 0);
        
        UI.UpdateItemIconSprite(mSkillIcon,info.AtlasName,info.icon); 
		mSkillName.text = "[b]"+info.skillName + "[/b]";
		mSkillNote.text = info.Note;
		mMask_box.enabled = false;
		isGeting = false;
	}
	
	/// <summary>
	/// go is null when DelayClose calls this. Turning the collider off at once blocks more taps
	/// while Close runs.
	/// </summary>
	void OnGetClick(GameObject go)
	{  
		isGeting = true;
		mMask_box.enabled = false;
        if(info.IsUltimate)
        {  
           TweenAlpha.Begin(mSkillIcon.gameObject,0.5f,0);
        }
        else
        {
            SOUND.PlaySound("Sound/system/wind");
            // The fourth character of the skill ID picks the target slot: for example, ID 10130
            // gives "3". Any value other than 1 to 4 uses the slot-1 position.
            string last = info.skillID.ToString().Substring(3, 1);
            float buttonY = UIAdapterUtil.GetBottom();
            Panel_Attack attackPanel = UI.GetPanel<Panel_Attack>();
            float attackX;
            Vector3 attackPosition = attackPanel.transform.localPosition;
            // Offset of Panel_Attack from x = 640, added to each target so the icon lands on its
            // button. For example, the panel at x 700 gives attackX 60, so the slot-1 target x is
            // 375 + 60 = 435.
            attackX = attackPosition.x - 640f;
            switch (last)
            {
                case "1":
                    {
                        TweenPosition.Begin(mSkillIcon.gameObject, 0.8f, new Vector3(375 + attackX, buttonY + 70, 0));
                        TweenScale.Begin(mSkillIcon.gameObject, 0.6f, new Vector3(1.03f, 1.03f, 1.03f));
                        break;
                    }
                case "2":
                    {
                        TweenPosition.Begin(mSkillIcon.gameObject, 0.8f, new Vector3(380 + attackX, buttonY + 175, 0));
                        TweenScale.Begin(mSkillIcon.gameObject, 0.6f, new Vector3(1.03f, 1.03f, 1.03f));
                        break;
                    }
                case "3":
                    {
                        TweenPosition.Begin(mSkillIcon.gameObject, 0.8f, new Vector3(455 + attackX, buttonY + 255, 0));
                        TweenScale.Begin(mSkillIcon.gameObject, 0.6f, new Vector3(1.03f, 1.03f, 1.03f));
                        break;
                    }
                case "4":
                    {
                        TweenPosition.Begin(mSkillIcon.gameObject, 0.8f, new Vector3(570 + attackX, buttonY + 260 , 0));
                        TweenScale.Begin(mSkillIcon.gameObject, 0.6f, new Vector3(1.03f, 1.03f, 1.03f));
                        break;
                    }
                default:
                    {
                        TweenPosition.Begin(mSkillIcon.gameObject, 0.8f, new Vector3(375 + attackX, buttonY + 70, 0));
                        TweenScale.Begin(mSkillIcon.gameObject, 0.6f, new Vector3(1.03f, 1.03f, 1.03f));

                        break;
                    }
            }
        }
		TweenAlpha.Begin(mSkillName.gameObject,0.5f,0);
		TweenAlpha.Begin(mSkillNameBg.gameObject,0.5f,0);
		TweenAlpha.Begin(mSkillNote.gameObject,0.5f,0);
		
		StartCoroutine(Close());
	}
	
	/// <summary>
	/// After a tap it waits 0.2 s and hides the mask effect, then 0.5 s and plays the combine
	/// effect (non-ultimate skills only). It waits 0.7 s more and updates the skill state and
	/// red-dot flags, then 0.2 s more and hides the panel.
	/// </summary>
	IEnumerator Close()
	{  
		yield return new WaitForSeconds(0.2f);
		mEff_mask.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		if(!info.IsUltimate)
        {
            SOUND.PlaySound("Sound/system/forge_sucess");
            GameObject eff = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_lianggejinengzuhe",mSkillIcon.transform,true);
            int layer = LayerMask.NameToLayer("Guide");
            // Puts the effect and all its children on the Guide layer. The effect is destroyed
            // after 0.8 s.
            ZooUtil.ChangeLayersRecursively(eff.transform, layer);
            Destroy(eff, 0.8f);
        }
		yield return new WaitForSeconds(0.7f);
		PLAYER.UpdateBasicSkillLockStatus(PLAYER.CurrentActorInfo.level,0);

		Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Level].Changed = true;
		Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Gold].Changed = true;
		Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Card].Changed = true;
		yield return new WaitForSeconds(0.2f);
		SetVisible(false);
		
	}
	
	/// <summary>
	/// It waits delaytime, then shows the mask effect. After 0.2 s it plays the unlock effect and
	/// fades in the icon; after 0.6 s more it fades in the texts. After 0.5 s more it enables taps
	/// and starts the auto-close timer. With OnOpen's 0.2 s delay, taps are accepted about 1.5 s
	/// after opening.
	/// </summary>
	IEnumerator Open_Delaytime( float  delaytime)
	{
		yield return new WaitForSeconds (delaytime);
		mEff_mask.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		GameObject eff = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_skill_get",mSkillIcon.transform,true); 
		SOUND.PlaySound("Sound/system/sys_equipreinforce_jihuo");
		Destroy(eff,1);
		
		TweenAlpha.Begin(mSkillIcon.transform.gameObject,0.5f,1);
		yield return new WaitForSeconds(0.6f);
		TweenAlpha.Begin(mSkillName.transform.gameObject,0.5f,1);
		TweenAlpha.Begin(mSkillNameBg.transform.gameObject,0.5f,1);
		TweenAlpha.Begin(mSkillNote.transform.gameObject,0.5f,1);
		yield return new WaitForSeconds(0.5f);
		mMask_box.enabled = true;		
		StartCoroutine(DelayClose());
		
	}
	
	protected override void OnOpen()
	{
		StartCoroutine (Open_Delaytime (0.2f));
        UI.AddEffect(titleEff, "Eff_UI_HuoDeXinJINeng", "UI_Overstory");
	}
	
	protected override void OnAwake()
	{  
		// Registers the panel and finds its children by name. A tap on the mask's collider goes to
		// OnGetClick.
		UI.AddPanel<Panel_SkillUnLock>(this);
		mMask = transform.FindChild("Sprite_Mask");
		mEff_mask = transform.FindChild("Eff_Win");
		mSkillIcon = transform.FindChild("Sprite_SkillIcon").GetComponent<UISprite>();
		mSkillName = transform.FindChild("Label_SkillName").GetComponent<UILabel>();
		mSkillNameBg = transform.FindChild("Sprite_TitleBg").GetComponent<UISprite>();
		mSkillNote = transform.FindChild("Label_SkillNote").GetComponent<UILabel>();
		mMask_box = mMask.GetComponent<BoxCollider>();
        titleEff = transform.Find("Eff_Title");
		UIEventListener.Get(mMask.gameObject).onClick = OnGetClick;
		
		
	}

    /// <summary>
    /// If no tap came within DelayCloseTime of taps being enabled, it closes through the same path
    /// as a tap.
    /// </summary>
    IEnumerator DelayClose()
    {
        yield return new WaitForSeconds(DelayCloseTime);
        if (isGeting == false)
        {
            OnGetClick(null);
        }
    }
	
}
