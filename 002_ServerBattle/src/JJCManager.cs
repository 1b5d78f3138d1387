using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays an arena fight the server has already decided: each fighter (by actor id) runs its
/// script, "seconds:skillId|seconds:skillId...", casting each skill at its time; when both
/// scripts have run, the result window shows whether the player won. isJJC marks that the
/// character is in the arena dungeon.
/// </summary>
public class JJCManager : Singleton<JJCManager>
{
    public bool isJJC;
    public bool isPlaying;

    bool mPlayerWin;
    bool mIsReplay;

    /// <summary>
    /// win: the player's side wins; ids and scripts are paired by index; isReplay: a recorded
    /// fight, after which the arena panel is not reopened.
    /// </summary>
    public void Init(bool win, List<int> ids, List<string> scripts, bool showResultAtOnce, bool isReplay)
    {
        Reset();
        mPlayerWin = win;
        mIsReplay = isReplay;
        isPlaying = true;
        if (showResultAtOnce)
        {
            Finish();
            return;
        }
        StartCoroutine(Play(ids, scripts));
    }

    public void Reset()
    {
        StopAllCoroutines();
        isPlaying = false;
    }

    IEnumerator Play(List<int> ids, List<string> scripts)
    {
        List<KeyValuePair<float, KeyValuePair<int, int>>> steps = new List<KeyValuePair<float, KeyValuePair<int, int>>>();
        for (int i = 0; i < ids.Count && i < scripts.Count; i++)
        {
            if (string.IsNullOrEmpty(scripts[i]))
                continue;
            foreach (string step in scripts[i].Split('|'))
            {
                string[] parts = step.Split(':');
                float time;
                int skill;
                if (parts.Length == 2 && float.TryParse(parts[0], out time) && int.TryParse(parts[1], out skill))
                    steps.Add(new KeyValuePair<float, KeyValuePair<int, int>>(time, new KeyValuePair<int, int>(ids[i], skill)));
            }
        }
        steps.Sort((a, b) => a.Key.CompareTo(b.Key));

        float now = 0f;
        foreach (KeyValuePair<float, KeyValuePair<int, int>> step in steps)
        {
            if (step.Key > now)
            {
                yield return new WaitForSeconds(step.Key - now);
                now = step.Key;
            }
            Actor actor = Singleton<CharacterManager>.inst.GetActor(step.Value.Key);
            if (actor != null)
                actor.PlaySkill(step.Value.Value);
        }
        Finish();
    }

    void Finish()
    {
        isPlaying = false;
        Panel_ArenaResult panel = UI.GetPanel<Panel_ArenaResult>();
        panel.Init(mPlayerWin, !mIsReplay);
        panel.SetVisible(true);
    }
}
