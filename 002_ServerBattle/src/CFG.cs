using System.Collections.Generic;
using UnityEngine;
using DataProperty;

/// <summary>
/// Client settings. The player's choices and the last login are kept by CFG_SAVE in PlayerPrefs;
/// the feature switches are GameConfig rows (column "default"), read when asked.
/// </summary>
public static class CFG
{
    // Build settings. DebugMode loads every table and asset through Resources instead of bundles.
    public static bool DebugMode = true;
    public static bool LoginInput = true;
    public static bool iPhoneXDebug = false;
    public static string Version = "1.0.0";

    // Saved by CFG_SAVE.
    public static string Language = "chs";
    public static bool isChangeLanuage = false;
    public static string last_logined_id = string.Empty;
    public static string last_logined_pw = string.Empty;
    public static string last_logined_ip = string.Empty;
    public static int last_play_character_uid = 0;
    public static bool isEnableSound = true;
    public static bool isEnableBGM = true;
    public static bool isEnableDisPlayTeam = true;
    public static bool isEnableDisPlayGroup = true;
    public static bool isEnableMaskPC = false;
    public static bool isEnableMaskEff = false;
    public static int DisplayQuality = 1;

    // Screen and camera.
    public static float CameraRatio = 16f / 9f;
    public static float CameraDistance = 7f;
    public static float NormalOutline = 0.002f;

    private static UIRoot m_uiRoot = null;

    public static UIRoot UIRoot
    {
        get
        {
            if (m_uiRoot == null && UI.GetRoot() != null)
            {
                m_uiRoot = UI.GetRoot().GetComponent<UIRoot>();
            }
            return m_uiRoot;
        }
    }

    /// <summary>
    /// The store-review build: no announcements are downloaded and the login logo is plain.
    /// </summary>
    public static bool IsIOSCheck()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer && GetSwitch("IOSCheck");
    }

    public static bool IsGiftEnable()
    {
        return GetSwitch("GiftEnable");
    }

    public static bool IsFamilyEnable()
    {
        return GetSwitch("FamilyEnable");
    }

    public static bool IsFamilyBattleEnable()
    {
        return GetSwitch("FamilyBattleEnable");
    }

    public static bool isWeddingFunctionOpen()
    {
        return GetSwitch("WeddingFunctionOpen");
    }

    /// <summary>
    /// Item types of the welfare pets, the GameConfig row "WelfarePets" as a '|' list.
    /// </summary>
    public static List<int> GetWelfarePets()
    {
        List<int> list = new List<int>();
        Data data = DataListManager.inst.GetData("GameConfig", "WelfarePets");
        if (data == null)
            return list;

        foreach (string item in data.GetString("default").Split('|'))
        {
            int type;
            if (int.TryParse(item, out type))
                list.Add(type);
        }
        return list;
    }

    /// <summary>
    /// A switch row that is missing counts as off.
    /// </summary>
    private static bool GetSwitch(string name)
    {
        Data data = DataListManager.inst.GetData("GameConfig", name);
        return data != null && data.GetInt("default") == 1;
    }
}
