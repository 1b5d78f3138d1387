/*
 * Handles server responses about the player's items. Each handler parses a packet from the stream
 * with m_protocol.OnMessageParse or Parse, applies it to the PLAYER inventory, the current card,
 * reinforce state or shop data, then refreshes the panels, managers and red-dot flags that depend
 * on that data. Every bool handler returns true once it has processed its packet. Item-use rewards
 * go through GetItemInfo, which merges ids and counts and estimates the new bag slots before
 * toasts are shown. The combine, convert, forge, decompose and cost-confirm paths read
 * PLAYER.curCard without setting it, so a card must already be set there when those responses
 * arrive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using DataProperty;
using Share;
using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.ZC;
using EventNotifyHandler = System.Action<NotifyData.Variables>;


///**
// * NET.OnResult(stream, "PKS_CZ_BATTLE_MON_HIT")
// * t_protocol에 존재하는 클래스만 실행 가능
// */
public static partial class NET
{


    internal static partial class GAME_RES
    {
        /// <summary>
        /// update된
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnItemsUpdate(MemoryStream stream)
        {
            // Merges a batch of item changes into the inventory. Unknown uids become new cards and
            // known uids are rebound, then the bag-dependent panels and managers are refreshed.
            Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_UPDATE packet
                = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_UPDATE>(stream);

            // Collects the new cards that don't need unlocking; after the loop it decides how the
            // drops are shown.
            List<CardInfo> lstDrop = new List<CardInfo>();
            foreach (var item in packet.items_list)
            {
                // A null lookup means the uid is new to the client, so the item is added rather
                // than rebound.
                var card = PLAYER.GetCardByUID(item.uid);
                if (card == null)
                {
                    PLAYER.AddCard(item);
                    // The card is looked up again by uid after AddCard, and newCard is used for
                    // all the checks that follow.
                    var newCard = PLAYER.GetCardByUID(item.uid);
                    // The server's generation time is copied onto the new card.
                    newCard.GetTimestamp = item.generateTime;
                    if (!newCard.NeedUnlock)
                        lstDrop.Add(newCard);

                    // New forge materials are also appended to PLAYER.matForgeList.
                    if (newCard.IsForgeMat)
                        PLAYER.matForgeList.Add(newCard);

                    // This overload of CheckShowMsg takes the whole card; the update branch uses
                    // the name-and-count overload instead.
                    CheckShowMsg(newCard);
                    ///判断是否增加的合成材料
                    var matIdList = PLAYER.GetCombineMaterialIDs();
                    foreach (var matId in matIdList)
                    {
                        // A single match is enough to flag the exchange red dot, so the loop
                        // breaks at the first hit.
                        if (newCard.ID == matId)
                        {
                            RedEventManager.inst.EventDic[RedEventManager.EventType.ChristmasExchange].Changed = true;
                            break;
                        }
                    }

                    // IsHolidayMount is checked on every new card, and a match flags the mount red
                    // dot.
                    if (Singleton<GameManager>.inst.IsHolidayMount(newCard.ID)) // 获得新坐骑（圣诞坐骑）
                    {
                        RedEventManager.inst.EventDic[RedEventManager.EventType.ChristmasMount].Changed = true;
                    }
                    
                }
                else
                {
                    // The same two red-dot checks as for new cards run for rebound cards, so a
                    // count change on a combine material or holiday mount also marks the dots.
                    var matIdList = PLAYER.GetCombineMaterialIDs();
                    foreach (var matId in matIdList)
                    {
                        if (card.ID == matId)
                        {
                            RedEventManager.inst.EventDic[RedEventManager.EventType.ChristmasExchange].Changed = true;
                            break;
                        }
                    }

                    if (Singleton<GameManager>.inst.IsHolidayMount(card.ID)) // 获得新坐骑（圣诞坐骑）
                    {
                        RedEventManager.inst.EventDic[RedEventManager.EventType.ChristmasMount].Changed = true;
                    }

                    // Both comparisons run before BindMsg, so they see the count held before this
                    // packet is applied. For example, a count going from 3 to 5 shows a message
                    // for 2, and a drop in count shows nothing.
                    if (item.pileNum > card.pileNum) CheckShowMsg(card.Name, item.pileNum - card.pileNum);
                    if (item.pileNum > card.pileNum && card.IsForgeMat)
                        PLAYER.matForgeList.Add(card);

                    // BindMsg applies the packet's values to the existing CardInfo, and the
                    // generation time is copied after it.
                    card.BindMsg(item);
                    card.GetTimestamp = item.generateTime;

                    // A card whose pile count is 0 after binding is taken out of the inventory.
                    if (card.pileNum == 0)
                        PLAYER.RemoveCard(card.uid);
                }
            }

            // The equip list is rebuilt once after the whole batch, not once per item.
            PLAYER.BindEquipList();
            StrongerManager.Inst.UpdateEquipInfo();

            //重绘装备、材料旁路面板
            if (UI.IsPanelVisible<Panel_PackageNew>())
            {
                Panel_PackageNew panel = UI.GetPanel<Panel_PackageNew>();
                panel.Invalidate();
            }
            // The dungeon entry panel is redrawn only while it is visible.
            if (UI.IsPanelVisible<Panel_DungeonEntry>())
            {
                Panel_DungeonEntry panel = UI.GetPanel<Panel_DungeonEntry>();
                panel.Invalidate();
            }
            // Character events are rechecked only when the simple info panel exists and an actor
            // is loaded.
            if (UI.GetPanelExist<Panel_PlayerInfoSimple>() && PLAYER.CurrentActor != null)
            {
                UI.GetPanel<Panel_PlayerInfoSimple>().action.CheckCharEvent();
            }

            // The branches are tested in order, so the first match wins. ItemType 1 floats the
            // drops after 0.1 s. A single red-packet item floats them after 2 s. A visible
            // lucky-draw panel floats them after 3 s. Otherwise the new cards go to the
            // quick-equip check.
            if (lstDrop != null && lstDrop.Count > 0)
            {
                if (packet.ItemType == 1)
                {
                    // The floating display runs as a coroutine on the current actor, so that actor
                    // must exist when drops are present.
                    PLAYER.CurrentActor.StartCoroutine(PLAYER.CurrentActor.DropFloatingDelay(lstDrop, 0.1f));
                }
                else if (packet.items_list != null && packet.items_list.Count == 1 && IsRedPacket(packet.items_list[0]))
                {
                    PLAYER.CurrentActor.StartCoroutine(PLAYER.CurrentActor.DropFloatingDelay(lstDrop, 2));
                }
                else if(UI.IsPanelVisible<Panel_LuckyDraw>())
                {
                    PLAYER.CurrentActor.StartCoroutine(PLAYER.CurrentActor.DropFloatingDelay(lstDrop, 3));
                }
                else
                {
                    PLAYER.CheckFastList(PLAYER.QuickEquipMode.NewItem, lstDrop);
                }
            }

            // The package is reinitialised before the equip operation panel redraws, so the panel
            // reads the updated inventory.
            if (UI.IsPanelVisible<Panel_EquipOperation>())
            {
                Panel_EquipOperation panel = UI.GetPanel<Panel_EquipOperation>();
                PLAYER.InitPackage();
                panel.UpdateEquip();
            }
            // 刷新宠物升级面板
            Panel_PetLevel petLevelPanel = UI.GetPanelExist<Panel_PetLevel>();
            // The panel reference is tested by its truthiness before IsVisible is called.
            if (petLevelPanel && petLevelPanel.IsVisible())
            {
                petLevelPanel.Invalidate();
            }

            // The camp state and the family material callback are refreshed on every update, even
            // when the batch is empty.
            CampManager.UpdateCurCamp();
            // OnRefreshMat is an optional callback, so it is invoked only when something has been
            // assigned to it.
            if (FamilyManager.Inst.OnRefreshMat != null)
            {
                FamilyManager.Inst.OnRefreshMat();
            }
            return true;
        }

