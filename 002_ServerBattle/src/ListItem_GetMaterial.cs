/*
 * Shows one way of getting a material as a list row with a description and a go button, and
 * carries it out when the button is clicked. Awake finds the row's label and sprites by child name
 * and hooks the click. Init then fills them from an IAccessNew and keeps the owning
 * Panel_GetMaterialNew. On click, if the access check passes, the material panel is hidden, the
 * screens it was opened over are closed, the access runs, and the target panel is set to reopen
 * the material panel when it closes.
 */
using UnityEngine;

public class ListItem_GetMaterial : MonoBehaviour
{
	private IAccessNew accessInfo;
	private UILabel desc;
	private UISprite btnName;
	private UISprite goBtn;

	Panel_GetMaterialNew myPanel;

	public ListItem_GetMaterial()
	{
	    
	}

	/// <summary>
	/// Writes into the fields that Awake looks up, so Awake must already have run.
	/// </summary>
	public void Init(IAccessNew accessInfo, Panel_GetMaterialNew panel)
	{
		this.accessInfo = accessInfo;
		desc.text = accessInfo.DropText;
		goBtn.spriteName = accessInfo.SpriteName;
		btnName.spriteName = accessInfo.ButtonName;

		myPanel = panel;

	}
	private void Awake()
	{
		// Transform.Find returns null for a missing child, so a renamed child makes these lookups
		// throw.
		desc = transform.Find("Label_Text").GetComponent<UILabel>();
		goBtn = transform.Find("Sprite_Button").GetComponent<UISprite>();
		btnName = goBtn.transform.Find("Sprite_BtnTxt").GetComponent<UISprite>();
		UIEventListener.Get(goBtn.gameObject).onClick = GoClick;
	}

	void GoClick(GameObject go)
	{
        if (accessInfo.Check())
        {
            myPanel.SetVisible(false);
            if (myPanel.prevPanel)
            {
                if (UI.GetPanel<Panel_Resources>().IsVisible())
                    UI.SetVisiblePanel<Panel_Resources>(false);


                Panel_ShopSystem shopPanel = UI.GetPanelExist<Panel_ShopSystem>();
                if (shopPanel && shopPanel.IsVisible())
                {
                    UI.SetVisiblePanel<Panel_ShopSystem>(false);
                }
                if (UI.GetPanel<Panel_PackageNew>().IsVisible())
                    UI.GetPanel<Panel_PackageNew>().OnButtonClose();
                // Cleared before CloseAll so that closing the previous panel does not run the
                // handler it was given.
                myPanel.prevPanel.OnCloseEvent = null;
                myPanel.prevPanel.CloseAll();
				
            }
            accessInfo.Go();

			if (accessInfo.TypeID == 3 && accessInfo.ActionID == 27)
				PLAYER.isActivityCamp = false;

            if (accessInfo.TargetPanel)
            {
                //问题：当点击刷新目标面板会看到前一个面板然后直接跳到目标面板
                //解决：屏蔽同一面板跳到另一个面板时则目标面板的OnCloseEvent事件，点击关闭则返回
                if (myPanel.prevPanel != accessInfo.TargetPanel)
                {
					Panel_ShopSystem shopPanel = UI.GetPanelExist<Panel_ShopSystem>();
					Panel_QuestDetail questPanel = UI.GetPanelExist<Panel_QuestDetail>();
					if (shopPanel != null && myPanel.prevPanel == shopPanel && accessInfo.TargetPanel == questPanel)
						PLAYER.isActivityCamp = false;

                    // Closing the target then calls myPanel.Show, which brings the material list
                    // back.
                    accessInfo.TargetPanel.OnCloseEvent = myPanel.Show;
                }
                

                // From the mount level screen, these targets get depth 15 and the mount model is
                // hidden; this reads prevPanel.GetType(), so prevPanel is checked for null first.
                if (myPanel.prevPanel && typeof(Panel_MountLevel) == myPanel.prevPanel.GetType())
                {
                    if (typeof(Panel_ShopSystem) == accessInfo.TargetPanel.GetType()
                        || typeof(Panel_ActivityEntry) == accessInfo.TargetPanel.GetType()
                        || typeof(Panel_DungeonStage) == accessInfo.TargetPanel.GetType())
                    {
                        accessInfo.TargetPanel.SetDepth(15);
                        Panel_MountNew panel = UI.GetPanel<Panel_MountNew>();
                        panel.ShowModel(false);
                    }
                }
            }
        }
    }
}
