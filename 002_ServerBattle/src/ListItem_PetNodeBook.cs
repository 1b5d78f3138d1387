/*
 * A node in a pet's ability-book tree that shows whether a book slot is locked, can be opened or
 * is filled, and how many of its stars are solid. Awake instantiates a looping effect as a hidden
 * child. Init stores the book and calls Invalidate, which works out the state and applies sprites,
 * the collider and the effect. Invalidate can be called again to redraw after the book changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ListItem_PetNodeBook : MonoBehaviour
{
    /// <summary>
    /// Star widgets in display order; the first N are shown, where N is the number of solid stars.
    /// </summary>
    public List<UISprite> starList = new List<UISprite>();
    PetNodeBookState myState;
    public UISprite ico;
    public UISprite line;
    IAbiltyBook myBook;

    GameObject mActiveEffect;

    void Awake()
    {
        // Created once per node; ChangeState hides it on each redraw and turns it back on only for
        // Enable or CanCombine.
        mActiveEffect = (GameObject)(UnityEngine.Object.Instantiate(Singleton<ResManager>.inst.ResLoad("Effect/UI/effect/UI_effect/UI_effect_chongwuhuizhang_loop", typeof(GameObject))) as GameObject);
        mActiveEffect.transform.parent = transform;
        mActiveEffect.transform.localPosition = Vector3.zero;
        mActiveEffect.AddComponent<PetUIEffect>();
        mActiveEffect.SetActive(false);
    }

    public IAbiltyBook MyBook
    {
        get
        {
            return this.myBook;
        }
    }

    public void Init(IAbiltyBook bookInfo)
    {
        myBook = bookInfo;
        Invalidate();
    }

    public void Invalidate()
    {
        // Without a book, the slot is Enable if it can open and Disable otherwise; Invalidate
        // never picks CanCombine.
        if (!myBook.IsHavaBook)
        {
            myState = myBook.CanOpen ? PetNodeBookState.Enable : PetNodeBookState.Disable;
        }
        else
        {
            myState = PetNodeBookState.BookIcon;
        }
        SetStar(myBook.Stars);
        ChangeState();
    }

    private void SetStar(List<IStar> list)
    {
        int cnt = GetStarCnt(list);
        // For example, three widgets and two solid stars give alphas 1, 1, 0; solid stars beyond
        // the widget count are ignored.
        for (int i = 0; i < starList.Count; i++)
        {
            if (i < cnt)
            {
                starList[i].alpha = 1f;
            }
            else
            {
                starList[i].alpha = 0f;
            }
        }
    }

    int GetStarCnt(List<IStar> starList)
    {
        int cnt = 0;
        foreach (IStar star in starList)
        {
            if (star.IsSolid)
            {
                cnt++;
            }
        }
        return cnt;
    }

    private void ChangeState()
    {
        UISprite spt = this.GetComponent<UISprite>();
        mActiveEffect.SetActive(false);
        switch (myState)
        {
            case PetNodeBookState.Disable:
                spt.spriteName = "AddBook_Gray";
                ico.alpha = 0f;
                line.spriteName = "DashLine";
                line.type = UISprite.Type.Tiled;
                break;
            case PetNodeBookState.Enable:
                spt.spriteName = "AddBook";
                ico.alpha = 0;
                line.spriteName = "Line";
                line.type = UISprite.Type.Simple;
                // Enable, BookIcon and CanCombine switch the collider on; Disable leaves it as it
                // was.
                this.transform.collider.enabled = true;
                mActiveEffect.SetActive(true);
                break;
            case PetNodeBookState.BookIcon:
                // Counts castable abilities as one base plus one each for A2 and A3, selecting
                // IconBg1 to IconBg3.
                int count = 1;
                if (myBook.A2.CanCast)
                {
                    count++;
                }
                if (myBook.A3.CanCast)
                {
                    count++;
                }
                spt.spriteName = "IconBg" + count;
                // The slot's BookID is looked up in the Card table to get the book's atlas and
                // icon.
                DataProperty.Data book = DataProperty.DataListManager.inst.GetData("Card", myBook.SlotData.GetInt("BookID"));
                UI.UpdateItemIconSprite(ico, book.GetString("AtlasName"), book.GetString("icon"));
                line.spriteName = "Line";
                line.type = UISprite.Type.Simple;
                this.transform.collider.enabled = true;
                break;
            case PetNodeBookState.CanCombine:
                spt.spriteName = "AddBook";
                ico.alpha = 0;
                line.spriteName = "Line";
                line.type = UISprite.Type.Simple;
                this.transform.collider.enabled = true;
                mActiveEffect.SetActive(true);
                break;
        }
    }

}
