/*
 * Shows the four cards offered in a box (Card1 to Card3 and SpecialCard) along with the diamond
 * balance. From here the player can refresh the offer or buy a card. Panel_Hunter calls Init with
 * the server's card ids and then makes this panel visible. OnOpen subscribes to currency updates
 * and OnInvalidate rebuilds one card item per grid slot. A refresh replaces the ids and rebuilds
 * the slots, while a purchase shows the received card for two seconds. Closing removes the
 * subscription and shows Panel_Hunter again.
 */
using UnityEngine;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using DataProperty;
using System;

public class Panel_HunterBox : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    Transform grid;
    Transform receivedCard;

    Transform desGO;
    
    /// <summary>
    /// The list order maps to grid children by index: entry 0 goes to child 0, and so on. The grid
    /// needs at least as many children as the list holds, or GetChild fails.
    /// </summary>
    List<int> cardIdList = new List<int>();
    
    /// <summary>
    /// Only records the ids, clearing old ones first so the list always holds exactly these four.
    /// Nothing is drawn until OnInvalidate runs.
    /// </summary>
    public void Init(int cardId1, int cardId2, int cardId3, int cardId4)
    {
        cardIdList.Clear();
        cardIdList.Add(cardId1);
        cardIdList.Add(cardId2);
        cardIdList.Add(cardId3);
        cardIdList.Add(cardId4);
    }
    
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_HunterBox>(this);
        grid = transform.Find("CardGrid");
        receivedCard = transform.Find("ReceivedCard");

        desGO = transform.Find("Description");
        // Same pattern as in Panel_Hunter: Description is active only while the element
        // dictionaries are built, and starts hidden.
        desGO.gameObject.SetActive(true);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        desGO.gameObject.SetActive(false);

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["Diamond"].gameObject).onClick = OnClickBuyDiamond;
        UIEventListener.Get(mSprites["Refresh"].gameObject).onClick = OnClickRefresh;
        UIEventListener.Get(mSprites["Buy"].gameObject).onClick = OnClickCardBuy;
        UIEventListener.Get(mSprites["Help"].gameObject).onClick = OnHelpClick;
        // Here the click that closes the help box is wired to the Description object itself rather
        // than to a separate mask sprite.
        UIEventListener.Get(desGO.gameObject).onClick = OnDesMaskClick;

        mLabels["Buy"].text = TEXT.LABEL("buy");
        mLabels["Refresh"].text = TEXT.LABEL("Refresh");

        // Prices come from row 1 of TavernConfig and are shown as the raw strings stored there.
        Data data = DataListManager.inst.GetData("TavernConfig", 1);
        string str = data.GetString("RefreshNum");
        mLabels["RefreshPrice"].text = str;

        str = data.GetString("GetBoxNum");
        mLabels["BuyPrice"].text = str;
    }

    protected override void OnOpen()
    {
        PLAYER.RefreshCurrenciesTask += UpdateCoin;
        UpdateCoin();
        OnInvalidate();
    }

    protected override void OnInvalidate()
    {
        // Removing the old items first keeps each slot at one card after repeated refreshes.
        Clear();
        int i = 0;
        foreach (int cardId in cardIdList)
        {
            Transform t = grid.GetChild(i++);
            
            ListItem_OgreCard card = UI.CreateListItem<ListItem_OgreCard>(t, Vector3.zero);
            IMonsterCard_ItemInfo monInfo = new MonsterCard_ItemInfo(cardId);
            card.Init(monInfo);
        }
    }

    void Clear()
    {
        // Removes only child 0 of each slot, which matches OnInvalidate adding exactly one item
        // per slot.
        foreach (Transform t in grid)
        {
            if (t.childCount > 0)
            {
                UnityEngine.Object.DestroyImmediate(t.GetChild(0).gameObject);
            }
        }
    }

    void UpdateCoin()
    {
        int diamond = 0;

        if (PLAYER.Currrencise.ContainKey(CurrenciesType.Diamond))
        {
            diamond = PLAYER.Currrencise[CurrenciesType.Diamond];
        }

        mLabels["Diamond"].text = UI.CoinFormat(diamond);
    }
    void OnClickBuyDiamond(GameObject go)
    {

    }

    void OnClickRefresh(GameObject go)
    {
        Singleton<HunterManager>.inst.RefreshBox(OnRefresh);
    }

    /// <summary>
    /// The server reply carries the new offer, which is stored and immediately redrawn.
    /// </summary>
    void OnRefresh(PKS_ZC_TAVERN_BOX_INFO msg)
    {
        Init(msg.Card1, msg.Card2, msg.Card3, msg.SpecialCard);
        OnInvalidate();
    }

    void OnClickCardBuy(GameObject go)
    {
        Singleton<HunterManager>.inst.BuyBoxCard(OnCardBuy);
    }

    //몬스터 카드 구입
    void OnCardBuy(PKS_ZC_GET_TAVERN_BOX msg)
    {
        // Only a success is handled here. Any other result leaves the panel unchanged and shows no
        // message.
        if (msg.Result == PKS_ZC_GET_TAVERN_BOX.RESULT.SUCCESS)
        {
            ListItem_OgreCard card = UI.CreateListItem<ListItem_OgreCard>(receivedCard, Vector3.zero);

            IMonsterCard_ItemInfo monInfo = MonsterCardControl.GetCard(msg.CardId);
            Data monCardData = null;
            if (monInfo == null)
            {
                monInfo = new MonsterCard_ItemInfo(msg.CardId);
                string str = string.Format(TEXT.MESSAGE("HunterNewCard"), monInfo.Name);
                UI.FloatingBox(str, GetComponent<UIPanel>().depth + 2, new Color(), backColor: "UI");
            }
            else
            {
                monCardData = DataListManager.inst.GetData("MonsterCard", msg.CardId);
                mSprites["Prompt"].alpha = 1f;
                string temp = string.Format(TEXT.MESSAGE("HunterAddCardEXP"), monInfo.Name); ;
                mLabels["Message"].text = temp;
            }
            card.Init(monInfo);
            card.AddDepth(20);
            // As in Panel_Hunter, Invoke looks the method up by name two seconds later.
            Invoke("DeleteCard", 2f);
        }
    }

    /// <summary>
    /// Expects the received card to be child 0 of receivedCard.
    /// </summary>
    void DeleteCard()
    {
        mSprites["Prompt"].alpha = 0f;
        UnityEngine.Object.DestroyImmediate(receivedCard.GetChild(0).gameObject);
    }

    void OpenDes(string title, string content)
    {
        desGO.gameObject.SetActive(true);

        mLabels["DesTitle"].text = title;
        mLabels["DesText"].text = content;

        BoxCollider titleBox = mLabels["DesTitle"].gameObject.GetComponent<BoxCollider>();
        BoxCollider textBox = mLabels["DesText"].gameObject.GetComponent<BoxCollider>();

        var size = NGUIMath.CalculateRelativeWidgetBounds(mLabels["DesTitle"].transform, mLabels["DesTitle"].transform);
        titleBox.size = size.size;

        var textSize = NGUIMath.CalculateRelativeWidgetBounds(mLabels["DesText"].transform, mLabels["DesText"].transform);
        textBox.size = textSize.size;

        //위치 조절
        Vector3 pos = mLabels["DesText"].transform.localPosition;
        Vector3 titlePos = mLabels["DesTitle"].transform.localPosition;
        pos.y = titlePos.y - size.size.y;

        mLabels["DesText"].transform.localPosition = pos;
    }


    void OnHelpClick(GameObject go)
    {
        //도움말 보기
        string title = TEXT.LABEL("HunterBoxHelpTitle");
        string content = TEXT.LABEL("HunterBoxHelpText");

        OpenDes(title, content);
        desGO.gameObject.SetActive(true);
    }

    void OnDesMaskClick(GameObject go)
    {
        desGO.gameObject.SetActive(false);
    }

    void OnClickClose(GameObject go)
    {
        // Panel_Hunter's currency hook was removed in OnBoxOpen. Invalidate refreshes its coin,
        // trade-count and button state after it becomes visible again.
        PLAYER.RefreshCurrenciesTask -= UpdateCoin;

        Panel_Hunter hunter = UI.GetPanel<Panel_Hunter>();
        hunter.SetVisible(true);
        hunter.Invalidate();
        SetVisible(false);
    }
}