        /// <summary>
        /// 脱下
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnCardUnEquip(MemoryStream stream)
        {
            // Applies an unequip result. The current character's state changes locally, while
            // another character only has the visual slot cleared on its actor.
            Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_UNEQUIP packet
                = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_UNEQUIP>(stream);

            // The pending wait is released first, so it ends whatever the result is.
            UI.ReleaseWait();

            List<CardInfo> lstDrop = new List<CardInfo>();

            if (packet.result == PKS_ZC_CARD_UNEQUIP.RESULT.RESULT_OK)
            {
                if (packet.character_uid == PLAYER.current_character_Id)//현재 캐릭터의 장착대상
                {
                    // The card is captured before UnEquip, so lstDrop holds the card that was worn
                    // in that slot.
                    lstDrop.Add(PLAYER.GetCardByUID(packet.card_uid));
                    PLAYER.UnEquip(packet.card_uid);
                    // UnEquip takes the uid, and OnUnequip receives the whole packet for the rest
                    // of the local bookkeeping.
                    PLAYER.OnUnequip(packet);
                    if (packet.unequip_index == 9)
                    {
                        Panel_PlayerInfoSimple playerSimplieInfo = UI.GetPanel<Panel_PlayerInfoSimple>();
                    }
                    StrongerManager.Inst.UpdateEquipInfo();
                }
                else
                {
                    // For another character, only a loaded actor is updated: equip type 0 is set
                    // at the unequipped index.
                    Actor actor = Singleton<CharacterManager>.inst.GetActor(packet.character_uid);
                    if (actor != null)
                        actor.GetEquip(0, packet.unequip_index);
                }
                // The quick-equip check runs in UnEquip mode. For another character the list is
                // empty.
                PLAYER.CheckFastList(PLAYER.QuickEquipMode.UnEquip, lstDrop);
            }
            else if (packet.result == PKS_ZC_CARD_UNEQUIP.RESULT.FAILED_NOTFOUND_CARD)
            {
                // The not-found message is shown only when the failed request targeted the current
                // character.
                if (packet.character_uid == PLAYER.current_character_Id)
                    UI.MessageBox("NOTFOUND_CARD");
            }
            return true;
        }

