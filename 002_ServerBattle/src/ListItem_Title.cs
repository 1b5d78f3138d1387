using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A title of the player in the title list: its name and whether it is worn; clicking it opens
/// its detail.
/// </summary>
public class ListItem_Title : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Title mTitle;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(gameObject).onClick = OnClick;
    }

    public void Init(Title title)
    {
        mTitle = title;
        mLabels["Name"].text = title.data.Name;
        // isEquip 0 is the title worn.
        mSprites["Equip"].enabled = title.isEquip == 0;
    }

    private void OnClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        Panel_TitleDetail panel = UI.GetPanel<Panel_TitleDetail>();
        panel.Init(mTitle);
        panel.SetVisible(true);
    }
}
