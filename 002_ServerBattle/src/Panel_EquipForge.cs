/*
 * Lets the player forge an item from the materials it needs, for a gold cost. Init expects
 * cardList to hold at least four cards: index 0 is the item being forged, whose Evolution_Price is
 * the cost, and indexes 1 to 3 are materials shown with current and needed counts. The Forge
 * button is live only when every material is sufficient. A click checks gold and then sends the
 * forge request, and a successful reply plays an effect and closes the panel. OnCloseClick undoes
 * what Init set up, removing the currency subscription and destroying the created list items.
 */
using static NET;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Share;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// 装备强化panel。
/// </summary>
public class Panel_EquipForge : IPanel
{

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    List<CardInfo> cardList;
    Transform aboveSlot;
    Transform btm1Slot;
    Transform btm2Slot;
    Transform btm3Slot;
    

    public void Init(List<CardInfo> cardList)
    {
        // Removing before adding keeps a single UpdateCoin subscription however many times Init
        // runs; OnCloseClick removes it again.
        PLAYER.RefreshCurrenciesTask -= UpdateCoin;
        PLAYER.RefreshCurrenciesTask += UpdateCoin;

        this.cardList = cardList;
        ListItem_ItemNew card;

        card = UI.CreateListItem<ListItem_ItemNew>(aboveSlot, Vector3.zero,null,null);
        card.inPackage = false;
        card.Init(cardList[0] , false , false , true);

        card = UI.CreateListItem<ListItem_ItemNew>(btm1Slot, Vector3.zero,null,null);
        card.inPackage = false;
        card.Init(cardList[1], false, false, true);
        card = UI.CreateListItem<ListItem_ItemNew>(btm2Slot, Vector3.zero,null,null);
        card.inPackage = false;
        card.Init(cardList[2], false, false, true);
        card = UI.CreateListItem<ListItem_ItemNew>(btm3Slot, Vector3.zero,null,null);
        card.inPackage = false;
        card.Init(cardList[3], false, false, true);

        // Shows count/need with only the current count coloured: red while below the need (2/5),
        // green once it reaches it (5/5).
        if (cardList[1].CurrentCount < cardList[1].ForgeNeedCnt)
        {
           mLabels["ItemNum1"].text = COLOR.NRed + cardList[1].CurrentCount + COLOR.NEnd + "/" + cardList[1].ForgeNeedCnt;
        }
        else
        {
           mLabels["ItemNum1"].text = COLOR.NGreen + cardList[1].CurrentCount + COLOR.NEnd + "/" + cardList[1].ForgeNeedCnt;
        }

        if (cardList[2].CurrentCount < cardList[2].ForgeNeedCnt)
        {
           mLabels["ItemNum2"].text = COLOR.NRed + cardList[2].CurrentCount + COLOR.NEnd + "/" + cardList[2].ForgeNeedCnt;
        }
        else
        {
           mLabels["ItemNum2"].text = COLOR.NGreen + cardList[2].CurrentCount + COLOR.NEnd + "/" + cardList[2].ForgeNeedCnt;
        }

        if (cardList[3].CurrentCount < cardList[3].ForgeNeedCnt)
        {
           mLabels["ItemNum3"].text = COLOR.NRed + cardList[3].CurrentCount + COLOR.NEnd + "/" + cardList[3].ForgeNeedCnt;
        }
        else
        {
           mLabels["ItemNum3"].text = COLOR.NGreen + cardList[3].CurrentCount + COLOR.NEnd + "/" + cardList[3].ForgeNeedCnt;
        }

        mLabels["ForgeCost"].text = TEXT.LABEL("costGoldText") + cardList[0].Evolution_Price;
        UpdateCoin();

        bool isCanForge = CanForge();
        // The collider is turned off along with the gray sprite, so with a short material the
        // button cannot be clicked at all.
        mSprites["Forge"].spriteName = isCanForge ? "redBtn" : "grayBtn";
        mSprites["Forge"].collider.enabled = isCanForge;
    }

    void UpdateCoin( )
    {
    }


