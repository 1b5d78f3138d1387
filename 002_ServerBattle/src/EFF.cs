/*
 * Spawn turns an effect name into a prefab path, scale and life, then creates and plays the effect
 * and adds it to m_effects. Process counts down each tracked effect, then removes and destroys the
 * ones whose life has run out. InitScene and TerminateScene bracket a scene, and the Effect2 to
 * Effect5 and PlayEffect calls all pass through Spawn. CreateEffectObject and ScreenEffect never
 * add to m_effects, so Process, TerminateScene and the interrupt leave their objects alone, and
 * the caller must destroy them. Damage and BossDamage place a hit effect and then build a floating
 * number label.
 */
using System.Collections.Generic;
using UnityEngine;
using DataProperty;

/// <summary>
/// Effects of the scene. A name is a row of the Effect table (PrefabPath under "Effect/", Scale,
/// Life) or else a prefab path under "Effect/". Effects on an actor: Effect2 follows the actor,
/// Effect3 stays where the actor stood, Effect4 sits on the actor's hit point, Effect5 stands at
/// the actor turned the actor's way. Process ends them when their life runs out.
/// </summary>
public static class EFF
{
    /// <summary>
    /// These are the Kind values that Spawn stamps on an effect. InterruptEffectFromActor matches
    /// on them, so a KIND_KEEP effect survives an interrupt of kind 1.
    /// </summary>
    private const int KIND_KEEP = 0;
    private const int KIND_SKILL = 1;
    /// <summary>
    /// Seconds a damage label stays before Object.Destroy removes it.
    /// </summary>
    private const float DAMAGE_LIFE = 1.0f;

    private static List<Effect> m_effects = new List<Effect>();

    public static void InitScene()
    {
        // This only forgets the effects without destroying them, so any objects still tracked here
        // stop being ended by Process.
        m_effects.Clear();
    }

    public static void TerminateScene()
    {
        foreach (Effect ef in m_effects)
        {
            if (ef != null)
                ef.Destroy();
        }
        m_effects.Clear();
    }

    public static void Process(float deltaTime)
    {
        // The loop walks backwards so that RemoveAt(i) never shifts an entry that has not been
        // visited yet.
        for (int i = m_effects.Count - 1; i >= 0; --i)
        {
            Effect ef = m_effects[i];
            // Unity's == reports an Effect destroyed elsewhere as null, so such entries are only
            // dropped from the list.
            if (ef == null)
            {
                m_effects.RemoveAt(i);
                continue;
            }

            ef.Process(deltaTime);
            if (!ef.IsAlived)
            {
                m_effects.RemoveAt(i);
                ef.Destroy();
            }
        }
    }

    public static Effect CreateEffectObject(string path, Transform parent)
    {
        Effect ef = Create(path);
        if (ef != null && parent != null)
        {
            // Parenting and then zeroing the local pose snaps the effect onto the parent's origin.
            ef.transform.parent = parent;
            ef.transform.localPosition = Vector3.zero;
            ef.transform.localRotation = Quaternion.identity;
        }
        return ef;
    }

    public static Effect CreateEffectObject(string path, Vector3 position)
    {
        Effect ef = Create(path);
        if (ef != null)
            ef.transform.position = position;
        return ef;
    }

    /// <summary>
    /// loop keeps it until it is destroyed; keep also spares it from interrupts (a pet's aura).
    /// </summary>
    public static Effect Effect2(Actor actor, string name, float lifeTime, bool loop = false, bool keep = false)
    {
        if (actor == null)
            return null;

        // A loop passes a life of 0, which Effect treats as endless. Spawn still replaces that 0
        // with the Effect row's Life, so a looping row whose Life is 2 ends after 2 seconds.
        Effect ef = Spawn(name, actor.transform.position, actor.transform.rotation, loop ? 0f : lifeTime, keep ? KIND_KEEP : KIND_SKILL);
        if (ef != null)
        {
            ef.Owner = actor;
            // Parenting to the actor makes the effect move and turn with the actor.
            ef.transform.parent = actor.transform;
        }
        return ef;
    }

    public static Effect Effect3(Actor actor, string name, float lifeTime)
    {
        if (actor == null)
            return null;

        // The identity rotation and the lack of a parent leave the effect at the spot, unturned,
        // after the actor moves.
        Effect ef = Spawn(name, actor.transform.position, Quaternion.identity, lifeTime, KIND_SKILL);
        if (ef != null)
            ef.Owner = actor;
        return ef;
    }

    public static Effect Effect4(Actor actor, string name, float lifeTime)
    {
        if (actor == null)
            return null;

        Transform hit = actor.GetDummyHit();
        // Falls back to the actor's root when the actor has no hit dummy.
        Transform parent = hit != null ? hit : actor.transform;
        Effect ef = Spawn(name, parent.position, parent.rotation, lifeTime, KIND_SKILL);
        if (ef != null)
        {
            ef.Owner = actor;
            ef.transform.parent = parent;
        }
        return ef;
    }

    public static Effect Effect5(Actor actor, string name, float lifeTime)
    {
        if (actor == null)
            return null;

        Effect ef = Spawn(name, actor.transform.position, actor.transform.rotation, lifeTime, KIND_SKILL);
        if (ef != null)
            ef.Owner = actor;
        return ef;
    }

    public static Effect PlayEffect(string name, Vector3 position, Quaternion rotation, float lifeTime)
    {
        return Spawn(name, position, rotation, lifeTime, KIND_SKILL);
    }

