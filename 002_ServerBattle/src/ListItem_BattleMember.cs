/*
 * Shows one slot in the family-battle member list in one of three looks: a filled member (bg1), an
 * empty cell (bg3 with BlankCell text), or the highlighted add slot (bg2 with the Add sprite). The
 * label and sprite dictionaries come from Awake, so Init, SetHighlight and Reset need it to have
 * run. Clicking a submitted member lets the family's top member, or whoever IsSecond reports,
 * remove them from the panel's submit list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_BattleMember : MonoBehaviour
{
    /// <summary>
    /// The member shown here, or null for empty and highlighted slots; it gates the background
    /// click.
    /// </summary>
    public FamilyBattleMemberInfo info;
    public int myIdx;
    private Dictionary<string, UILabel> mLabels;

    private Dictionary<string, UISprite> mSprites;

    public void Init(FamilyBattleMemberInfo info = null)
    {
        this.info = info;
        // These are cleared first so leftovers from SetHighlight don't remain on a reused slot.
        mLabels["Bg2"].text = string.Empty;
        mLabels["Bg3"].text = string.Empty;
        mSprites["Add"].enabled = false;

        if (info != null)
        {
            mLabels["MemberName"].text = info.memberName;
            mLabels["Power"].text = TEXT.LABEL("BattlePower") + ":" + info.power;
            // An online member shows the FamilyOnline label; an offline member shows info.Text
            // instead.
            if (info.isOnline)
            {
                mLabels["Offline"].text = string.Empty;
                mLabels["Online"].text = TEXT.LABEL("FamilyOnline");
            }
            else
            {
                mLabels["Online"].text = string.Empty;
                mLabels["Offline"].text = info.Text;
            }
            mSprites["Online"].enabled = info.isOnline;
            mSprites["Bg"].spriteName = "bg1";
        }
        else
        {
            mLabels["MemberName"].text = string.Empty;
            mLabels["Power"].text = string.Empty;
            mLabels["Offline"].text = string.Empty;
            mLabels["Online"].text = string.Empty;
            mSprites["Online"].enabled = false;
            mSprites["Bg"].spriteName = "bg3";
            mLabels["Bg3"].text = TEXT.LABEL("BlankCell");
        }
    }

    /// <summary>
    /// Marks this slot as the panel's highlightItem and drops its member, so clicks on it are
    /// ignored.
    /// </summary>
    public void SetHighlight()
    {
        info = null;
        var ui = UI.GetPanel<Panel_FamilyBattleMember>();
        ui.highlightItem = this;
        mLabels["MemberName"].text = string.Empty;
        mLabels["Power"].text = string.Empty;
        mLabels["Offline"].text = string.Empty;
        mLabels["Online"].text = string.Empty;
        mSprites["Online"].enabled = false;
        mSprites["Bg"].spriteName = "bg2";
        mLabels["Bg3"].text = string.Empty;
        mLabels["Bg2"].text = TEXT.LABEL("FamilyBattleBg2");
        mSprites["Add"].enabled = true;
    }

    /// <summary>
    /// Blanks the widgets to the empty look without touching info, unlike Init(null), which also
    /// writes the BlankCell text.
    /// </summary>
    public void Reset()
    {
        mLabels["MemberName"].text = string.Empty;
        mLabels["Power"].text = string.Empty;
        mLabels["Offline"].text = string.Empty;
        mLabels["Online"].text = string.Empty;
        mSprites["Online"].enabled = false;
        mSprites["Bg"].spriteName = "bg3";
        mLabels["Bg2"].text = string.Empty;
        mLabels["Bg3"].text = string.Empty;
        mSprites["Add"].enabled = false;
    }

    private void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Bg"].gameObject).onClick = OnBgClick;
    }

    private void OnBgClick(GameObject go)
    {
        // Only members already in the submit list react.
        if (info == null || !info.isInSubmitList) return;
        // Checks the role first, then whether FamilyBattleManager currently allows changes; each
        // failure shows its own message.
        if (FamilyManager.Inst.CurInfo.TopOne.Uid == PLAYER.CurrentActorInfo.uid
            || FamilyManager.Inst.IsSecond())
        {
            if (FamilyBattleManager.inst.CanOption)
            {
                Panel_FamilyBattleMember ui = UI.GetPanel<Panel_FamilyBattleMember>();
                ui.RemoveItemFromSubmitList(info);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("CantOptFamilyTeam"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("InvalidJobType"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }
}