        private static bool OnItemUse(MemoryStream stream)
        {
            // Handles an item-use result. On success it shows a reward toast for each merged
            // reward and lets the current card process the use. When diamonds are needed, it asks
            // the player to confirm the cost.
            var packet = m_protocol.OnMessageParse<PKS_ZC_ITEM_USE>(stream);

            if (packet.Result == PKS_ZC_ITEM_USE.RESULT.RESULT_OK)
            {
                Data cardData = DataListManager.inst.GetData("Card", packet.TypeId);
                // The toasts and card handling run only when the card row exists and the packet's
                // instance matches the current character.
                if (cardData != null && packet.InstanceId == PLAYER.current_character_Id)
                {
                    int cardType = cardData.GetInt("Type");
                    int itemType = cardData.GetInt("ItemType");
                    int itemQuality = cardData.GetInt("Quality");

                    string sColor = string.Empty;
                    float delayTime = 0;
                    int i = 0;

                    List<int> Ids = new List<int>();
                    List<int> Nums = new List<int>();
                    int addCnt = 0;

                    // The raw reward lists are merged into Ids/Nums, which keep the same index
                    // order. addCnt is the estimate of new bag slots these rewards need.
                    GetItemInfo(packet.Ids, packet.Nums, out Ids, out Nums, out addCnt);
                    // When the volume check fails, a full-bag notice is shown and delayTime
                    // becomes 1, so the reward toasts are delayed by that value.
                    if (!PLAYER.CheckPackageVolume(addCnt))
                    {
                        delayTime = 1;
                        UI.FloatingBox(TEXT.MESSAGE("PackFullBuy"), 99, new Color(), 400, ATLAS.UI, "Sound/system/button_click_2");
                    }

                    // i follows the position in Ids, so Nums[i] is always the count that belongs
                    // to id.
                    foreach (var id in Ids)
                    {
                        int itemTypeQuality = 0;
                        string strShopItemTitle;
                        // Ids from 1000 to 40000000 are read from the Card table. Larger ids are
                        // read from the Pet table, and smaller ones are named as plain items.
                        if (id >= 1000 && id <= 40000000)   //装备
                        {
                            Data ItemData = DataListManager.inst.GetData("Card", id);
                            itemTypeQuality = ItemData.GetInt("Quality");
                            // Quality selects a color tag for the count and name. Qualities 8 and
                            // 9 share a tag, and values outside 1–9 fall back to the same tag as
                            // quality 1.
                            switch (itemTypeQuality)
                            {
                                case 1:
                                    sColor = "[ffffff]";
                                    break;
                                case 2:
                                    sColor = COLOR.NGreen;
                                    break;
                                case 3:
                                    sColor = "[74ADE8]";
                                    break;
                                case 4:
                                    sColor = "[A892F7]";
                                    break;
                                case 5:
                                    sColor = COLOR.Box_OrangeColor;
                                    break;
                                case 6:
                                    sColor = COLOR.NCostYellow;
                                    break;
                                case 7:
                                    sColor = "[FC606A]";
                                    break;
                                case 8:
                                case 9:
                                    sColor = "[FA4122]";
                                    break;
                                default:
                                    sColor = "[ffffff]";
                                    break;
                            }
                            // The title is the gain label, then the colored count, then the Num1
                            // label, then the colored card name.
                            strShopItemTitle = TEXT.LABEL("sortGain") + sColor + Nums[i] + COLOR.NEnd + TEXT.LABEL("Num1") + sColor + DataListManager.inst.QueryName(ItemType.Card, id) + COLOR.NEnd;
                        }
                        else if (id > 40000000) // 获得坐骑 - 运营活动Xmas
                        {
                            Data petData = DataListManager.inst.GetData("Pet", id);
                            itemTypeQuality = petData.GetInt("Quality");
                            // Pet quality uses the same mapping as card quality.
                            switch (itemTypeQuality)
                            {
                                case 1:
                                    sColor = "[ffffff]";
                                    break;
                                case 2:
                                    sColor = COLOR.NGreen;
                                    break;
                                case 3:
                                    sColor = "[74ADE8]";
                                    break;
                                case 4:
                                    sColor = "[A892F7]";
                                    break;
                                case 5:
                                    sColor = COLOR.Box_OrangeColor;
                                    break;
                                case 6:
                                    sColor = COLOR.NCostYellow;
                                    break;
                                case 7:
                                    sColor = "[FC606A]";
                                    break;
                                case 8:
                                case 9:
                                    sColor = "[FA4122]";
                                    break;
                                default:
                                    sColor = "[ffffff]";
                                    break;
                            }
                            strShopItemTitle = TEXT.LABEL("sortGain") + sColor + Nums[i] + sColor + TEXT.LABEL("Num1") + sColor + DataListManager.inst.QueryName(ItemType.Pet, id) + COLOR.NEnd;
                        }
                        else
                        {
                            // Plain items show the count in the cost color and the name without a
                            // color tag.
                            strShopItemTitle =
                            TEXT.LABEL("sortGain") + COLOR.NCostYellow + Nums[i] + COLOR.NEnd + DataListManager.inst.QueryName(ItemType.Item, id);
                        }
                        // i is passed with each toast along with the shared delayTime.
                        UI.RewardToast(strShopItemTitle, 200, i, SOUND_PATH.GetReward, delayTime, 400);
                        i++;
                    }

                    // 道具更新的已经不走OnItemsUpdate了，只能在这里赋值了。否则道具使用会失败。
                    if (PLAYER.curCard == null)
                    {
                        // When no current card exists, one is built from the used card's data row,
                        // so OnUse always has a target.
                        PLAYER.curCard = new CardInfo(cardData);
                    }
                    PLAYER.curCard.OnUse(packet);
                }
            }
            else if (packet.Result == PKS_ZC_ITEM_USE.RESULT.FAILED_NOTFOUND_ITEM)
            {
                // The failure codes each map to one message key. Result codes not listed here show
                // nothing.
                UI.MessageBox("NOTFOUND_ITEM");
            }
            else if (packet.Result == PKS_ZC_ITEM_USE.RESULT.FAILED_CANNOTUSETHIS)
            {
                UI.MessageBox("CANNOTUSETHIS");
            }
            else if (packet.Result == PKS_ZC_ITEM_USE.RESULT.FAILED_OTHERERROR)
            {
                UI.MessageBox("OTHERERROR");
            }
            else if (packet.Result == PKS_ZC_ITEM_USE.RESULT.NEED_USE_DIAMOND)
            {
                // The wait is released before the confirmation box opens. Nums[0] holds the
                // diamond cost used in the confirmation text.
                UI.ReleaseWait();
                String description = String.Format(TEXT.MESSAGE("UnlockCostConfirm"), packet.Nums[0]);
                UI.MessageBox_YesNo(description, "MESSAGE_YES", "MESSAGE_NO", CostConfirmCallback, "UI_Overstory");
            }
            return true;
        }

