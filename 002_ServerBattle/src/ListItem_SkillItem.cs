/*
 * Init fills the row from a SkillInfo and shows the level-up button only for CurUnlock rows: green
 * when PLAYER.JudgeSkillUpgrade passes for the current gold, character level and skill level, gray
 * otherwise. Clicking the button checks gold and level apart to pick the message, then asks the
 * server for the level-up. OnLevelUp plays a sound and redraws the row from the player's refreshed
 * skill data.
 */
using UnityEngine;
using Share;

/// <summary>
/// A skill row of the skill preview: icon, name, level and description. CurUnlock rows belong to
/// the player's own skills and can be levelled up while gold and level allow; CurLock rows show the
/// level that opens them; Unlock and Lock rows preview another job's skills.
/// </summary>
public class ListItem_SkillItem : MonoBehaviour
{
    public enum Mode
    {
        CurUnlock,
        CurLock,
        Unlock,
        Lock
    }

    /// <summary>
    /// Shared by every row, so a guide step's Done callback runs after whichever row sends a
    /// level-up request.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    Mode mMode;
    SkillInfo mInfo;
    System.Collections.Generic.Dictionary<string, UILabel> mLabels;
    System.Collections.Generic.Dictionary<string, UISprite> mSprites;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["LevelUp"].gameObject).onClick = OnLevelUpClick;
    }

    public void Init(Mode mode, SkillInfo info)
    {
        mMode = mode;
        mInfo = info;

        UI.UpdateItemIconSprite(mSprites["Icon"], info.AtlasName, info.icon);
        mLabels["Name"].text = info.skillName;
        mLabels["Desc"].text = info.Description;
        bool locked = mode == Mode.CurLock || mode == Mode.Lock;
        mSprites["Icon"].color = locked ? Color.gray : Color.white;
        mLabels["Level"].text = locked ? string.Format(TEXT.LABEL("SkillUnlockLevel"), info.OpenLevel) : "Lv" + info.Level;

        // Without a current actor canUpgrade is false, so a CurUnlock row then shows a gray
        // button.
        bool canUpgrade = mode == Mode.CurUnlock && PLAYER.CurrentActorInfo != null
            && PLAYER.JudgeSkillUpgrade(PLAYER.Currrencise[CurrenciesType.GOLD], PLAYER.CurrentActorInfo.level, info.Level);
        mSprites["LevelUp"].gameObject.SetActive(mode == Mode.CurUnlock);
        mSprites["LevelUp"].spriteName = canUpgrade ? "Btn_Green" : "Btn_Gray";
    }

    void OnLevelUpClick(GameObject go)
    {
        // Other modes hide the button, and this guard keeps a stray click from sending a request.
        if (mMode != Mode.CurUnlock)
            return;
        // Gold is checked before level, so a player short of both sees only the gold message.
        if (!PLAYER.JudgeSkillUpgradeMoney(PLAYER.Currrencise[CurrenciesType.GOLD], mInfo.Level))
        {
            UI.FloatingBox(TEXT.MESSAGE("NOTENOUGH_GOLD"));
            return;
        }
        if (!PLAYER.JudgeSkillUpgradeLevel(PLAYER.CurrentActorInfo.level, mInfo.Level))
        {
            UI.FloatingBox(TEXT.MESSAGE("LackLevel"));
            return;
        }
        // The guide callback below runs as soon as the request goes out, before any answer
        // arrives.
        PLAYER.RequestSkillLevelUp(mInfo.skillID, OnLevelUp);
        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
    }

    void OnLevelUp()
    {
        UI.ReleaseWait();
        SOUND.PlaySound("Sound/system/sys_levelup");
        // If the player's skills no longer hold this id, the old info is reused so the row still
        // redraws in its mode.
        Init(mMode, PLAYER.GetSkillInfoByID(mInfo.skillID) ?? mInfo);
    }
}
