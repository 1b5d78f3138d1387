/*
 * Plays a feature-unlock announcement. Init loads the unlocked entry from the Limit table and
 * makes the icon, name and note invisible, then OnOpen starts a timed sequence that reveals them
 * with effects and sounds. Once they are revealed the mask becomes clickable, and either a click
 * or a 2-second timer flies the icon toward the feature's spot in the player info panel. The
 * isGeting flag keeps that fly-out to one run per Init, after which Close fades everything,
 * refreshes the function menu, hides the panel and re-checks guide triggers. Init must run before
 * the panel opens so the icon and text are set before the reveal.
 */
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;

public class Panel_MenuUnLock : IPanel
{
    /// <summary>
    /// Seconds after the reveal finishes before the icon flies out on its own.
    /// </summary>
    private float DelayCloseTime = 2f;
    private Transform mMask;
    private Transform mEff_mask;
    private UISprite mMenuIcon;
    private UILabel mMenuName;
    private UISprite mMenuNameBg;
    private UILabel mMenuNote;
    private BoxCollider mMask_box;
    /// <summary>
    /// Set when the fly-out starts, so the click and DelayClose cannot both start it.
    /// </summary>
    private bool isGeting;

    private int mLimitID;

    private Transform titleEff;

    public void Init(int LimitID)
    {
        mLimitID = LimitID;
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Limit", LimitID);
        mEff_mask.gameObject.SetActive(false);
        mMenuIcon.alpha = 0;
        mMenuName.alpha = 0;
        mMenuNameBg.alpha = 0;
        mMenuNote.alpha = 0;
        mMenuIcon.transform.localPosition = new Vector3(0, 0, 0);
        mMenuIcon.transform.localScale = Vector3.one;
        mMenuIcon.spriteName = data.GetString("icon");
        mMenuName.text = TEXT.LABEL(data.GetInt("label"));
        mMenuNote.text = TEXT.LABEL(data.GetInt("labelNote"));
        // The mask stays unclickable until the reveal in Open_Delaytime completes.
        mMask_box.enabled = false;
        isGeting = false;

        // Opens the function menu if it is hidden, and toggles the action area if
        // Action_IsShowTime reports it shown.
        if (UI.GetPanel<Panel_PlayerInfoSimple>().Function_IsMenuVisible() == false)
        {
            UI.GetPanel<Panel_PlayerInfoSimple>().SetToggleFunction();
        }

        if (UI.GetPanel<Panel_PlayerInfoSimple>().Action_IsShowTime())
        {
            UI.GetPanel<Panel_PlayerInfoSimple>().ActionToggleClick();
        }
    }

