/*
 * A selectable quest entry backed by a UIToggle on the same object. Awake caches the widgets and
 * the toggle, OnInit labels the quest as main (Type 1) or side and sets the given change delegate,
 * and Select sets the toggle state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Message.Server.Game.Protocol.ZC;
using static NET;
using DataProperty;

public class ListItem_QuestNew : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private UIToggle myTog;
    public Quest quest;

    public void OnInit(Quest quest, EventDelegate valueChange)
    {
        this.quest = quest;

        bool mainQuest = (quest.Type == 1);
        mLabels["Type"].text = mainQuest ? "主线" : "支线";
        mSprites["Type"].spriteName = mainQuest ? "SPyellow" : "SPgreen";
        mLabels["Name"].text = quest.Name;

        List<EventDelegate> onChange = new List<EventDelegate>();
        onChange.Add(valueChange);
        // A new list replaces any handlers from an earlier OnInit instead of adding to them.
        myTog.onChange = onChange;
    }

    public void Select(bool isSel)
    {
        myTog.value = isSel;
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(base.transform);
        mSprites = UI.GetUIElement<UISprite>(base.transform);
        myTog = base.GetComponent<UIToggle>();
    }

    void Update()
    {
    }
}
