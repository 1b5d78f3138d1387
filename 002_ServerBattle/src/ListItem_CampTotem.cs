/*
 * A list row for one camp totem. Awake caches the row's labels and sprites by child name and hooks
 * the Buy sprite. Init then fills the icon, energy cost and name from a CampTotem, so it must run
 * after Awake. A Buy click hides Panel_Camp and opens Panel_CampEnergy for the stored totem and
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListItem_CampTotem : MonoBehaviour
{
    /// <summary>
    /// Static, so one callback slot is shared by every row; whatever is set in it runs after any
    /// row's Buy click.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private CampTotem campTotem;
	private int index;
    public void Init(CampTotem campTotem,int index)
    {
        this.campTotem = campTotem;
		this.index = index;
        mSprites["Icon"].spriteName = campTotem.IconName;
        // The NGUI colour tags give a brown caption followed by the energy count in red.
        mLabels["Level"].text = "[8d766a]"+TEXT.LABEL("PayEnergy")+"[-] [fa4122]"+campTotem.EnergyCnt.ToString()+"[-]";
        mLabels["Name"].text = campTotem.Name;

    }

    public void SetChargeRed(bool enable)
    {
        mSprites["RedDot"].enabled = enable;
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        UIEventListener.Get(mSprites["Buy"].gameObject).onClick = OnBuyClick;
    }

    private void OnBuyClick(GameObject go)
    {
		SOUND.PlaySound(SOUND_PATH.BtnClick2);
	    UI.SetVisiblePanel<Panel_Camp>(false, false);
        Panel_CampEnergy panel = UI.GetPanel<Panel_CampEnergy>();
        panel.Init(campTotem,index);
        panel.SetVisible(true, false, false);
        // The energy panel is placed at a fixed offset after being made visible.
        panel.transform.localPosition = new Vector2(55, 7);
        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }
    }

}
