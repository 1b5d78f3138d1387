using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A family member not yet in the family battle team: name, battle power and when last online.
/// Clicking him puts him into the team slot chosen (highlighted) on the panel.
/// </summary>
public class ListItem_UnBattleMember : MonoBehaviour
{
    public FamilyBattleMemberInfo info;
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(gameObject).onClick = OnClick;
    }

    public void Init(FamilyBattleMemberInfo info)
    {
        this.info = info;
        mLabels["MemberName"].text = info.memberName;
        mLabels["Power"].text = TEXT.LABEL("BattlePower") + ":" + info.power;
        mLabels["Online"].text = info.isOnline ? TEXT.LABEL("FamilyOnline") : info.Text;
        mSprites["Online"].enabled = info.isOnline;
    }

    private void OnClick(GameObject go)
    {
        Panel_FamilyBattleMember panel = UI.GetPanel<Panel_FamilyBattleMember>();
        if (!FamilyBattleManager.inst.CanOption)
            return;
        panel.curSelected = this;
        if (panel.highlightItem != null)
            panel.AddItemToSubmitList(info);
        else
            UI.FloatingBox(TEXT.MESSAGE("FamilyBattleChooseSlot"));
    }
}