        /// <summary>
        /// Runs when the diamond-cost confirmation is answered. On yes, it uses one of
        /// PLAYER.curCard and hides the unlock panel. On no, it does nothing.
        /// </summary>
        private static void CostConfirmCallback(bool isYes)
        {
            if (isYes)
            {
                PLAYER.curCard.Use(1);
                UI.SetVisiblePanel<Panel_ItemUnlock>(false, false);
            }
        }

        /// <summary>
        /// Merges the reward lists and counts the reward entries expected to need a new bag slot.
        /// inIds and inNums are parallel lists. Ids up to 1000 are summed in montages, larger ids
        /// are summed in pets, and the output lists all montages entries first.
        /// </summary>
        private static void GetItemInfo(List<int> inIds, List<int> inNums, out List<int> ids, out List<int> nums, out int addCnt)
        {
            ids = new List<int>();
            nums = new List<int>();
            addCnt = 0;
            Dictionary<int, int> montages = new Dictionary<int, int>();
            Dictionary<int, int> pets = new Dictionary<int, int>();
            // Maps each type_id in the bag to a pileMaxNum, so stackable types can be recognised.
            Dictionary<int, int> typeid2Maxcount = new Dictionary<int, int>();

            // 获取背包里所有装备
            foreach (var card in PLAYER.inven.Values)
            {
                // note: 有可能1个装备占一个包，为简单起见，只要有一个装备的pilenum是1，就认为都是1，减少计算量
                if (typeid2Maxcount.ContainsKey(card.type_id))
                {
                    // For a type_id that is already present, the pileMaxNum of the last card
                    // iterated replaces the earlier value.
                    typeid2Maxcount[card.type_id] = card.pileMaxNum;
                }
                else
                {
                    typeid2Maxcount.Add(card.type_id, card.pileMaxNum);
                }
            }

            // 这里返回道具是一个物品对应一个总数,不管物品类型，全部叠加到物品数量
            // 计算额外占用背包数量的物品
            for (int i = 0; i < inIds.Count; i++)
            {
                int id = inIds[i];
                int num = inNums[i];
                // For ids above 1000, each entry is counted as a new slot unless that type is
                // already in the bag with a stack limit above 1. Duplicate entries are each
                // counted. For example, [5, 2001, 2001] with 2001 stacking to 1 gives addCnt 2.
                if (id > 1000)
                {
                    // 如果地上有这种物品，并且堆叠数量大于1，或者背包里面有这种star的装备
                    if ((typeid2Maxcount.ContainsKey(id) && typeid2Maxcount[id] > 1))
                    {
                    }
                    else
                    {
                        addCnt++;
                    }

                    // 如果是增加之前拾取的数量
                    if (pets.ContainsKey(id))
                    {
                        pets[id] += num;
                    }
                    else
                    {
                        // Repeated ids are merged, so [2001, 2001] with counts [1, 3] gives a
                        // single entry 2001 → 4.
                        pets.Add(id, num);
                    }
                }
                else
                {
                    // Ids of 1000 or less never add to addCnt; only their counts are merged.
                    if (montages.ContainsKey(id))
                    {
                        montages[id] += num;
                    }
                    else
                    {
                        montages.Add(id, num);
                    }
                }
            }

            // 背包物品优先显示。实际上是在前端给数量改了次序
            foreach (int id in montages.Keys)
            {
                // Entries from montages are appended before entries from pets, which puts those
                // rewards first in the toast order.
                ids.Add(id);
                nums.Add(montages[id]);
            }
            foreach (int id in pets.Keys)
            {
                ids.Add(id);
                nums.Add(pets[id]);
            }
        }

