/*
 * Dark backdrop: a click hides whichever skill detail panels are visible and then the mask itself.
 */
using Util;
using UnityEngine;
using static NET;

public class Panel_DarkMask : IPanel
{
    UISprite mBG;    

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_DarkMask>(this);
        mBG = this.transform.FindChild("_FrameBG").GetComponent<UISprite>();

        UIEventListener.Get(mBG.gameObject).onClick += OnClick;
    }

    protected override void OnOpen()
    {

    }

    protected override void OnClose()
    {
        
        // On close, an open job preview is closed as well, and the job changing panel is
        // invalidated.
        if(UI.GetPanel<Panel_JobPreview>().IsVisible())
        {
            UI.GetPanel<Panel_JobPreview>().Close_go();
            UI.GetPanel<Panel_JobChangingSystem>().Invalidate();
        }
    }

    private void OnClick(GameObject go)
    {
        if (UI.GetPanel<Panel_BasicSkillDetail>().IsVisible())
            UI.SetVisiblePanel<Panel_BasicSkillDetail>(false, false);
        if (UI.GetPanel<Panel_ComboSkillDetail>().IsVisible())
            UI.SetVisiblePanel<Panel_ComboSkillDetail>(false, false);

        SetVisible(false, false, false);
    }
}