    public static Effect PlayEffect(string name, Vector3 position, float lifeTime)
    {
        return Spawn(name, position, Quaternion.identity, lifeTime, KIND_SKILL);
    }

    /// <summary>
    /// A full-screen effect over the UI (a UIEffect row).
    /// </summary>
    public static GameObject ScreenEffect(string name)
    {
        // The effect is added under the UI root on the "UI_Overstory" layer and is not tracked, so
        // EFF never ends it.
        return UI.AddEffect(UI.GetRoot(), name, "UI_Overstory");
    }

    public static void DestroyEffect(Effect ef)
    {
        if (ef == null)
            return;
        // Remove does nothing for an untracked effect, and the effect is still destroyed.
        m_effects.Remove(ef);
        ef.Destroy();
    }

    /// <summary>
    /// Stops the effects of the given kind that the actor started (1: skill effects).
    /// </summary>
    public static void InterruptEffectFromActor(Actor actor, int kind)
    {
        for (int i = m_effects.Count - 1; i >= 0; --i)
        {
            Effect ef = m_effects[i];
            if (ef != null && ef.Owner == actor && ef.Kind == kind)
            {
                m_effects.RemoveAt(i);
                ef.Destroy();
            }
        }
    }

    /// <summary>
    /// The hit effect on the target and the amount over it. damage.Value is the kind: 1 normal,
    /// 2 critical, 3 heal, 4 blocked or dodged.
    /// </summary>
    public static void Damage(Actor attacker, Actor target, KeyValuePair<int, int> damage, string hitEffect, bool byBuff)
    {
        if (target == null)
            return;

        // Damage from a buff gets no hit effect. A life of 0 lets Spawn take the Effect row's
        // Life.
        if (!string.IsNullOrEmpty(hitEffect) && !byBuff)
            Effect4(target, hitEffect, 0f);

        // Numbers show only when the current player's actor deals or takes the hit.
        if (attacker == PLAYER.CurrentActor || target == PLAYER.CurrentActor)
            ShowDamage(target, damage);
    }

    /// <summary>
    /// Damage without an attacker (a boss skill, a trap): always shown.
    /// </summary>
    public static void BossDamage(Actor target, KeyValuePair<int, int> damage, string hitEffect, bool byBuff)
    {
        if (target == null)
            return;

        if (!string.IsNullOrEmpty(hitEffect) && !byBuff)
            Effect4(target, hitEffect, 0f);

        ShowDamage(target, damage);
    }

    private static void ShowDamage(Actor target, KeyValuePair<int, int> damage)
    {
        // Without a damage group no label is made.
        GameObject group = UI.GetGroupDamage();
        if (group == null)
            return;

        GameObject obj = new GameObject("Damage");
        obj.transform.parent = group.transform;
        obj.transform.localScale = Vector3.one;
        obj.layer = group.layer;
        UILabel label = obj.AddComponent<UILabel>();
        // A damage of (250, 2) shows a yellow "250", (40, 3) shows a green "+40", and (250, 1)
        // shows red on the player's own actor and white on others.
        switch (damage.Value)
        {
            case 2:
                label.text = damage.Key.ToString();
                label.color = Color.yellow;
                break;
            case 3:
                label.text = "+" + damage.Key;
                label.color = Color.green;
                break;
            case 4:
                label.text = TEXT.LABEL("Miss");
                label.color = Color.white;
                break;
            default:
                label.text = damage.Key.ToString();
                label.color = target == PLAYER.CurrentActor ? Color.red : Color.white;
                break;
        }
        Object.Destroy(obj, DAMAGE_LIFE);
    }

    private static Effect Spawn(string name, Vector3 position, Quaternion rotation, float lifeTime, int kind)
    {
        // A "None" name is taken as no effect.
        if (string.IsNullOrEmpty(name) || name == "None")
            return null;

        float scale = 1f;
        string path = name;
        // When the Effect table has no row for the name, the name itself is used as the path under
        // "Effect/" with scale 1 and the caller's life.
        Data data = DataListManager.inst.GetData("Effect", name);
        if (data != null)
        {
            path = data.GetString("PrefabPath");
            // A Scale of 0 or less falls back to 1.
            scale = data.GetFloat("Scale") > 0f ? data.GetFloat("Scale") : 1f;
            // Only a life of 0 or less from the caller is replaced by the row's Life.
            if (lifeTime <= 0f)
                lifeTime = data.GetFloat("Life");
        }

        Effect ef = Create(path);
        if (ef == null)
            return null;

        ef.transform.position = position;
        ef.transform.rotation = rotation;
        // Multiplying keeps the prefab's own scale, so a prefab scale of 2 with a Scale of 1.5
        // gives 3.
        ef.transform.localScale *= scale;
        ef.Kind = kind;
        ef.Play();
        ef.SetLifeTime(lifeTime);
        // Tracking the effect is what lets Process end it and TerminateScene destroy it.
        m_effects.Add(ef);
        return ef;
    }

    private static Effect Create(string path)
    {
        GameObject obj = OBJ.CreateObject("Effect/" + path);
        if (obj == null)
            return null;

        Effect ef = obj.GetComponent<Effect>();
        // A prefab without an Effect component gets one added, so every object created here has an
        // Effect.
        if (ef == null)
            ef = obj.AddComponent<Effect>();
        return ef;
    }
}