        private static bool OnOpenShop(MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_OPEN_SHOP packet
                = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_OPEN_SHOP>(stream);

            // The shop entry is picked by the packet's shop_type and rebuilt from the response.
            PLAYER.Shoplist[packet.shop_type].ResRefresh(packet);

            return true;
        }

        private static bool OnGetShop(MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_GET_SHOP packet
                = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_SHOP>(stream);

            // After the promotion shop data is refreshed, the tip for it is shown.
            PLAYER.PromotionTipShop.ResRefresh(packet);
            PLAYER.ShowPromotionShopTip();

            return true;
        }

        /// <summary>
        /// 物品
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static bool OnItemBuy(MemoryStream stream)
        {
            // Applies a purchase result. It adds or rebinds the bought cards, then redraws the
            // bag, shop and lover-shop panels, and finally updates the shop goods entry for every
            // result.
            var packet = Parse<PKS_CC_CARD_BUY>(stream);

            if (packet.result == PKS_CC_CARD_BUY.RESULT.RESULT_OK)
            {
                List<CardInfo> cards = new List<CardInfo>();
                if (packet.itemsadd.Count > 0)
                {
                    foreach (var item in packet.itemsadd)
                    {
                        // AddCard's return value is used directly here for each added item.
                        var card = PLAYER.AddCard(item);
                        cards.Add(card);
                    }

                    // The volume check counts only newly added cards, because the updated cards
                    // are appended to the list after it.
                    if (!PLAYER.CheckPackageVolume(cards.Count))
                    {
                        UI.FloatingBox(TEXT.MESSAGE("PackFullBuy"), 100, new Color(), 400, ATLAS.UI, "Sound/system/button_click_2");
                    }
                }

                if (packet.itemsupdate.Count > 0)
                {
                    foreach (var item in packet.itemsupdate)
                    {
                        // Update entries whose uid is not in the inventory are skipped.
                        var card = PLAYER.GetCardByUID(item.uid);
                        if (card != null)
                        {
                            card.BindMsg(item);
                            cards.Add(card);
                        }
                    }
                }



                Panel_PackageNew bagPanel = UI.GetPanelExist<Panel_PackageNew>();
                if (bagPanel != null && bagPanel.IsVisible())
                {
                    bagPanel.Invalidate();
                }

                Panel_ShopSystem shopPanel = UI.GetPanelExist<Panel_ShopSystem>();
                if (shopPanel != null && shopPanel.IsVisible())
                {
                    shopPanel.Invalidate();
                }

                // 情人岛商店
                if (UI.IsPanelVisible<Panel_LoverShop>())
                {
                    Panel_LoverShop panel = UI.GetPanel<Panel_LoverShop>();
                    panel.Refresh();
                }

                CampManager.UpdateCurCamp();
                // The simple info panel is fetched with GetPanel without first checking that it
                // exists.
                UI.GetPanel<Panel_PlayerInfoSimple>().action.CheckCharEvent();
            }
            else if (packet.result == PKS_CC_CARD_BUY.RESULT.FAILED_NOTFOUND_CARD)
                UI.MessageBox("NOTFOUND_CARD");
            else if (packet.result == PKS_CC_CARD_BUY.RESULT.FAILED_INVENTORY_FULL)
                UI.MessageBox("NOTENOUGH_INVENTORY_BUY");


            // This runs for every result code, including failures, so the goods entry always
            // receives the response.
            PLAYER.Shoplist[packet.shopid].FindGoods(packet.card_type_id).ResBuy(packet);

            // The wait is released last, after all the state changes.
            UI.ReleaseWait();
            return true;
        }