    private void OnGetClick(GameObject go)
    {

        // A click during the close sequence, or DelayClose firing after a click, returns here
        // without effect.
        if (isGeting)
        {
            return;
        }
        isGeting = true;

        SOUND.PlaySound("Sound/system/wind");
        float top = UIAdapterUtil.GetTop();
        float positionX = 0f;
        Panel_PlayerInfoSimple itemSimple = UI.GetPanel<Panel_PlayerInfoSimple>();
        // Picks the icon's flight target by Limit id. Most cases offset from the function widget's
        // x by -430 and sit 130 or 40 below the top edge; e.g. id 12 with GetWidgetFunctionX 600
        // gives positionX 170 and a target x of 410 when both the gift mount and the gift pet are
        // Got, otherwise 340.
        switch (mLimitID)
        {
            case 12:
                positionX = itemSimple.GetWidgetFunctionX() - 430f;
                if (PLAYER.GiftMountGot == PLAYER.GiftMountMode.Got && PLAYER.GiftPetGot == PLAYER.GiftMountMode.Got)
                {
                    TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(240f + positionX, top - 130f, 0));
                    TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                }
                else
                {
                    TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(170f + positionX, top - 130f, 0));
                    TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                }
                break;
            case 11:
                positionX = itemSimple.GetWidgetFunctionX() - 430f;
                TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(170f + positionX, top - 40f, 0));
                TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                break;
            case 20:
                positionX = itemSimple.GetWidgetFunctionX() - 430f;
                if (PLAYER.GiftMountGot == PLAYER.GiftMountMode.Got && PLAYER.GiftPetGot == PLAYER.GiftMountMode.Got)
                {
                    TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(380f + positionX, top - 130f, 0));
                    TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                }
                else
                {
                    TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(310f + positionX, top - 130f, 0));
                    TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                }
                break;
            case 23:
            case 72:
            case 113:
            case 44:
            case 73:
            case 55:
                // These ids aim at the player widget instead, offset by +492.
                positionX = itemSimple.GetPlayerWidgetX() + 492f;
                TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(-585f + positionX, top - 60f, 0));
                TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                break;
            case 59:
                positionX = itemSimple.GetWidgetFunctionX() - 430f;
                if (PLAYER.GiftMountGot == PLAYER.GiftMountMode.Got && PLAYER.GiftPetGot == PLAYER.GiftMountMode.Got)
                {
                    TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(310f + positionX, top - 130f, 0));
                    TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                }
                else
                {
                    TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(240f + positionX, top - 130f, 0));
                    TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                }
                break;
            case 89:
                positionX = itemSimple.GetWidgetFunctionX() - 430f;
                // Id 89 subtracts positionX rather than adding it, and shrinks to 0.5 instead of
                // 0.85.
                TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(-320f - positionX, top - 60f, 0));
                TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.5f, 0.5f, 0.5f));
                break;
            case 90:
                positionX = itemSimple.GetWidgetFunctionX() - 430f;
				TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(100 + positionX, top - 40f, 0));
                TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                break;
            case 91:
                // Id 91 uses a fixed x of 550 that depends on neither widget.
                TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(550, top - 90f, 0));
                TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                break;
            case 107:
                positionX = itemSimple.GetWidgetFunctionX() - 430f;
                if (PLAYER.GiftMountGot == PLAYER.GiftMountMode.Got && PLAYER.GiftPetGot == PLAYER.GiftMountMode.Got)
                {
                    TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(380f + positionX, top - 130f, 0));
                    TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                }
                else
                {
                    TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(310f + positionX, top - 130f, 0));
                    TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                }
                break;
            case 110:
                positionX = itemSimple.GetWidgetFunctionX() - 430f;
                TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(380f + positionX, top - 130f, 0));
                TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                break;
            default:
                // Unlisted ids fly to a fixed point at x -575, 65 below the top.
                TweenPosition.Begin(mMenuIcon.gameObject, 1f, new Vector3(-575, top - 65f, 0));
                TweenScale.Begin(mMenuIcon.gameObject, 0.8f, new Vector3(0.85f, 0.85f, 0.85f));
                break;
        }

        // The text fades out over 0.5 seconds while the icon is still moving; the icon itself
        // fades later in Close.
        TweenAlpha.Begin(mMenuName.gameObject, 0.5f, 0f);
        TweenAlpha.Begin(mMenuNameBg.gameObject, 0.5f, 0f);
        TweenAlpha.Begin(mMenuNote.gameObject, 0.5f, 0f);

        StartCoroutine(Close());
    }

    private IEnumerator Close()
    {
        // Timeline from the click: the effect mask turns off at 0.2 s; the burst effect, sound and
        // icon fade come at 1.0 s; the panel hides and the guide check runs at 1.8 s.
        yield return new WaitForSeconds(0.2f);
        mEff_mask.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.8f);
        SOUND.PlaySound("Sound/system/forge_sucess");
        GameObject eff = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_lianggejinengzuhe", mMenuIcon.transform);
        GameObject.Destroy(eff,0.8f);
        TweenAlpha.Begin(mMenuIcon.gameObject, 0.5f, 0f);
        // Refreshes the player info panel's function menu as the icon fades out.
        UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Function();
        yield return new WaitForSeconds(0.8f);
        SetVisible(false);
        Singleton<GuideManager>.inst.CheckGuideTrigger(true);
    }

	/// <summary>
	/// Reveal timeline after opening: after the delay (0.8 s from OnOpen) the effect mask turns on;
	/// 0.7 s later come the get effect and fade-in; 0.5 s after that the mask becomes clickable and
	/// the auto-close timer starts.
	/// </summary>
	private IEnumerator Open_Delaytime (float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
        // Removes the player info panel's guide marker when it shows the same icon as the one
        // being unlocked.
        if (UI.GetPanel<Panel_PlayerInfoSimple>().GetGuideIcon() == mMenuIcon.spriteName)
        {
            UI.GetPanel<Panel_PlayerInfoSimple>().DestroyGuide();
        }
		mEff_mask.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		GameObject eff = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_skill_get",mMenuIcon.transform);
		SOUND.PlaySound ("Sound/system/sys_equipreinforce_jihuo");
		GameObject.Destroy(eff,1f);
		TweenAlpha.Begin(mMenuIcon.transform.gameObject, 0.5f, 1f);
		TweenAlpha.Begin(mMenuName.transform.gameObject, 0.5f, 1f);
		TweenAlpha.Begin(mMenuNameBg.transform.gameObject, 0.5f, 1f);
		TweenAlpha.Begin(mMenuNote.transform.gameObject, 0.5f, 1f);
		yield return new WaitForSeconds(0.5f);
        mMask_box.enabled = true;

	    StartCoroutine(DelayClose());
        // Only ids 89, 91 and 12 play a guide voice line.
        if (mLimitID == 89)
        {
            SOUND.PlayGuideSound("Sound/guide/1060");
            
        }
        else if( mLimitID == 91 )
        {
            SOUND.PlayGuideSound("Sound/guide/1080");
        }
        else if (mLimitID == 12)
        {
            SOUND.PlayGuideSound("Sound/guide/200");
        }
	}

	protected override void OnOpen()
	{
        StartCoroutine(Open_Delaytime(0.8f));
        UI.AddEffect(titleEff, "Eff_UI_KaiQiXinGongNeng", "UI_Overstory");
	}

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_MenuUnLock>(this);

        mMask = transform.FindChild("Sprite_Mask");
        mEff_mask = transform.FindChild("Eff_Win");
        mMenuIcon = transform.FindChild("Sprite_MenuIcon").GetComponent<UISprite>();
        mMenuName = transform.FindChild("Label_MenuName").GetComponent<UILabel>();
        mMenuNameBg = transform.FindChild("Sprite_TitleBg").GetComponent<UISprite>();
        mMenuNote = transform.FindChild("Label_MenuNote").GetComponent<UILabel>();
        mMask_box = mMask.GetComponent<BoxCollider>();
		titleEff = transform.Find("Eff_Title");
        // The mask is the only click target; enabling or disabling its collider controls when
        // clicks count.
        UIEventListener.Get(mMask.gameObject).onClick = OnGetClick;
		
    }

    IEnumerator DelayClose()
    {
        yield return new WaitForSeconds(DelayCloseTime);
        // Auto-closes only if the player has not already clicked.
        if (isGeting == false)
        {
            OnGetClick(null);
        }
    }

}
