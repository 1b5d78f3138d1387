/*
 * Shows a quick equip-or-use prompt for one card at a time, walking PLAYER.fastList by index. Init
 * lays out the card at myIdx. Weapons and armor get an equip button and other cards a use button.
 * Init reads the element maps that OnAwake builds, so OnAwake must run first. Paths that finish a
 * card, such as a successful equip, a single use or a close click, end in OnCloseClick, which
 * shows the next card or clears the list and hides the panel.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using Share;
using static NET;
using Message.Server.Game.Protocol.ZC;

public class Panel_EquipFast : IPanel{


    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    CardInfo card;
    int myIdx;
    Vector3 openPos = new Vector3( 275 , -23, 0);

    public void Init(CardInfo card,int index)
    {
        this.card = card;
        this.myIdx = index;
        UI.UpdateItemIconSprite(mSprites["Icon"], card.AtlasName, card.IconName);
        UpdateBorder();
        mLabels["EquipName"].text = card.Name;
        mLabels["EquipName"].color = COLOR_CARD.GetQualityColor(card.Quality, false, false);
        // Names of seven or more characters keep their first six characters plus "..", so an
        // eight-character name shows six characters and two dots.
        if (card.Name.Length >= 7){
            mLabels["EquipName"].text = card.Name.Substring(0, 6) + "..";
        }
        // Equippable cards get the equip handler. The background height and the close button both
        // shift by 15 units between the two layouts.
        if(card.Type == Share.CardType.WEAPON || card.Type == Share.CardType.ARMOR){
            mSprites["EquipText"].spriteName = "chuandai";
            UIEventListener.Get(mSprites["Equip"].gameObject).onClick = OnEquipClick;
            mSprites["Bg"].height = 230;

            Vector3 vector = mSprites["Close"].transform.localPosition;
            vector.y = 14.0f;
            mSprites["Close"].transform.localPosition = vector;

            mLabels["Time"].enabled = true;
            mLabels["Time"].text = string.Empty;
        }else{
            mSprites["EquipText"].spriteName = "use";
            UIEventListener.Get(mSprites["Equip"].gameObject).onClick = OnUseClick;
            mSprites["Bg"].height = 215;

            Vector3 vector = mSprites["Close"].transform.localPosition;
            vector.y = -1.0f;
            mSprites["Close"].transform.localPosition = vector;

            mLabels["Time"].enabled = false;
        }
    }

    void OnEquipClick(GameObject go)
    {
        // && binds tighter than ||. Armor always equips through the server, and a weapon does so
        // only when idle mode is off and the package panel is hidden; otherwise the package panel
        // plays the equip instead.
        if(card.Type == Share.CardType.ARMOR || UI.CheckIdleMode () == false && !UI.IsPanelVisible<Panel_PackageNew>() ){
            card.Equip(OnEquip);
        }else{
            Panel_PackageNew panel = UI.GetPanel<Panel_PackageNew>();
            if (!panel.gameObject.activeSelf)
            {
               SOUND.PlaySound(SOUND_PATH.BtnClick1);
                panel.SetVisible(true);
            }
            if (UI.IsPanelVisible<Panel_EquipOperation>())
            {
                UI.SetVisiblePanel<Panel_EquipOperation>(false,false);
            }
            panel.PlayEquipAnim(card);
            // No equip request is sent in this branch, so the prompt advances at once.
            OnCloseClick(null);
        }
    }

    void OnEquip(PKS_ZC_CARD_EQUIP msg)
    {
        UI.ReleaseWait();
        // Only success advances; any other result leaves the current card on screen.
        if (msg.result == PKS_ZC_CARD_EQUIP.RESULT.SUCCESS)
        {
            SOUND.PlaySound("Sound/system/pickup");
            OnCloseClick(null);
        }else if(msg.result == PKS_ZC_CARD_EQUIP.RESULT.FAILED_NOTFOUND_CARD){
        }else if(msg.result == PKS_ZC_CARD_EQUIP.RESULT.FAILED_NOTENOUGH_COST){
        }
    }

    void OnUnequip(PKS_ZC_CARD_UNEQUIP msg){
        if (msg.result == PKS_ZC_CARD_UNEQUIP.RESULT.SUCCESS)
        {
            card.Equip(OnEquip);
        }else if(msg.result == PKS_ZC_CARD_UNEQUIP.RESULT.FAILED_NOTFOUND_CARD){
        }
    }

    void OnUseClick(GameObject go)
    {
        // A single item, or one that needs unlocking, is used at once. A larger stack opens
        // Panel_UseItem, and this panel advances only when OnUseSuccess fires.
        if (card.pileNum == 1 || card.NeedUnlock)
        {
            card.Use(1);
            OnCloseClick(null);
        }else if ( card.pileNum > 1){
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
            Panel_UseItem ginfo = UI.GetPanel<Panel_UseItem>();
            ginfo.Item = card;
            ginfo.SetVisible(true);
            ginfo.OnUseSuccess = OnUseSuccess;
        }
    }

    void OnUseSuccess(){
        OnCloseClick(null);
    }

    void UpdateBorder()
    {
        if (card == null)
        {
            mSprites["Border"].spriteName = "white";
            return;
        }

        PLAYER.UpdateItemEdge(mSprites["Border"] , card);
    }

    protected override void OnAwake()
    {
        UI.AddPanel(this); 
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }
    protected override void OnOpen()
    {
        openPos.y = GetBottom(UI.GetRootPanel()).y + 337f;
        transform.localPosition = openPos;

        Invalidate();
    }
    protected override void OnInvalidate()
    {
        if (card.Type == CardType.WEAPON)
        {
           StartCoroutine(this.DoTimer());
        }
    }

    IEnumerator DoTimer(){
        float lastTime = Time.time;
        int cnt = card.EquipTime;
        // Checked every frame, the count drops once more than a second has passed, and the label
        // shows the value before the drop. With EquipTime 3 it reads 3, 2, 1, 0, then cnt is -1
        // and the loop ends.
        while( cnt >=0 ){
            if (Time.time - lastTime > 1.0f)
            {
                int cur;
                cnt = (cur = cnt) - 1;
               mLabels["Time"].text = String.Format(TEXT.MESSAGE("EquipFastTime"), cur);
                lastTime = Time.time;
            }
            yield return new WaitForEndOfFrame();
        }
        // OnEquipClick advances itself, at once or on the server's answer to the equip.
        OnEquipClick(null);
    }

    void OnCloseClick( GameObject go){
        // Stops the countdown of the card being left, so it cannot equip the card shown next.
        StopAllCoroutines();
        // With three cards, index 1 moves to 2, and at index 2 the list is cleared and the panel
        // hidden. OnInvalidate restarts the countdown when the next card is a weapon.
        if ( myIdx < PLAYER.fastList.Count -1 ){
            ++myIdx;
            Init(PLAYER.fastList[myIdx] , myIdx );
            OnInvalidate();
        }else{
            PLAYER.fastList.Clear();
            SetVisible(false);
        }
    }
}