        /// <summary>
        /// 합성
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static bool OnEXCHANGERESULTLIST(MemoryStream stream)
        {
            var packet = Parse<PKS_ZC_EXCHANGERESULTLIST>(stream);
            // The whole exchange result list is passed to Exchanger.
            Exchanger.ResExchange(packet);
            return true;
        }

        /// <summary>
        /// OnItemSell
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static bool OnItemSell(MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_SELL packet
                = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_SELL>(stream);

            // Only two outcomes are handled here. Other result codes show nothing.
            if (packet.Result == PKS_ZC_ITEM_SELL.RESULT.RESULT_OK)
            {
                CampManager.UpdateCurCamp();
                UI.TradeCompleteBox(TRADE_TYPE.SellSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
            }
            if (packet.Result == PKS_ZC_ITEM_SELL.RESULT.FAILED_EQUIPED_ITEM)
                UI.MessageBox("FAILED_EQUIPED_ITEM");

            return true;
        }

        /// <summary>
        /// 그릇에 카드추가
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnCardAdd(MemoryStream stream)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_ADD packet
                = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_ADD>(stream);

            // An empty card list leaves the state unchanged, including hasNewItem.
            if (packet.card_list.Count > 0)
            {
                List<CardInfo> lstDrop = new List<CardInfo>();
                foreach (var item in packet.card_list)
                {
                    // Each received card is added to the inventory.
                    var card = PLAYER.AddCard(item);
                    lstDrop.Add(card);
                }
                PLAYER.hasNewItem = false;

                // The camp is refreshed once after all the cards have been added.
                CampManager.UpdateCurCamp();
            }
            return true;
        }
        /// <summary>
        /// 그릇에서 카드 없음(삭제,판매 된부분)
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnCardRemove(MemoryStream stream)
        {
            // Removes the listed uids from the inventory, flags the card red dot and passes the
            // packet to PLAYER.OnSell, then redraws the dependent views.
            Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_REMOVE packet
                = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_REMOVE>(stream);
            for (int i = 0; i < packet.card_uid_list.Count; i++)
            {
                PLAYER.RemoveCard(packet.card_uid_list[i]);
            }
            // The card red dot is flagged after the removals and before OnSell.
            RedEventManager.inst.EventDic[RedEventManager.EventType.Card].Changed = true;
            PLAYER.OnSell(packet);

            // The package panel is fetched with GetPanel and invalidated whether or not it is
            // visible.
            Panel_PackageNew panel = UI.GetPanel<Panel_PackageNew>();
            panel.Invalidate();

            // 刷新宠物升级面板
            Panel_PetLevel petLevelPanel = UI.GetPanelExist<Panel_PetLevel>();
            if (petLevelPanel && petLevelPanel.IsVisible())
            {
                petLevelPanel.Invalidate();
            }

            CampManager.UpdateCurCamp();
            StrongerManager.Inst.UpdateEquipInfo();
            return true;
        }

        /// <summary>
        /// 五行系统开启
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnItemActive(MemoryStream stream)
        {
            // Sets one reinforce slot of an item on or off, then redraws the reinforce, character
            // and property panels.
            PKS_ZC_ITEM_REINFORCE packet = m_protocol.OnMessageParse<PKS_ZC_ITEM_REINFORCE>(stream);

            //由于接受该消息要出面板，但同时要把该消息从等待队列里拿出来，故没有使用Actor，否则要结束该角色身上的所有Excute,有风险
            if (packet.result == PKS_ZC_ITEM_REINFORCE.RESULT.RESULT_OK)
            {
                // slot_id is 1-based and the arrays are 0-based, so slot 3 writes index 2. A
                // slot_state of 1 means on, and any other value means off. Active and EffActive
                // are kept equal.
                PLAYER.ReInforceInven[packet.item_uid].Active[packet.slot_id - 1] = packet.slot_state == 1 ? true : false;
                PLAYER.ReInforceInven[packet.item_uid].EffActive[packet.slot_id - 1] = packet.slot_state == 1 ? true : false;

                // Three panels are fetched with GetPanel and invalidated without a visibility
                // check.
                UI.GetPanel<Panel_EquipReInforceLeft>().Invalidate();
                UI.GetPanel<Panel_CharacterInfo>().Invalidate();
                UI.GetPanel<Panel_PropertyDetail>().Invalidate();
                // 클릭 투명처리
                UI.GetPanel<Panel_EquipReInforceLeft>().mDetail.gameObject.SetActive(false);

            }
            else
            {
                // The failure text is a literal string, not a TEXT lookup.
                UI.FloatingBox("Item Active Failed", 100, new Color(), 400, ATLAS.UI, "Sound/system/button_click_2");
            }
            return true;
        }

