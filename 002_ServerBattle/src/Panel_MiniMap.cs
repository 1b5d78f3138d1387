/*
 * Keeps two dictionaries keyed by actor id, one for the icon sprite and one for the actor, which
 * always gain and lose entries together. CreateIcon adds or refreshes an entry. OnUpdate moves
 * every icon each frame, and UpdateIcon drops any entry whose sprite or actor has gone. An icon's
 * position is the actor's map offset from the player, multiplied by SCALE and clamped to RADIUS.
 * Other players' icons are hidden while the mask option is on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mini-map of the zone HUD: an icon for each actor that asks for one (Actor.CheckShowMinimap),
/// placed around the player by its distance on the map. A tap opens the world map.
/// </summary>
public class Panel_MiniMap : IPanel
{
    /// <summary>
    /// Static hook that a guide step can fill; a tap on the map calls Done before opening the world
    /// map.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    // Map units to mini-map pixels, and how far from the centre an icon may go.
    private const float SCALE = 4f;
    private const float RADIUS = 60f;

    private Transform mIconRoot;
    private Dictionary<int, UISprite> mIcons = new Dictionary<int, UISprite>();
    private Dictionary<int, Actor> mActors = new Dictionary<int, Actor>();
    /// <summary>
    /// Starts from the config setting and is flipped by each OnMask call.
    /// </summary>
    private bool mMaskPC = false;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_MiniMap>(this);
        mIconRoot = transform.Find("Icons");
        if (mIconRoot == null)
            mIconRoot = transform;
        mMaskPC = CFG.isEnableMaskPC;
        UIEventListener.Get(gameObject).onClick = OnMapClick;
    }

    public void CreateIcon(Actor actor)
    {
        if (actor == null)
            return;

        int id = actor.Info.id;
        UISprite icon;
        // A new sprite is also made when the stored one has been destroyed, since a destroyed
        // Unity object compares equal to null.
        if (!mIcons.TryGetValue(id, out icon) || icon == null)
        {
            GameObject obj = new GameObject("Icon_" + id);
            obj.transform.parent = mIconRoot;
            obj.transform.localScale = Vector3.one;
            obj.layer = gameObject.layer;
            icon = obj.AddComponent<UISprite>();
            mIcons[id] = icon;
        }
        mActors[id] = actor;
        // The icon kind is chosen here only; calling CreateIcon again is what refreshes it.
        icon.spriteName = GetIconName(actor);
        UpdateIcon(id);
    }

    public void DeleteIcon(int id)
    {
        UISprite icon;
        if (mIcons.TryGetValue(id, out icon) && icon != null)
            Destroy(icon.gameObject);
        mIcons.Remove(id);
        mActors.Remove(id);
    }

    /// <summary>
    /// The option "hide other players" changed: their icons go or come back.
    /// </summary>
    public void OnMask()
    {
        mMaskPC = !mMaskPC;
        // The keys are copied because UpdateIcon can call DeleteIcon, which removes entries while
        // the loop runs.
        foreach (int id in new List<int>(mIcons.Keys))
        {
            UpdateIcon(id);
        }
    }

    protected override void OnUpdate()
    {
        foreach (int id in new List<int>(mIcons.Keys))
        {
            UpdateIcon(id);
        }
    }

    private void UpdateIcon(int id)
    {
        UISprite icon = mIcons[id];
        Actor actor;
        mActors.TryGetValue(id, out actor);
        if (icon == null || actor == null)
        {
            DeleteIcon(id);
            return;
        }

        Actor player = PLAYER.CurrentActor;
        bool isOtherPC = actor.Info.isPc && actor != player;
        // Visibility is applied before the player check, so masking works even with no current
        // player; only the position update is skipped.
        icon.gameObject.SetActive(!(mMaskPC && isOtherPC));
        if (player == null)
            return;

        // Only the x and y of the positions are used. For example, an actor 20 to the right and 5
        // up gives (80, 20), longer than 60, so it is clamped to about (58.2, 14.6).
        Vector2 offset = new Vector2(actor.Pos.x - player.Pos.x, actor.Pos.y - player.Pos.y) * SCALE;
        if (offset.magnitude > RADIUS)
            offset = offset.normalized * RADIUS;
        icon.transform.localPosition = new Vector3(offset.x, offset.y, 0f);
    }

    private string GetIconName(Actor actor)
    {
        // The checks run in order and the first match wins, so a boss that is also a pet shows as
        // a boss.
        if (actor == PLAYER.CurrentActor)
            return MINIMAPICON.PLAYER;
        // Other players get the enemy icon when the player can hit them, and the friendly icon
        // otherwise.
        if (actor.Info.isPc)
            return CharacterManager.CanHit(PLAYER.CurrentActor, actor) ? MINIMAPICON.ENEMY : MINIMAPICON.USER;
        if (actor.Info.isBoss)
            return MINIMAPICON.BOSS;
        if (actor.Info.isPet)
            return MINIMAPICON.PET;
        if (actor.Info.IsTrigger)
            return MINIMAPICON.TRIGGER;
        return MINIMAPICON.MONSTER;
    }

    private void OnMapClick(GameObject go)
    {
        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }
        UI.SetVisiblePanel<Panel_WorldMap>(true);
    }
}
