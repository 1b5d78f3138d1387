/*
 * Drives one illusion-form icon under a pet tree node. Init takes its toggle group from the node
 * and picks a state from the pet's flags. ChangeState then sets the icon sprite, highlight alpha
 * and collider for that state. Toggling on an owned, unchecked form selects it through the node,
 * and toggling on a highlighted form opens the hatch panel with the previous form.
 */
using UnityEngine;

public class ListItem_PetHuanHua : MonoBehaviour {

    UISprite checkmark;
    UISprite highlight;
    UIToggle myTog;
    UISprite myIcon;

    PetHuanHuaState myState;

    ListItem_PetTreeNode myPetNodeItem;

    int myIndex;

    public IPetInfo petInfo;

    void Awake() {
        checkmark = transform.Find("checkmark").GetComponent<UISprite>();
        highlight = transform.Find("highlight").GetComponent<UISprite>();
        myIcon = GetComponent<UISprite>();
        myTog = GetComponent<UIToggle>();
    }

    /// <summary>
    /// Setting the property redraws at once. Code inside the class sets myState directly and calls
    /// ChangeState itself.
    /// </summary>
    public PetHuanHuaState MyState {
        get { return myState; }
        set { 
            myState = value; 
            ChangeState(); 
        }
    }

    public void Init(IPetInfo petInfo, int Index, ListItem_PetTreeNode petTreeNode) {
        this.petInfo = petInfo;
        myPetNodeItem = petTreeNode;
        myIndex = Index;
        myTog.group = petTreeNode.huanHuaGroupID;
        // The current owned form starts active and is registered as the node's last toggle.
        if (petInfo.IsHave && petInfo.IsCurrent)//是当前宠物
        {
            myTog.startsActive = true;
            myState = PetHuanHuaState.Checked;
            myPetNodeItem.SetLastHuanHuaTog(myTog);
        } else if (petInfo.IsHave && !petInfo.IsCurrent) {
            myState = PetHuanHuaState.UnChecked;
        } else if (petInfo.IsAllowIllusion) {
            myState = PetHuanHuaState.Highlight;
        } else if (petInfo.IsShadow) {
            gameObject.SetActive(false);
        }
        ChangeState();
    }

    void ChangeState() {
        if (petInfo == null) {
            gameObject.SetActive(false);
            return;
        }

        // Only Shadow sets the icon colour, and only Shadow turns the collider off; Checked leaves
        // the collider as it was.
        switch (myState) {
            case PetHuanHuaState.Checked:
                myIcon.spriteName = "HuanHua" + petInfo.SubType;
                highlight.alpha = 0;
                break;
            case PetHuanHuaState.UnChecked:
                myIcon.spriteName = "HuanHua" + petInfo.SubType;
                transform.collider.enabled = true;
                highlight.alpha = 0;
                break;
            case PetHuanHuaState.Highlight:
                myIcon.spriteName = "HuanHua" + petInfo.SubType + "_Gray";
                highlight.alpha = 1;
                transform.collider.enabled = true;
                break;
            case PetHuanHuaState.Shadow:
                myIcon.spriteName = "HuanHua" + petInfo.SubType + "_Gray";
                myIcon.color = Color.gray;
                highlight.alpha = 0;
                transform.collider.enabled = false;
                break;
        }
    }

    public void OnToggleChange() {
        if (UIToggle.current.value) {
            if (myState == PetHuanHuaState.UnChecked && petInfo.IsHave) //该宠物已经拥有且没有被选择
            {
                Select();
            } else if (myState == PetHuanHuaState.Highlight) //检查合成面板
            {
                Panel_PetTreeChildren panel = UI.GetPanel<Panel_PetTreeChildren>();
                panel.OpenPetHatch(petInfo.PetNode.GetPrevPetInfo(petInfo.SubType), petInfo, this);
                panel.SetVisible(true);
            }
        } else if (myState == PetHuanHuaState.Checked) {          
            myState = PetHuanHuaState.UnChecked;
        }
        ChangeState();
    }

    /// <summary>
    /// Sets the state without redrawing; OnToggleChange calls ChangeState afterwards. The node is
    /// told which index to show and which toggle is now the last one.
    /// </summary>
    public void Select() {
        myState = PetHuanHuaState.Checked;
        myPetNodeItem.SetCurShowPet(myIndex);
        myPetNodeItem.SetLastHuanHuaTog(myTog);
    }
}