        /// <summary>
        /// 아이템 결합
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnItemCombine(MemoryStream stream)
        {
            // A successful combine is handed to PLAYER.curCard, which must be the card the request
            // was made for.
            PKS_ZC_ITEM_COMBIN packet = m_protocol.OnMessageParse<PKS_ZC_ITEM_COMBIN>(stream);
            if (packet.result == PKS_ZC_ITEM_COMBIN.RESULT.RESULT_OK)
            {
                //由于接受该消息要出面板，但同时要把该消息从等待队列里拿出来，故没有使用Actor，否则要结束该角色身上的所有Excute,有风险
                PLAYER.curCard.ResCombine(packet);
            }
            else
            {
                // Any non-OK result shows the same literal failure message.
                UI.FloatingBox("Combine Failed", 100, new Color(), 400, ATLAS.UI, "Sound/system/button_click_2");
            }
            return true;
        }

        /// <summary>
        /// 아이템 결합 (2차 결합은 랜덤옵션이 부여되는 결합)
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnItemRandomCombine(MemoryStream stream)
        {
            // The random-option combine follows the same pattern, calling ResRandomCombine on the
            // current card.
            PKS_ZC_ITEM_RANDOM_COMBIN packet = m_protocol.OnMessageParse<PKS_ZC_ITEM_RANDOM_COMBIN>(stream);
            if (packet.result == PKS_ZC_ITEM_RANDOM_COMBIN.RESULT.RESULT_OK)
            {
                //由于接受该消息要出面板，但同时要把该消息从等待队列里拿出来，故没有使用Actor，否则要结束该角色身上的所有Excute,有风险
                PLAYER.curCard.ResRandomCombine(packet);
            }
            else
            {
                UI.FloatingBox("Combine Failed", 100, new Color(), 400, ATLAS.UI, "Sound/system/button_click_2");
            }
            return true;
        }

        /// <summary>
        /// 아이템 轉換
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnItemConvert(MemoryStream stream)
        {
            PKS_ZC_ITEM_CONVERSION packet = m_protocol.OnMessageParse<PKS_ZC_ITEM_CONVERSION>(stream);
            if (packet.result == PKS_ZC_ITEM_CONVERSION.RESULT.RESULT_OK)
            {
                // After a successful conversion, the Christmas exchange red dot is flagged as
                // well.
                PLAYER.curCard.ResConvert(packet);
                RedEventManager.inst.EventDic[RedEventManager.EventType.ChristmasExchange].Changed = true;
                UI.FloatingBox(TEXT.MESSAGE("ConvertSuccess"), 100, new Color(), 400, ATLAS.UI, "Sound/system/button_click_2");
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("ConvertFail"), 100, new Color(), 400, ATLAS.UI, "Sound/system/button_click_2");
            }
            return true;
        }

        /// <summary>
        /// 아이템 강화
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnItemForge(MemoryStream stream)
        {
            // Forge results are applied only when the current card's Type is 4. A successful forge
            // on another type does nothing.
            PKS_ZC_ITEM_FORGE packet = m_protocol.OnMessageParse<PKS_ZC_ITEM_FORGE>(stream);
            if (packet.result == PKS_ZC_ITEM_FORGE.RESULT.RESULT_OK)
            {
                if (PLAYER.curCard.Type == 4)
                {
                    PLAYER.curCard.ResForge(packet);
                }
            }
            else
            {
                UI.FloatingBox("Forge Failed", 100, new Color(), 400, ATLAS.UI, "Sound/system/button_click_2");
            }

            return true;
        }

        /// <summary>
        /// 아이템 분해
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnItemDecompose(MemoryStream stream)
        {
            // The current card handles a successful decompose, and a failure shows no message.
            PKS_ZC_ITEM_UNRAVEL packet = m_protocol.OnMessageParse<PKS_ZC_ITEM_UNRAVEL>(stream);
            if (packet.result == PKS_ZC_ITEM_UNRAVEL.RESULT.RESULT_OK)
            {
                PLAYER.curCard.ResDecompose(packet);
            }

            return true;
        }

