/*
 * Draws one node of the pet tree: an icon and name, a row of stars, a strip of alternate-form
 * toggles, up to three ability-book slots and a progress line. Awake caches the child widgets by
 * name, so Init must run after it. Init reads the IPetNode and takes one of three paths: shadow
 * nodes get a blacked-out icon that takes no clicks, unowned nodes get an obtainable-or-not state
 * with a highlight, and owned nodes get their forms and books. Clicks open Panel_PetTreeChildren
 * for previews or acquisition and Panel_PetBookChildren for books, and opening a new book waits
 * for a server reply handled in OnOpenBook.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using static NET;
using UnityEngine;

public class ListItem_PetTreeNode : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// Full width in pixels of the LineFg sprite. SetVirtueLine scales it by a rate, so a rate of
    /// 0.5 gives a width of 130.
    /// </summary>
    private float fgLineLen = 260f;
    public int huanHuaGroupID;

    /// <summary>
    /// Static, so every node shares it. When its Done callback is set, it runs after the icon of an
    /// unowned pet is clicked.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    private UITexture icon;
    private IPetNode petNode;
    private UIGrid petStarGrid;
    private Transform huanHuaGroup;
    private Transform bookGroup;
    /// <summary>
    /// Form toggle last chosen, set from outside through SetLastHuanHuaTog. While it is set, an
    /// icon click previews that form's pet instead of CurrentPet.
    /// </summary>
    private UIToggle lastSelHuanHuaTog;
    private ListItem_PetNodeBook selectedBookTCom;

    /// <summary>
    /// Set by Init only when it turns the highlight on for an obtainable pet. Update checks the
    /// hiding conditions only while this is true.
    /// </summary>
    private bool isHighLight = false;

    /// <summary>
    /// Reads the obtainable state back from the Highlight sprite's alpha. Init sets that alpha to 1
    /// only for an unowned, non-shadow pet whose CurrentPet can be got.
    /// </summary>
    public bool CanGet
    {
        get
        {
            return mSprites["Highlight"].alpha == 1f;
        }
    }

    public void Init(IPetNode petNode, int huanHuaGroupID)
    {
        this.huanHuaGroupID = huanHuaGroupID;
        this.petNode = petNode;
        // The effect is switched off first, so it stays on only when this call finds an obtainable
        // pet.
        SetEff_Highlight(false);
        if (!petNode.IsShadow)
        {
            mLabels["Name"].text = petNode.CurrentPet.Name;
            icon.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/Card_Pet/" + petNode.CurrentPet.IconName, typeof(Material)) as Material;

            // Owned nodes skip this block, so their state text, arrows and Highlight alpha are
            // left as they were.
            if (!petNode.IsHasPet)
            {
                bool canGet = petNode.CurrentPet.CanGet;
                mSprites["Highlight"].alpha = canGet ? 1f : 0f;
                if (canGet)
                {
                    SetEff_Highlight(true);
                    isHighLight = true;
                }
                string stateInfo = petNode.CurrentPet.GetStateInfo();
                mLabels["Text"].text = stateInfo;

                // Green text with hidden arrows marks an obtainable pet; red text with gray arrows
                // marks one that can't be got yet.
                if (petNode.CurrentPet.CanGet)
                {
                    mLabels["Text"].color = COLOR.PaleGreenColor;
                    mSprites["ArrowL"].alpha = 0f;
                    mSprites["ArrowR"].alpha = 0f;
                }
                else
                {
                    mLabels["Text"].color = COLOR.PaleRedColor;
                    mSprites["ArrowL"].spriteName = "Arrow_Gray";
                    mSprites["ArrowR"].spriteName = "Arrow_Gray";
                }
            }
        }
        else
        {
            // 暗影节点
            mLabels["Name"].gameObject.SetActive(false);
            icon.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/Card_Pet/" + petNode.CurrentPet.IconName, typeof(Material)) as Material;
            // The black tint turns the loaded icon into a silhouette. Disabling the collider stops
            // clicks, and InitIconEvent also binds no handler for shadow nodes.
            icon.color = new Color(0, 0, 0, 1);
            mSprites["IconBorder"].alpha = 0f;
            mSprites["ArrowL"].spriteName = "Arrow_Gray";
            mSprites["ArrowR"].spriteName = "Arrow_Gray";
            icon.transform.collider.enabled = false;
        }

        // CurrentPet.SubType is used as the index into Petlist when the stars are counted.
        InitPetStar(petNode.CurrentPet.SubType);
        InitHuanHuaGroup();
        InitBookGroup();
        InitIconEvent();
    }

    /// <summary>
    /// Hides the highlight effect on any frame where the mount panel reports a node drag, the pet
    /// tree child panel reports its pet panel, or the rewards panel is visible.
    /// </summary>
    void Update()
    {
        if (isHighLight)
        {
            if (UI.GetPanel<Panel_Mount>().checkNodeDrag() ||
                UI.GetPanel<Panel_PetTreeChildren>().CheckPetPanel() ||
                UI.GetPanel<Panel_PetRewards>().IsVisible())
            {
                SetEff_Highlight(false);
            }
        }
    }

    public void SetCurShowPet(int index)
    {
        mLabels["Name"].text = petNode.Petlist[index].Name;
        icon.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/Card_Pet/" + petNode.CurrentPet.IconName, typeof(Material)) as Material;
        // DestroyImmediate lowers childCount at once, so the loop can end. It removes grid
        // children until only the first one is left, then InitPetStar rebuilds the stars for
        // Petlist[index].
        while (petStarGrid.transform.childCount > 1)
        {
            DestroyImmediate(petStarGrid.transform.GetChild(petStarGrid.transform.childCount - 1).gameObject);
        }
        InitPetStar(index);
    }
    public void ReSetLastTog()
    {
        // SetLastHuanHuaTog must have been called before this.
        lastSelHuanHuaTog.value = true;
    }
    public void SetLastHuanHuaTog(UIToggle toggle)
    {
        lastSelHuanHuaTog = toggle;
    }

    /// <summary>
    /// The PetStar sprite counts as the first star, so StarCount - 1 copies are added: a pet with 3
    /// stars gets 2 clones, and Reposition then lays them out. A count of zero, or a shadow node,
    /// hides the base sprite instead.
    /// </summary>
    private void InitPetStar(int idx)
    {
        if (!petNode.IsShadow)
        {
            if (petNode.Petlist[idx].StarCount >= 1)
            {
                for (int i = 1; i < petNode.Petlist[idx].StarCount; i++)
                {
                    GameObject go = (GameObject)Instantiate(mSprites["PetStar"].gameObject);
                    go.transform.parent = petStarGrid.transform;
                    // Resetting the local scale and position after reparenting puts each clone at
                    // the grid's scale before Reposition places it.
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                }
                petStarGrid.Reposition();
            }
            else
            {
                mSprites["PetStar"].alpha = 0f;
            }
        }
        else
        {
            mSprites["PetStar"].alpha = 0f;
        }
    }

    /// <summary>
    /// The form strip shows only for owned nodes with more than one pet. Each child i is passed
    /// Petlist[i + 1], form number i + 1 and this node.
    /// </summary>
    private void InitHuanHuaGroup()
    {
        if (petNode.IsHasPet)
        {
            if (petNode.Petlist.Count > 1)
            {
                huanHuaGroup.gameObject.SetActive(true);
                for (int i = 0; i < petNode.Petlist.Count; i++)
                {
                    ListItem_PetHuanHua go = huanHuaGroup.GetChild(i).GetComponent<ListItem_PetHuanHua>();
                    go.Init(petNode.Petlist[i + 1], i + 1, this);
                }
            }
            else
            {
                huanHuaGroup.gameObject.SetActive(false);
            }
        }
        else
        {
            huanHuaGroup.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The three children of BookGroup are the book slots. One book shows only the middle slot
    /// (child 1), two books show the outer slots (0 and 2), and three books fill all slots in
    /// BookList key order. Each shown slot gets OnBookBtnClick as its click handler.
    /// </summary>
    private void InitBookGroup()
    {
        if (petNode.IsHasPet && petNode.AbilityBookCount > 0)
        {
            bookGroup.gameObject.SetActive(true);
            switch (petNode.AbilityBookCount)
            {
                case 1:
                    // 不显示两边
                    bookGroup.GetChild(0).gameObject.SetActive(false);
                    bookGroup.GetChild(2).gameObject.SetActive(false);
                    // 显示中间
                    ListItem_PetNodeBook bookTCom = bookGroup.GetChild(1).GetComponent<ListItem_PetNodeBook>();
                    foreach (var kvp in petNode.BookList)
                    {
                        bookTCom.Init(kvp.Value);
                    }
                    UIEventListener.Get(bookTCom.gameObject).onClick = OnBookBtnClick;
                    break;
                case 2:
                    // 不显示中间
                    int[] idx2 = new int[petNode.AbilityBookCount];
                    // The keys are copied into an array so the books can be reached by position,
                    // in the dictionary's enumeration order.
                    petNode.BookList.Keys.CopyTo(idx2, 0);
                    bookGroup.GetChild(1).gameObject.SetActive(false);
                    ListItem_PetNodeBook bookTCom2 = bookGroup.GetChild(0).GetComponent<ListItem_PetNodeBook>();
                    bookTCom2.Init(petNode.BookList[idx2[0]]);
                    UIEventListener.Get(bookTCom2.gameObject).onClick = OnBookBtnClick;

                    bookTCom2 = bookGroup.GetChild(2).GetComponent<ListItem_PetNodeBook>();
                    bookTCom2.Init(petNode.BookList[idx2[1]]);
                    UIEventListener.Get(bookTCom2.gameObject).onClick = OnBookBtnClick;
                    break;
                case 3:
                    int[] idx3 = new int[petNode.AbilityBookCount];
                    petNode.BookList.Keys.CopyTo(idx3, 0);
                    for (int j = 0; j < petNode.BookList.Count; j++)
                    {
                        ListItem_PetNodeBook bookTCom3 = bookGroup.GetChild(j).GetComponent<ListItem_PetNodeBook>();
                        bookTCom3.Init(petNode.BookList[idx3[j]]);
                        UIEventListener.Get(bookTCom3.gameObject).onClick = OnBookBtnClick;
                    }
                    break;
            }
        }
        else
        {
            bookGroup.gameObject.SetActive(false);
        }
        // 虚线部分
        if (petNode.IsHasPet)
        {
            SetVirtueLine(petNode.LineLong);
        }
        else
        {
            SetVirtueLine(0f);
        }
    }

    private void InitIconEvent()
    {
        if (!petNode.IsShadow)
        {
            UIEventListener.Get(icon.gameObject).onClick = OnIconBtnClick;
        }
    }

    /// <summary>
    /// The SubType of the clicked slot's book is its key in BookList. An owned node that lacks the
    /// book and has too little VirtueValue shows the shortfall. A book already held opens the
    /// ability panel, and any other book is requested through Open. selectedBookTCom is kept so
    /// OnOpenBook can use it when the reply arrives.
    /// </summary>
    private void OnBookBtnClick(GameObject go)
    {
        selectedBookTCom = go.GetComponent<ListItem_PetNodeBook>();
        int bookSubType = selectedBookTCom.MyBook.SubType;
        if (petNode.IsHasPet && !petNode.BookList[bookSubType].IsHavaBook 
            && petNode.BookList[bookSubType].VirtueRequire > PLAYER.Currrencise[CurrenciesType.VirtueValue])
        {
            // 1.检查修炼值
            UIPanel parentPanel = NGUITools.FindInParents<UIPanel>(base.gameObject);
            // Shortfall example: a requirement of 500 with 320 held shows 180.
            int num = petNode.BookList[bookSubType].VirtueRequire - PLAYER.Currrencise[CurrenciesType.VirtueValue];
            string message = string.Format(TEXT.MESSAGE("PetVirtueReq"), num);
            // Drawn at two depth levels above the enclosing panel, so the message appears over
            // this node.
            UI.FloatingBox(message, parentPanel.GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        // Unowned nodes skip the virtue check above and come straight to these branches.
        if (petNode.BookList[bookSubType].IsHavaBook)
        {
            // 2.有备忘录的话，开启宠物能力面板
            Panel_PetBookChildren panel = UI.GetPanel<Panel_PetBookChildren>();
            panel.OpenAbilityBook(petNode.BookList[bookSubType], selectedBookTCom);
        }
        else
        {
            // 3.没有备忘录的话，发送使用备忘录的指令
            petNode.BookList[bookSubType].Open(OnOpenBook);
        }
    }

    /// <summary>
    /// Owned nodes open a preview. Unowned nodes open the acquisition panel at the world position
    /// of the highlight effect, then run the guide callback.
    /// </summary>
    private void OnIconBtnClick(GameObject go)
    {
        if (petNode.IsHasPet)
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6,false,null,1f);
            Panel_PetTreeChildren panel = UI.GetPanel<Panel_PetTreeChildren>();
            // This Unity object test is false both when no toggle was set and when the toggle has
            // been destroyed.
            if (lastSelHuanHuaTog)
            {
                panel.OpenPreview(lastSelHuanHuaTog.GetComponent<ListItem_PetHuanHua>().petInfo);
            }
            else
            {
                panel.OpenPreview(petNode.CurrentPet);
            }
        }
        else
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick1,false,null,1f);
            Panel_PetTreeChildren panel = UI.GetPanel<Panel_PetTreeChildren>();
            panel.OpenGetPetPanel(petNode.CurrentPet, mSprites["EffHighlight"].transform.position);
            if (GuideDoneList.Done != null)
            {
                GuideDoneList.Done();
            }
        }
    }

    private void SetEff_Highlight(bool isActive)
    {
        mSprites["EffHighlight"].gameObject.SetActive(isActive);
    }

    private void SetVirtueLine(float rate)
    {
        // Rounds down to whole pixels: a rate of 0.33 gives 85.8, stored as 85.
        mSprites["LineFg"].width = Mathf.FloorToInt(rate * fgLineLen);
    }

    private void Awake()
    {
        // Every other method reads these cached lookups, so nothing may use this component before
        // Awake has run.
        mLabels = UI.GetUIElement<UILabel>(base.transform);
        mSprites = UI.GetUIElement<UISprite>(base.transform);
        petStarGrid = base.transform.Find("StarGrid").GetComponent<UIGrid>();
        huanHuaGroup = base.transform.Find("HuanHuaGroup");
        bookGroup = base.transform.Find("BookGroup");
        icon = base.transform.Find("Texture_Icon").GetComponent<UITexture>();
    }

    /// <summary>
    /// Only a success result opens the panel. It uses the book in PetTree.AbilityBooks at the
    /// reply's positionid, together with the slot clicked last.
    /// </summary>
    private void OnOpenBook(PKS_ZC_AbilityBook msg)
    {
        if (msg.result == PKS_ZC_AbilityBook.Result.RET_SUCCESS)
        {
            Panel_PetBookChildren panel = UI.GetPanel<Panel_PetBookChildren>();
            panel.OpenAbilityBook(PetTree.AbilityBooks[msg.positionid], selectedBookTCom);
        }
    }
}
