/*
 * Drives one skill button in the battle UI. Init decides locked or unlocked from the SkillInfo and
 * sets the icon, lock text and click handler. Process is ticked externally to redraw the cooldown
 * fill. A manual click, or AutoCastSkill after a delay, runs OnClickNormalSkill. That method
 * checks cooldown and actor state, plays a press animation and effect, stores the skill in
 * PLAYER.selectSkill, and then searches for a target and either casts on it or sends an
 * empty-skill request.
 */
using System;
using Util;
using UnityEngine;
using System.Collections;

public class ListItem_AttackItem : MonoBehaviour
{
    public enum Mode
    {
        Unlock = 0,
        Lock,
    }

    private UISprite mIcon;

    private UISprite mCD;

    private UILabel mLockTitle;

    private Mode mMode = Mode.Unlock;

    /// <summary>
    /// Null until Init; Process and AutoCastSkill return early while it is null.
    /// </summary>
    private Share.SkillInfo mSkillInfo = null;

    public Share.SkillInfo Skill { get { return mSkillInfo; } }

    private string mDefaultAtlas = "Panel_Attack";

    private string mDefaultLock = "skill_lock";

    void Awake()
    {
        mIcon = transform.FindChild("Sprite_Icon").GetComponent<UISprite>();
        mCD = transform.FindChild("Sprite_CD").GetComponent<UISprite>();
        mLockTitle = transform.FindChild("Label_Lock").GetComponent<UILabel>();
    }

    private void SkillIconClick(GameObject obj)
    {
        OnClickNormalSkill();
    }





    public void Init(Share.SkillInfo skill)
    {
        mSkillInfo = skill;

        // Locked skills get a placeholder icon, an unlock-level caption and no click handler, so
        // they can't be cast by tapping.
        mMode = !mSkillInfo.IsLocked ? Mode.Unlock : Mode.Lock;

        if (mMode == Mode.Unlock)
        {
            UI.UpdateItemIconSprite(mIcon, mSkillInfo.AtlasName, mSkillInfo.icon);

            mCD.enabled = false;
            mLockTitle.enabled = false;
            UIEventListener.Get(mIcon.gameObject).onClick = SkillIconClick;

        }
        else if (mMode == Mode.Lock)
        {
            UI.UpdateItemIconSprite(mIcon, mSkillInfo.AtlasName, "Skill_Icon_1100");
            mLockTitle.enabled = true;
            mCD.enabled = false;
            mLockTitle.text = string.Format(TEXT.LABEL("SkillUnlock"), mSkillInfo.OpenLevel);
            UIEventListener.Get(mIcon.gameObject).onClick = null;
        }
    }
    public void Process(float deltaTime)
    {
        if (mSkillInfo == null)
        {
            return;
        }

        // The gauge is the elapsed fraction of totalCooltime, and the fill shows the remainder.
        // For example, 4 s into a 10 s cooldown gives a gauge of 0.4 and a fill of 0.6.
        float delta = (float)(DateTime.Now - mSkillInfo.LastTime).TotalSeconds;
        float cooltimeGauge = Mathf.Clamp01(delta / mSkillInfo.totalCooltime);

        mCD.enabled = true;
        mCD.fillAmount = (1.0f - cooltimeGauge) ;
        // 技能冷却结束，特效
        if (delta >= mSkillInfo.totalCooltime)
        {
            if (UI.CheckIdleMode())
			{
				GameObject effect= OBJ.CreateObject ("Effect/UI/effect/UI_effect/UI_effect_skill_cd", transform);
				Destroy (effect,1.0f);  
			}
        }
    }

    private IEnumerator OnClickSkill_Delay(float delaytime = 0.15f)
    {
        yield return new WaitForSeconds(delaytime);
        OnClickNormalSkill( );
    }

    private IEnumerator SetIconScale(float delaytime = 0.2f, Vector3 scale = default(Vector3))
    {
        yield return new WaitForSeconds(delaytime);

        TweenScale.Begin(mIcon.gameObject, 0.2f, scale);
    }

    private void OnClickNormalSkill()
    {
        // The three guards run in order: an on-cooldown message, a silent return while another
        // skill plays (unless collecting), and a floating message when transformed.
        if (mSkillInfo.IsOnCD)
        {
            UI.MessageLine(TEXT.MESSAGE("SkillIsCD"));
            return;
        }
        if(PLAYER.CurrentActor.m_is_playingskill > 0 && (!PLAYER.CurrentActor.IsCollectFlag)) 
        {
            return;
        }
        //变身技能不能使用
        if (PLAYER.CurrentActor.isTransformer)
        {
            UI.FloatingBox(TEXT.MESSAGE("TransformerNotUse"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        // Press feedback shrinks the icon to 0.85 at once and restores it after 0.2 s; each step
        // is a 0.2 s tween.
        StartCoroutine(SetIconScale(0, new Vector3(0.85f, 0.85f, 0.85f)));
        StartCoroutine(SetIconScale(0.2f, Vector3.one));

        if (UI.CheckIdleMode())
        {
            GameObject effect = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_skill_quan", transform);
            Destroy(effect, 0.6f);
        }

        // The actor stands still for the skill and move messages stop before the target search.
        PLAYER.CurrentActor.isSkillStand = true;
        NET.GAME_REQ.StopSendMoveMsg();

        PLAYER.selectSkill = mSkillInfo.skillID;

        SearchAndMove(DataProperty.DataListManager.inst.GetData("Skill", PLAYER.selectSkill));
    }

    public void AutoCastSkill()
    {
        if (PLAYER.CurrentActor.State == CharacterState.DEAD)
            return;

        if (mSkillInfo == null)
        {
            return;
        }

        PLAYER.DisableJoystick(true);
        PLAYER.CurrentActor.isSkillStand = true;

        float sec = 0;

        // The delay lets the current attack animation reach its break point: BreakAnimTime ×
        // GetAttackTime − DeltaAnimTime. For example, 0.5 × 1.2 − 0.2 = 0.4 s. It is zero when no
        // animation is running.
        if (PLAYER.CurrentActor.DeltaAnimTime > 0)
        {
            sec = PLAYER.CurrentActor.BreakAnimTime * PLAYER.CurrentActor.GetAttackTime() - PLAYER.CurrentActor.DeltaAnimTime;
        }

        // Coroutines can only start on an active object, so an inactive button skips the cast.
        if (gameObject.activeSelf && gameObject.activeInHierarchy)
            StartCoroutine(OnClickSkill_Delay(sec));

    }
    private void SearchAndMove(DataProperty.Data skilldata)
    {
        Actor target = null;

        float range = skilldata.GetFloat("CastRange");

        // The target search uses the skill row's Pan value and CastRange. With no target, only the
        // empty-skill request is sent.
        PLAYER.SkillSearchEnemy(out target, skilldata.GetInt("Pan"), range);

        if (target == null)
        {
            PLAYER.Request_EmptySkill(skilldata.ID);
        }
        else
        {
            DoSkill(target);
        }
    }

    /// <summary>
    /// Stops the dungeon point check, sets and records the target, and turns off monster search
    /// before sending the skill.
    /// </summary>
    private void DoSkill(Actor target)
    {
        PLAYER.CurrentActor.StopCheckDungeonPoint();
        PLAYER.CurrentActor.SetTarget(target.Info);
        PLAYER.lastSelectedActor = PLAYER.CurrentActor.TargetActor;
        PLAYER.Search.searchMonster = false;

        PLAYER.SendSkill(PLAYER.selectSkill);
    }
}