    bool CanForge()
    {
        // Index 0 is the item being forged and is skipped, and any later entry below its
        // ForgeNeedCnt blocks forging. A list holding only the item returns true.
        for (int i = 0; i < cardList.Count; ++i)
        {
            if (i == 0)
            {
                continue;
            }

            CardInfo card = cardList[i];
            if (card.CurrentCount < card.ForgeNeedCnt)
            {
                return false;
            }
        }

        return true;
    }

    protected override void OnAwake()
    {
        UI.AddPanel(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        // Slots are found by path under this panel, and Init places one list item in each.
        aboveSlot = transform.Find("Cards/Above");

        btm1Slot = transform.Find("Cards/Bottom1");
        btm2Slot = transform.Find("Cards/Bottom2");
        btm3Slot = transform.Find("Cards/Bottom3");

        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Forge"].gameObject).onClick = OnForgeClick;

    }

    void OnCloseClick(GameObject go)
    {
        PLAYER.RefreshCurrenciesTask -= UpdateCoin;
        
        Transform slots = transform.Find("Cards");
        ListItem_ItemNew[] items = slots.GetComponentsInChildren<ListItem_ItemNew>();
        for (int i = 0; i < items.Length; ++i)
        {
            // Destroyed at once, so the slots are empty before a later Init adds new items.
            DestroyImmediate(items[i].gameObject);
        }

        SetVisible(false);
    }

    private bool isPackFull;
    void OnForgeClick(GameObject go)
    {
        // 判断金币是否足够。
        if (PLAYER.Currrencise[CurrenciesType.GOLD] < cardList[0].Evolution_Price)
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6);

            // With too little gold nothing is sent; the player is asked whether to buy gold, and
            // MsgBoxCallback handles the answer.
            UI.MessageBox_YesNo(
                TEXT.LABEL("NOT_ENOUGH_GOLD"),
                "MESSAGE_YES",
                "MESSAGE_NO",
                MsgBoxCallback,
                null);
            return;
        }

        // 判断背包是否足够。
        if (!PLAYER.CheckPackageVolume(1))
            isPackFull = true;

        cardList[0].Forge(OnForge);
    }

    void MsgBoxCallback(bool isYes){
        // A yes opens the gold-buying panel two depth levels above this one; a no does nothing
        // here.
        if ( isYes ){
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
            Panel_BuyCoin panel = UI.GetPanel<Panel_BuyCoin>();
            panel.SetDepth(GetComponent<UIPanel>().depth + 2);
            panel.Init();
            panel.SetVisible(true);
            panel. transform.localPosition = new Vector3(0 , 0 , -400f);
            return;
        }
    }

    void OnForge(PKS_ZC_ITEM_FORGE pks)
    {
        // Only SUCCESS and FAIL are handled: success runs DoSuccess, and failure shows a message
        // two depth levels above this panel.
        if (pks.result == PKS_ZC_ITEM_FORGE.RESULT.SUCCESS)
        {
            StartCoroutine(DoSuccess());
        }
        else if (pks.result == PKS_ZC_ITEM_FORGE.RESULT.FAIL)
        {
            UI.FloatingBox(TEXT.MESSAGE("ForgeFail") , GetComponent<UIPanel>().depth + 2);
        }
    }

    IEnumerator DoSuccess(){
        PlayForgeEff();
        // The 1.5 s wait matches the effect's lifetime in PlayForgeEff. The panel closes 0.6 s
        // after the success message, about 2.1 s after the reply.
        yield return new WaitForSeconds(1.5f);
        UI.FloatingBox(TEXT.MESSAGE("ForgeSuccess") , GetComponent<UIPanel>().depth + 2);
        yield return new WaitForSeconds(0.6f);
        OnCloseClick(null);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// 播放强化特效。。
    /// </summary>
    void PlayForgeEff() { 
        SOUND. PlaySound( "Sound/system/forge_loop");
        // The success sound starts 0.6 s after the loop sound, and the spawned effect is destroyed
        // after 1.5 s.
        StartCoroutine(SOUND.PlaySoundDelay("Sound/system/forge_sucess",0.6f));
        var playerSkin = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_zhuangbeicailiaohechen_duocailiao", transform, true);
        Destroy(playerSkin , 1.5f);
    }
}
