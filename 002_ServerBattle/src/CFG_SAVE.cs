/*
 * Copies CFG's saved settings to and from PlayerPrefs under "cfg_" keys, and stores each
 * character's recent chatter uids under a key of its own. LoadConfig and SaveConfig use the same
 * key for each field, and flags are kept as 1 or 0.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Keeps CFG's saved settings and the recent chatters in PlayerPrefs.
/// </summary>
public static class CFG_SAVE
{
    public static void LoadConfig()
    {
        // Each read falls back to the value CFG already holds, so a key that was never saved
        // leaves that field's default in place.
        CFG.Language = PlayerPrefs.GetString("cfg_language", CFG.Language);
        // Flags are stored as 1 or 0, and any other stored number reads back as false.
        CFG.isChangeLanuage = PlayerPrefs.GetInt("cfg_change_language", CFG.isChangeLanuage ? 1 : 0) == 1;
        CFG.last_logined_id = PlayerPrefs.GetString("cfg_last_logined_id", CFG.last_logined_id);
        CFG.last_logined_pw = PlayerPrefs.GetString("cfg_last_logined_pw", CFG.last_logined_pw);
        CFG.last_logined_ip = PlayerPrefs.GetString("cfg_last_logined_ip", CFG.last_logined_ip);
        CFG.last_play_character_uid = PlayerPrefs.GetInt("cfg_last_play_character_uid", CFG.last_play_character_uid);
        CFG.isEnableSound = PlayerPrefs.GetInt("cfg_sound", CFG.isEnableSound ? 1 : 0) == 1;
        CFG.isEnableBGM = PlayerPrefs.GetInt("cfg_bgm", CFG.isEnableBGM ? 1 : 0) == 1;
        CFG.isEnableDisPlayTeam = PlayerPrefs.GetInt("cfg_display_team", CFG.isEnableDisPlayTeam ? 1 : 0) == 1;
        CFG.isEnableDisPlayGroup = PlayerPrefs.GetInt("cfg_display_group", CFG.isEnableDisPlayGroup ? 1 : 0) == 1;
        CFG.isEnableMaskPC = PlayerPrefs.GetInt("cfg_mask_pc", CFG.isEnableMaskPC ? 1 : 0) == 1;
        CFG.isEnableMaskEff = PlayerPrefs.GetInt("cfg_mask_eff", CFG.isEnableMaskEff ? 1 : 0) == 1;
        CFG.DisplayQuality = PlayerPrefs.GetInt("cfg_display_quality", CFG.DisplayQuality);
    }

    public static void SaveConfig()
    {
        // Key names here must match LoadConfig's exactly, or a setting saved here is never read
        // back.
        PlayerPrefs.SetString("cfg_language", CFG.Language);
        PlayerPrefs.SetInt("cfg_change_language", CFG.isChangeLanuage ? 1 : 0);
        PlayerPrefs.SetString("cfg_last_logined_id", CFG.last_logined_id);
        PlayerPrefs.SetString("cfg_last_logined_pw", CFG.last_logined_pw);
        PlayerPrefs.SetString("cfg_last_logined_ip", CFG.last_logined_ip);
        PlayerPrefs.SetInt("cfg_last_play_character_uid", CFG.last_play_character_uid);
        PlayerPrefs.SetInt("cfg_sound", CFG.isEnableSound ? 1 : 0);
        PlayerPrefs.SetInt("cfg_bgm", CFG.isEnableBGM ? 1 : 0);
        PlayerPrefs.SetInt("cfg_display_team", CFG.isEnableDisPlayTeam ? 1 : 0);
        PlayerPrefs.SetInt("cfg_display_group", CFG.isEnableDisPlayGroup ? 1 : 0);
        PlayerPrefs.SetInt("cfg_mask_pc", CFG.isEnableMaskPC ? 1 : 0);
        PlayerPrefs.SetInt("cfg_mask_eff", CFG.isEnableMaskEff ? 1 : 0);
        PlayerPrefs.SetInt("cfg_display_quality", CFG.DisplayQuality);
        // Writes the changes to disk now rather than when the application quits.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The uids of the current character's recent chatters, as a ',' list.
    /// </summary>
    public static void SaveChatter()
    {
        // When no character is selected (uid 0) or there is no chatter list, nothing is written
        // and the previously saved list stays.
        if (PLAYER.current_character_uid == 0 || PLAYER.ChatterList == null)
            return;

        StringBuilder sb = new StringBuilder();
        foreach (int uid in PLAYER.ChatterList.Keys)
        {
            // A comma goes before every uid but the first, so uids 12 and 34 give "12,34". An
            // empty list gives an empty string, which replaces the saved one.
            if (sb.Length > 0)
                sb.Append(',');
            sb.Append(uid);
        }
        // The key carries the character uid, so each character keeps its own list; uid 5001 is
        // saved under "cfg_chatter_5001".
        PlayerPrefs.SetString("cfg_chatter_" + PLAYER.current_character_uid, sb.ToString());
        PlayerPrefs.Save();
    }
}
