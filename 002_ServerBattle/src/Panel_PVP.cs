using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Arena fight HUD: the player and the opponent (the player's target), each with name, life bar
/// and buff list ("SelfBuff" and "EnemyBuff", Widget_BuffList).
/// </summary>
public class Panel_PVP : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    Widget_BuffList mSelfBuff;
    Widget_BuffList mEnemyBuff;

    Actor Enemy { get { return PLAYER.CurrentActor == null ? null : PLAYER.CurrentActor.TargetActor; } }

    /// <summary>Shows the life of the opponent (enemy) or of the player.</summary>
    public void UpdateLife(bool enemy)
    {
        Actor actor = enemy ? Enemy : PLAYER.CurrentActor;
        if (actor == null)
            return;
        string side = enemy ? "Enemy" : "Self";
        int max = actor.Info.nature[NatureType.PRO_MAX_HP];
        mSprites[side + "HP"].fillAmount = max > 0 ? Mathf.Clamp01((float)actor.Info.hp / max) : 0f;
        mLabels[side + "HP"].text = actor.Info.hp + "/" + max;
        mLabels[side + "Name"].text = actor.Info.name;
    }

    public void Invalidate_Buff()
    {
        if (PLAYER.CurrentActor != null)
            mSelfBuff.Bind(PLAYER.CurrentActor, false);
        if (Enemy != null)
            mEnemyBuff.Bind(Enemy, true);
    }

    protected override void OnOpen()
    {
        UpdateLife(false);
        UpdateLife(true);
        Invalidate_Buff();
    }

    protected override void OnUpdate()
    {
        mSelfBuff.Process(Time.deltaTime);
        mEnemyBuff.Process(Time.deltaTime);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PVP>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mSelfBuff = transform.Find("SelfBuff").GetComponent<Widget_BuffList>();
        mEnemyBuff = transform.Find("EnemyBuff").GetComponent<Widget_BuffList>();
    }
}