        /// <summary>
        /// 五行标记
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnInitEquipReInforceState(MemoryStream stream)
        {
            // Rebuilds the whole reinforce table from a full snapshot. The existing entries are
            // cleared first, so items missing from the packet lose their state.
            PKS_ZC_REINFORCE_STATES packet = m_protocol.OnMessageParse<PKS_ZC_REINFORCE_STATES>(stream);

            PLAYER.ReInforceInven.Clear();
            foreach (PKS_ZC_REINFORCE re in packet.Reinforce)
            {
                // Only Active is filled here. Slot1–Slot6 map to indices 0–5, and a value of 1
                // means on.
                PLAYER.EquipReInforceStatus stat = new PLAYER.EquipReInforceStatus();
                stat.Active[0] = re.Slot1 == 1 ? true : false;
                stat.Active[1] = re.Slot2 == 1 ? true : false;
                stat.Active[2] = re.Slot3 == 1 ? true : false;
                stat.Active[3] = re.Slot4 == 1 ? true : false;
                stat.Active[4] = re.Slot5 == 1 ? true : false;
                stat.Active[5] = re.Slot6 == 1 ? true : false;

                // Each ItemUid gets a fresh status object, keyed by that uid.
                PLAYER.ReInforceInven.Add(re.ItemUid, stat);
            }
            // The left reinforce panel is redrawn only when it exists and is visible. The property
            // panel needs only to exist.
            if (UI.GetPanelExist<Panel_EquipReInforceLeft>() && UI.GetPanel<Panel_EquipReInforceLeft>().IsVisible())
            {
                UI.GetPanel<Panel_EquipReInforceLeft>().Invalidate();
            }
            if (UI.GetPanelExist<Panel_PropertyDetail>())
            {
                UI.GetPanel<Panel_PropertyDetail>().Invalidate();
            }
            return true;
        }

        /// <summary>
        /// 五行强化
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnItemReinforce(MemoryStream stream)
        {
            // The wait is released before parsing, so it ends for every result.
            UI.ReleaseWait();
            PKS_ZC_ITEM_CALLREINFORCE packet = m_protocol.OnMessageParse<PKS_ZC_ITEM_CALLREINFORCE>(stream);

            //由于接受该消息要出面板，但同时要把该消息从等待队列里拿出来，故没有使用Actor，否则要结束该角色身上的所有Excute
            if (packet.result == PKS_ZC_ITEM_CALLREINFORCE.RESULT.RESULT_OK)
            {
                // A new item uid missing from the inventory ends the handler silently.
                CardInfo card = PLAYER.GetCardByUID(packet.newItem_uid);
                if (card == null)
                {
                    return true;
                }

                Panel_EquipReInforceLeft panel = UI.GetPanel<Panel_EquipReInforceLeft>();
                panel.PlayItemReinforceEFF();

                // OriginItemID is read from card.type_id before UpdateCardInfo changes the card,
                // so the panel shows the old and new types. Doing these steps in the other order
                // would show the new type twice.
                panel.OriginItemID = card.type_id;
                panel.NewItemID = packet.newItem_type;
                panel.InitRes();
                // The result view opens with a 0.6 argument after InitRes has prepared it.
                panel.OpenRes(0.6f);

                card.UpdateCardInfo(packet.newItem_type);
                // When equip_index is 0, the current actor's visual equipment is also switched to
                // the new type in slot 0.
                if (card.equip_index == 0) //0代表穿戴在该图层
                {
                    PLAYER.CurrentActor.GetEquip(packet.newItem_type, 0);
                }
            }
            else if (packet.result == PKS_ZC_ITEM_CALLREINFORCE.RESULT.FAIL)
            {
                // Failure is shown as a dungeon toast with literal text, and the toast is made
                // visible afterwards.
                Panel_DungeonToast toast = UI.GetPanel<Panel_DungeonToast>();
                toast.ShowToast("Item reinforce failed", 1, 0.2f, 0.1f, 400);
                toast.SetVisible(true);
            }
            return true;
        }

        /// <summary>
        /// 精炼
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnItemRefine(MemoryStream stream)
        {
            // The refine wait is released before parsing, for every result.
            UI.ReleaseWait();
            PKS_ZC_EQUIP_STRENGTHEN packet = m_protocol.OnMessageParse<PKS_ZC_EQUIP_STRENGTHEN>(stream);

            if (packet.Result == PKS_ZC_EQUIP_STRENGTHEN.RESULT.RESULT_OK)
            {
                Panel_EquipOperation panel = UI.GetPanel<Panel_EquipOperation>();
                // The refine effect is played for the refined item's uid, and character events are
                // rechecked after it.
                panel.PlayRefineEff(packet.ItemUid);
                UI.GetPanel<Panel_PlayerInfoSimple>().action.CheckCharEvent();
            }
            else
            {
                UI.FloatingBox("Refine failed", 100, new Color(), 400, ATLAS.UI, "Sound/system/button_click_2");
            }
            return true;
        }
    }
}
