using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Share;

/// <summary>
/// Mount hall: a ring of mount cards (ListItem_MountCard) turned with the left and right
/// buttons, and the pet growth tree (Panel_PetTree) opened from the tree button. The ring shows
/// the mounts of the PetMounts table in table order; a card that wraps takes the mount before or
/// after its new neighbour.
/// </summary>
public class Panel_Mount : IPanel
{
    /// <summary>Seconds a card takes to move one slot.</summary>
    public static float itemDuration = 0.3f;
    /// <summary>Runs when the hall closes.</summary>
    public static event Action CloseEvent;

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    List<PetInfo> mounts = new List<PetInfo>();
    ListItem_MountCard[] cards;
    Panel_PetTree petTree;
    bool nodeDrag;
    bool cardMoving;

    public void Init()
    {
        mounts.Clear();
        DataProperty.DataList list = DataProperty.DataListManager.inst.GetDataList("PetMounts");
        if (list != null)
        {
            foreach (KeyValuePair<uint, DataProperty.Data> item in list)
            {
                PetInfo held = PLAYER.GetPetById(item.Value.ID);
                mounts.Add(held != null ? held : new PetInfo(item.Value));
            }
        }

        // Cards on the positive side show the mounts from the first one on; the hidden
        // (negative) slots stay empty until a card wraps onto them.
        int index = 0;
        foreach (ListItem_MountCard card in cards)
        {
            if (card.IsNegativeSide)
                continue;
            card.Init(mounts.Count > 0 ? mounts[index % mounts.Count] : null);
            index++;
        }
        petTree.Init(this);
        Refresh();
    }

    public void Refresh()
    {
        mLabels["MountCount"].text = PLAYER.m_petInfo_list.Count + "/" + mounts.Count;
    }

    public PetInfo GetPrevPetData(PetInfo info)
    {
        int index = IndexOf(info);
        return index < 0 ? null : mounts[(index - 1 + mounts.Count) % mounts.Count];
    }

    public PetInfo GetNextPetData(PetInfo info)
    {
        int index = IndexOf(info);
        return index < 0 ? null : mounts[(index + 1) % mounts.Count];
    }

    int IndexOf(PetInfo info)
    {
        for (int i = 0; i < mounts.Count; i++)
        {
            if (mounts[i].ID == info.ID)
                return i;
        }
        return -1;
    }

    /// <summary>A card finished its move; the ring can turn again.</summary>
    public void CardTweenFinish()
    {
        cardMoving = false;
    }

    public bool checkNodeDrag()
    {
        return nodeDrag;
    }

    public void setNodeDrag(bool drag)
    {
        nodeDrag = drag;
    }

    public void setPlayEff(bool play)
    {
        petTree.isPlayEff = play;
    }

    public void UpdatePetTree()
    {
        petTree.Refresh();
    }

    /// <summary>Refreshes the tree one frame later, after the reward effects have started.</summary>
    public void UpdatePetTree_delay()
    {
        StartCoroutine(DelayUpdatePetTree());
    }

    IEnumerator DelayUpdatePetTree()
    {
        yield return null;
        petTree.Refresh();
    }

    void OnLeftClick(GameObject go)
    {
        if (cardMoving)
            return;
        cardMoving = true;
        foreach (ListItem_MountCard card in cards)
        {
            card.GoLeft();
        }
    }

    void OnRightClick(GameObject go)
    {
        if (cardMoving)
            return;
        cardMoving = true;
        foreach (ListItem_MountCard card in cards)
        {
            card.GoRight();
        }
    }

    void OnTreeClick(GameObject go)
    {
        petTree.gameObject.SetActive(true);
        petTree.Refresh();
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Mount>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        cards = GetComponentsInChildren<ListItem_MountCard>(true);
        petTree = GetComponentInChildren<Panel_PetTree>(true);
        UIEventListener.Get(mSprites["Left"].gameObject).onClick = OnLeftClick;
        UIEventListener.Get(mSprites["Right"].gameObject).onClick = OnRightClick;
        UIEventListener.Get(mSprites["PetTree"].gameObject).onClick = OnTreeClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }

    protected override void OnClose()
    {
        if (CloseEvent != null)
            CloseEvent();
    }
}
