/*
 * Part of the static PLAYER class that manages the player's card inventory. InitPackage rebuilds
 * cardDic from inven: it sorts the cards by Order, groups them by Type and moves equipped outfits
 * to the front. Several queries read cardDic as it was last built. The rest of the file covers
 * per-slot equipment recommendations, selling, package capacity and its expansion cost from config
 * tables, forge and combine recipes from the EquipForge and CardConversion tables, and quick-equip
 * checks that fill equipDic and fastList and open their panels. Sell and package-buy requests
 * store a single callback, which the matching server response later invokes.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using Share;
using Message.Server.Game.Protocol.ZC;
using static NET;

public static partial class PLAYER
{
	#region Equipments
	
	/// <summary>
	/// Rebuilds cardDic in full on every call. inven is sorted as a list and written back into a
	/// fresh dictionary, because a Dictionary cannot be sorted in place. The grouping loop then
	/// reads the cards in that insertion order.
	/// </summary>
	public static void InitPackage()
	{
		// Clearing first means cards that have left inven since the last call also disappear from
		// cardDic.
		cardDic.Clear();
		/// invnetory sort
		if(inven.Count >0) 
		{
			var invenList = InvenToList(inven);
			OrderSort(invenList);
			inven = ListToInven(invenList);
		}
		
		foreach (var item in inven)
		{
			// Equipped cards of type 4 are kept out of cardDic, so any query over cardDic never
			// sees them. Equipped cards of other types, such as outfits, stay in.
			if (item.Value.Type == 4 && item.Value.IsEquipped) // exclude equipment card
				continue;
			
			// The first card of a type creates that type's list and later ones are appended, so
			// each list follows the sorted order of inven.
			if (!cardDic.ContainsKey(item.Value.Type))
			{
				List<Share.CardInfo> cardList = new List<Share.CardInfo>();
				cardList.Add(item.Value);
				
				cardDic.Add(item.Value.Type, cardList);
			}
			else
			{
				cardDic[item.Value.Type].Add(item.Value);
			}
		}
			
		// Only the Outfit list gets this second reordering, which puts equipped outfits ahead of
		// unequipped ones.
		if(cardDic.ContainsKey((int)Share.CardType.Outfit))
		{
			FashionSort(cardDic[(int)Share.CardType.Outfit]);	
		}
	}

	/// <summary>
	/// Refreshes cardDic, then sums pileNum over type-3 cards with ItemType 6. For example, stacks
	/// of 2 and 5 give 7. It returns 0 when there is no type-3 list.
	/// </summary>
	public static int GetTreasureCount()
	{
		InitPackage();
		int count=0;
		if(!cardDic.ContainsKey(3))
			return count;
		foreach(Share.CardInfo card in cardDic[3]) {
			if(card.ItemType==6) {
				count+=card.pileNum;
			}
		}
		return count;
	}
	
	public static Share.CardInfo GetTreasure()
	{
		// Does not call InitPackage, so it reads cardDic as last built. It returns the first
		// type-3, ItemType-6 card that has stock and a levelLimit no higher than the actor's
		// level, or null when none qualifies.
		if(!cardDic.ContainsKey(3))
			return null;
		foreach(Share.CardInfo card in cardDic[3]) {
			if(card.ItemType==6 && card.pileNum>0 && card.levelLimit <= CurrentActorInfo.level) {
				return card;
			}
		}
		return null;
	}
	
	// change Inven to list
	private static List<Share.CardInfo> InvenToList(Dictionary<ulong, Share.CardInfo> dic)
	{
		List<Share.CardInfo> list = new List<Share.CardInfo>();
		foreach(var i in dic.Values) 
		{
			list.Add(i);
		}
		return list;
	}
	
	// change list to Inven
	private static Dictionary<ulong, Share.CardInfo> ListToInven(List<Share.CardInfo> list)
	{
		Dictionary<ulong, Share.CardInfo> dic = new Dictionary<ulong, Share.CardInfo>();
		foreach(var i in list)
		{
			// Dictionary.Add throws if two cards in the list share a uid.
			dic.Add(i.uid, i);
		}
		return dic;
	}
	
	/// <summary>
	/// A bubble pass that swaps only when an equipped card sits directly behind an unequipped one.
	/// Equipped cards move to the front and each group keeps its relative order: [A off, B on, C
	/// off] becomes [B, A, C].
	/// </summary>
	private static void FashionSort(List<Share.CardInfo> list)
	{
		for(int k = list.Count-1; k>0; k--) 
		{
			for(int i =0 ; i<k; i++) 
			{
				if(list[i+1].IsEquipped == true &&	 list[i].IsEquipped == false) 
				{
					var temp = list[i];
					list[i] = list[i+1];
					list[i+1] = temp;
				}
			}
		}

	}
	
	/// <summary>
	/// An in-place bubble sort by ascending Order. The strict &lt; comparison leaves cards with
	/// equal Order in their input order, which List.Sort, as used by SortList, does not guarantee.
	/// </summary>
	private static void OrderSort(List<Share.CardInfo> list)
	{
		for(int k = list.Count-1; k>0; k--) 
		{
			for(int i =0 ; i<k; i++) 
			{
				if(list[i+1].Order < list[i].Order) 
				{
					var temp = list[i];
					list[i] = list[i+1];
					list[i+1] = temp;
				}
			}
		}
	}

	private static void SortList(List<Share.CardInfo> list)
	{
		list.Sort( (Share.CardInfo c1, Share.CardInfo c2) => {
	        var _ret = c1.Order.CompareTo(c2.Order);
	        return _ret;
		});
	}
	
	/// cards that can be decomposed
	public static List<Share.CardInfo> DecomposableList()
	{
		// Reads cardDic, so the result reflects the last InitPackage and leaves out equipped
		// type-4 cards. ComposableList and SellList below filter the same way.
		List<Share.CardInfo> result = new List<Share.CardInfo>();
		foreach(var card in cardDic)
		{
			foreach(var item in card.Value)
			{
				if(item.CanDecompose)
					result.Add(item);
			}
		}
		return result;
	}
	
	/// cards that can be composed
	public static List<Share.CardInfo> ComposableList()
	{
		List<Share.CardInfo> result = new List<Share.CardInfo>();
		foreach(var card in cardDic)
		{
			foreach(var item in card.Value)
			{
				if(item.CanCompose)
					result.Add(item);
			}
		}
		return result;
	}
	
	/// cards that can be sold
	public static List<Share.CardInfo> SellList()
	{
		List<Share.CardInfo> result = new List<Share.CardInfo>();
		foreach(var card in cardDic)
		{
			foreach(var item in card.Value)
			{
				if(item.CanSell)
					result.Add(item);
			}
		}
		return result;
	}
	
	/// check package volume
	public static bool IsRestPackageEnough(Share.CardInfo target)
	{
		// Counts the cards in inven that are neither equipped nor currency, and notes whether any
		// shares the target's type_id. A matching type_id always passes whatever the count.
		// Otherwise it fails once the count reaches PackCntMax: with a capacity of 50 and 50
		// counted cards, a new type_id gives false.
		bool result = true;
		bool hasSameCard = false;
		int cardCount = 0;
		
		foreach(var card in inven.Values)
		{
			if(card.IsEquipped || card.Type == (int)Share.CardType.Currency)
				continue;

			if(card.type_id == target.type_id)
				hasSameCard = true;
			cardCount++;
		}

		if(hasSameCard == false && cardCount >= PackCntMax)
			result = false;
		
		return result;
	}
	
	/// equip a card (response from server)
	public static void OnEquip(Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_EQUIP msg)
	{
		// cardDic is rebuilt before curCard handles the message and before the package panel is
		// redrawn.
		InitPackage();
		curCard.OnEquip(msg);
		Panel_PackageNew panelPackage = UI.GetPanel<Panel_PackageNew>();
		panelPackage.Invalidate();
	}
	
	/// unequip a card (response from server)
	public static void OnUnequip(Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_UNEQUIP msg)
	{
		InitPackage();
		curCard.OnUnequip(msg);
		Panel_PackageNew panelPackage = UI.GetPanel<Panel_PackageNew>();
		panelPackage.Invalidate();
	}
	
	/// sell a card (response from server)
	public static void OnSell(Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_REMOVE msg)
	{
		// A non-null curCard handles the removal. Otherwise the message goes to OnSellAll and the
		// callback stored by Sell.
		if(curCard!=null) {
			curCard.OnSell(msg);
		} else {
			OnSellAll(msg);
		}
	}
	
	#endregion	

	#region Recommend List

	/// <summary>
	/// For each slot, collects Equipment-type candidates from inven. For an occupied slot these are
	/// cards with the equipped card's ItemType and a strictly higher EquipScore. For an empty slot
	/// they are cards whose ItemType equals the slot index. The candidates are sorted by descending
	/// BasicScore, then descending EquipScore, and the top uids are added.
	/// </summary>
	public static List<ulong> GetRecommendList()
	{
		// Adding 1 makes the loop include index EQUIP_SLOT.Max, so equipSlots must have at least
		// that many entries.
		int curSlot = (int)EQUIP_SLOT.Max + 1;

		List<ulong> result = new List<ulong>();
		
		for(int i = 0; i < curSlot; i++)
		{
			Share.CardInfo equipedCard = GetCardByUID(equipSlots[i]);
			List<EquipInfo> hasHighScoreList = new List<EquipInfo>();

			if(equipedCard != null)
			{
				foreach(Share.CardInfo card in inven.Values)
				{
					if(card.Type == (int)Share.CardType.Equipment && card.ItemType == equipedCard.ItemType && card.EquipScore > equipedCard.EquipScore)
					{
						EquipInfo equInf = new EquipInfo(card.EquipScore, card.PowerScore, card.uid);
						hasHighScoreList.Add(equInf);
					}
				}
			}
			else
			{
				foreach(Share.CardInfo card in inven.Values)
				{
					if(card.Type == (int)Share.CardType.Equipment && card.ItemType == i)
					{
						EquipInfo equInf = new EquipInfo(card.EquipScore, card.PowerScore, card.uid);
						hasHighScoreList.Add(equInf);
					}
				}
			}
			
			List<EquipInfo> highScoreList = new List<EquipInfo>(hasHighScoreList);

			// Descending sort
			highScoreList.Sort( (EquipInfo s1, EquipInfo s2) => {
				int _ret = s2.BasicScore.CompareTo(s1.BasicScore);
				if (_ret == 0)
	                _ret = s2.EquipScore.CompareTo(s1.EquipScore);
				return _ret;});
	        
			// Adds the top candidate, plus every following one that ties with it on both scores.
			// With (BasicScore, EquipScore) of [(10,5),(10,5),(8,3)], index 0 ties with its
			// neighbour and is added, then index 1 is followed by a lower BasicScore, so it is
			// added and the loop stops, giving two uids. With [(10,5),(10,4)], only the first is
			// added.
			for (int j = 0; j < highScoreList.Count; j++)
			{
				if (j + 1 >= highScoreList.Count)
				{
					result.Add(highScoreList[j].Uid);
					break;
				}
				if (highScoreList[j + 1].BasicScore < highScoreList[j].BasicScore)
				{
					result.Add(highScoreList[j].Uid);
					break;
				}
				else if (highScoreList[j + 1].BasicScore == highScoreList[j].BasicScore)
				{
					if (highScoreList[j + 1].EquipScore < highScoreList[j].EquipScore)
					{
						result.Add(highScoreList[j].Uid);
						break;
					}
					else if (highScoreList[j + 1].EquipScore == highScoreList[j].EquipScore)
					{
						result.Add(highScoreList[j].Uid);
					}
				}
			}
		}
		return result;
	}
	#endregion 

	#region Sell

	/// <summary>
	/// Picks from cardDic every type-4 card with Quality at most 3, and every Treasure card whose
	/// ItemType is 102.
	/// </summary>
	public static List<Share.CardInfo> GetSellEquip()
	{
		List<Share.CardInfo> sellList = new List<Share.CardInfo>();
		int heroSoulTreasureID = 3;
		int horseSoulTreasureID = 102;

		foreach(var card in cardDic)
		{
			foreach (var item in card.Value)
			{
				if (item.Type == 4 && item.Quality <= heroSoulTreasureID)
				{
					sellList.Add(item);	
				}
				
				if (item.Type == (int)Share.CardType.Treasure && item.ItemType == horseSoulTreasureID)
				{
					sellList.Add(item);	
				}
			}
		}
		return sellList;
	}
	
	/// <summary>
	/// Sends all uids in one ItemSell request. callbackSellAll holds only one callback, so a second
	/// Sell before the reply replaces the first.
	/// </summary>
	public static void Sell(List<Share.CardInfo> list, NET.Callback_Request<PKS_ZC_CARD_REMOVE> callback)
	{
		List<ulong> cards = new List<ulong>();
		
		foreach (var card in list)
		{
			cards.Add(card.uid);
		}
		
		NET.GAME_REQ.ItemSell(cards);
		callbackSellAll = callback;
	}
	
	public static void OnSellAll(Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_REMOVE msg)
	{
		// The callback stays stored after it runs, so any later removal routed here while curCard
		// is null invokes it again.
		if(callbackSellAll!=null) {
			callbackSellAll.Invoke(msg);
		}
	}
	#endregion
	#region Expand package
	
	//get package volume
	public static int PackCntMax { get {
		// Capacity is the number of purchased expansions times 5, plus InitialBagLimit from
		// ConstConfig row 1. For example, 3 expansions and a limit of 50 give 65. The value is
		// recomputed on every read.
		DataProperty.Data con = DataProperty.DataListManager.inst.GetData("ConstConfig", 1);		
		return Currrencise[CurrenciesType.InventoryMaxCount]*5 + con.GetInt("InitialBagLimit");
		}}
	
	public static bool CanBuyPack { get {
		// Buying stays possible while the current capacity is below the VIP row's
		// InventoryMaxCount.
		return PackCntMax < CurrentActorInfo.VIPData.GetInt("InventoryMaxCount");
		}
	}
	/// needed token
	public static int PackNeedCert  { get {
		int currentCount=Currrencise[CurrenciesType.InventoryMaxCount];
		// The cost row is keyed by the next expansion number: with 3 already bought, row 4's
		// VolumeCost applies.
		DataProperty.Data exchangeRate = DataProperty.DataListManager.inst.GetData("InventoryExchangeRate", currentCount+1);
		return exchangeRate.GetInt("VolumeCost");
		}
	}
	/// current count
	public static int PackCertCnt { get{
		DataProperty.Data conf = DataProperty.DataListManager.inst.GetData("ConstConfig", 1);
		// Looks up the card whose ID is ConstConfig's VolumeExpansionId and returns its
		// CurrentCount, or 0 when no such card is found.
		int id=conf.GetInt("VolumeExpansionId");
		Share.CardInfo cert=GetCardByID(id);
		return cert!=null?cert.CurrentCount:0;}
	}
	/// diamond is needed
	public static int NeedDiamond {get{
		DataProperty.Data conf = DataProperty.DataListManager.inst.GetData("ConstConfig", 1);
		var diamondPerCert=conf.GetInt("VolumeExpansionDiamond");

		// Diamonds pay only for the certificate shortfall: needing 5, holding 2, at 10 per
		// certificate gives 30. If more are held than needed, diff and the result are negative.
		int diff=PackNeedCert - PackCertCnt;
		int needDiamond=diff*diamondPerCert;
		return needDiamond;
		}
	}
	
	/// buy 1 count package
	public static void PackBuy(NET.Callback_Request<PKS_ZC_ADD_INVENTORY_COUNT> callback)
	{
		GAME_REQ.Request_PackBuy();
		// Like Sell, keeps one callback, which OnPackBuy invokes without clearing.
		callbackPack=callback;
	}
	public static void OnPackBuy(Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_INVENTORY_COUNT msg)
	{
		if(callbackPack!=null) {
			callbackPack.Invoke(msg);
		}
	}
	
	/// check package is enough to put
	public static bool CheckPackageVolume(int count)
	{
		// Counts items the same way as IsRestPackageEnough, but with no exemption for a matching
		// type: 48 items plus 3 more against a capacity of 50 gives false.
		return GetPackgeItemCnt() + count <= PackCntMax;
	}
	
	// check package item count
	public static int GetPackgeItemCnt()
	{
		int itemCnt = 0;
		foreach(Share.CardInfo card in PLAYER.inven.Values)
		{
			if(card.IsEquipped || card.Type == (int)Share.CardType.Currency)
				continue;
			else itemCnt++;
		}
		return itemCnt;
	}
	#endregion

	#region Forge
	
	/// get cardinfo from matID and need count.
	public static Share.CardInfo GetForgeMaterial(int matID, int needCnt)
	{
		// Returns a new CardInfo built from the Card table row, not the inventory card. Only
		// pileNum is copied from the held stack, or set to 0 when none is held, and ForgeNeedCnt
		// records the required amount.
		Share.CardInfo pkgMat=GetCardByID(matID);
		
		DataProperty.Data cardData = DataProperty.DataListManager.inst.GetData("Card", matID);
		Share.CardInfo cardInfo = new Share.CardInfo(cardData);
		if(pkgMat==null) {
			cardInfo.pileNum=0;
		} else {
			cardInfo.pileNum = pkgMat.pileNum;
		}
		cardInfo.ForgeNeedCnt=needCnt;

		return cardInfo;
	}
	
	/// <summary>
	/// Finds the first EquipForge recipe that uses the scroll's type_id as any of its three
	/// materials and whose result passes the job limit. It returns [result, mat1, mat2, mat3], also
	/// adding the three materials to the result's forgeMatList, or null when no recipe matches.
	/// </summary>
	public static List<Share.CardInfo> GetCardsFromScroll(Share.CardInfo scrollCard)
	{
		List<Share.CardInfo> cardList = new List<Share.CardInfo>();
		DataProperty.DataList listEquipForge = DataProperty.DataListManager.inst.GetDataList("EquipForge");
		
		DataProperty.Data cardData = null;
		DataProperty.Data forgeData = null;
		
		bool bHad = false;

		foreach(var data in listEquipForge.AllData.Values)
		{
			forgeData = data;
			// A recipe row's ID doubles as the Card ID of the forged result.
			cardData = DataProperty.DataListManager.inst.GetData("Card", forgeData.ID);
			
			if( scrollCard.type_id == forgeData.GetInt("item1") ||
				scrollCard.type_id == forgeData.GetInt("item2") ||
				scrollCard.type_id == forgeData.GetInt("item3"))
			{
				if(CurrentActorInfo.CheckJobLimit(cardData.GetString("jobLimit")))
				{
					bHad = true;
					break;
				}
			}
		}
		
		// cardData and forgeData still hold the matching row because the loop breaks on a match.
		// Without the break they would end at the last row scanned.
		if(!bHad)
			return null;
			
			Share.CardInfo Result = new Share.CardInfo(cardData);
			Result.Evolution_Price = forgeData.GetInt("price");
			cardList.Add(Result);
			
			Share.CardInfo mat1 = GetForgeMaterial(forgeData.GetInt("item1"), forgeData.GetInt("count1"));
			cardList.Add(mat1);
			cardList[0].forgeMatList.Add(mat1);
			
			Share.CardInfo mat2 = GetForgeMaterial(forgeData.GetInt("item2"), forgeData.GetInt("count2"));
			cardList.Add(mat2);
			cardList[0].forgeMatList.Add(mat2);
			
			Share.CardInfo mat3 = GetForgeMaterial(forgeData.GetInt("item3"), forgeData.GetInt("count3"));
			cardList.Add(mat3);
			cardList[0].forgeMatList.Add(mat3);

			return cardList;
	}
	#endregion
	
	#region Combine
	
	public static Dictionary<int, List<Share.CardInfo>> GetCardsFromChristmasGifts()
	{
		// Each CardConversion row becomes [base, mat1, mat2, mat3], built fresh from the Card
		// table with the required counts in giftCombineNeedCnt. Entries are keyed by row index, 0
		// to Count-1, not by card ID.
		Dictionary<int, List<Share.CardInfo>> dict = new Dictionary<int, List<Share.CardInfo>>();
		DataProperty.DataList listData = DataProperty.DataListManager.inst.GetDataList("CardConversion");
		
		for(int i=0; i < listData.Count; i++)
		{
			List<Share.CardInfo> ResultList = new List<Share.CardInfo>();
			
			DataProperty.Data data = listData.GetByIndex(i);
			Share.CardInfo Base = new Share.CardInfo(DataProperty.DataListManager.inst.GetData("Card", data.ID));
			Share.CardInfo Mat1 = new Share.CardInfo(DataProperty.DataListManager.inst.GetData("Card", data.GetInt("item1")));
			Share.CardInfo Mat2 = new Share.CardInfo(DataProperty.DataListManager.inst.GetData("Card", data.GetInt("item2")));
			Share.CardInfo Mat3 = new Share.CardInfo(DataProperty.DataListManager.inst.GetData("Card", data.GetInt("item3")));
			
			Base.giftCombineNeedCnt = data.GetInt("count");
			Mat1.giftCombineNeedCnt = data.GetInt("count1");
			Mat2.giftCombineNeedCnt = data.GetInt("count2");
			Mat3.giftCombineNeedCnt = data.GetInt("count3");
			
			ResultList.Add(Base);
			ResultList.Add(Mat1);
			ResultList.Add(Mat2);
			ResultList.Add(Mat3);
			
			dict.Add(i, ResultList);
		}
		
		return dict;
	}
	#endregion

	#region Glow
	
	/// Check combine material count
	public static int GetMatCntInPackage(int mat)
	{
		// Returns the held stack size for a material ID, or 0 when the player does not hold it.
		Share.CardInfo card=GetCardByID(mat);
		if(card==null) return 0;
		return card.pileNum;
	}
	
	/// Get combine material count required in condition data
	public static List<int> GetCombineMaterialCnts()
	{
		List<int> itemCount=new List<int>();
		DataProperty.DataList conditionData = DataProperty.DataListManager.inst.GetDataList("CardConversion");
		
		// An empty CardConversion table yields an empty list. Otherwise the three counts follow
		// item1, item2, item3 order, parallel to GetCombineMaterialIDs.
		if(conditionData.Count>0) 
		{
			//condition is general. so get index 0 item.
			DataProperty.Data data0 = conditionData.GetByIndex(0);
			itemCount.Add(GetMatCntInPackage(data0.GetInt("item1")));
			itemCount.Add(GetMatCntInPackage(data0.GetInt("item2")));
			itemCount.Add(GetMatCntInPackage(data0.GetInt("item3")));
		}
		
		return itemCount;
	}
	
	/// Get combine material IDs required in condition data
	public static List<int> GetCombineMaterialIDs()
	{
		List<int> itemId=new List<int>();
		DataProperty.DataList conditionData = DataProperty.DataListManager.inst.GetDataList("CardConversion");
		
		if(conditionData.Count>0) 
		{
			DataProperty.Data data0 = conditionData.GetByIndex(0);
			itemId.Add(data0.GetInt("item1"));
			itemId.Add(data0.GetInt("item2"));
			itemId.Add(data0.GetInt("item3"));
		}
		
		return itemId;
	}
	
	#endregion
	
	#region Forge check
	
	/// find the first forge recipe whose materials are all in package
	public static List<Share.CardInfo> CheckShowForge(List<Share.CardInfo> list)
	{
		// Scans recipes in table order, skipping Equipment results with ItemType 0 whose job limit
		// fails. It returns the first recipe for which the inventory holds enough of every
		// material, or null. Here the material entries are the actual inventory cards, not copies.
		DataProperty.DataList listEquipForge = DataProperty.DataListManager.inst.GetDataList("EquipForge");
		List<Share.CardInfo> matList = new List<Share.CardInfo>();
		
		foreach(var card in inven.Values)
		{
			if(card.IsForgeMat)
				matList.Add(card);
		}
		
		foreach(var forgeData in listEquipForge.AllData.Values)
		{
			int item1 = forgeData.GetInt("item1");
			int item2 = forgeData.GetInt("item2");
			int item3 = forgeData.GetInt("item3");
			int count1 = forgeData.GetInt("count1");
			int count2 = forgeData.GetInt("count2");
			int count3 = forgeData.GetInt("count3");
			
			DataProperty.Data cardData = DataProperty.DataListManager.inst.GetData("Card", forgeData.ID);
			Share.CardInfo Result = new Share.CardInfo(cardData);
			if(Result.Type == (int)Share.CardType.Equipment && Result.ItemType == 0 && !CurrentActorInfo.CheckJobLimit(Result.jobLimit))
				continue;
			
			Share.CardInfo mat1 = null;
			Share.CardInfo mat2 = null;
			Share.CardInfo mat3 = null;
			
			// Each stack is checked on its own, without summing: two stacks of 3 do not satisfy a
			// count of 5. When several stacks qualify, the last one scanned is used.
			foreach(var mat in matList)
			{
				if(mat.type_id == item1 && mat.pileNum >= count1)
					mat1 = mat;
				if(mat.type_id == item2 && mat.pileNum >= count2)
					mat2 = mat;
				if(mat.type_id == item3 && mat.pileNum >= count3)
					mat3 = mat;
			}
			
			if(mat1 != null && mat2 != null && mat3 != null)
			{
				List<Share.CardInfo> cardList = new List<Share.CardInfo>();
				Result.Evolution_Price = forgeData.GetInt("price");
				cardList.Add(Result);
				
				// ForgeNeedCnt is written onto the inventory card object itself.
				mat1.ForgeNeedCnt = count1;
				cardList.Add(mat1);
				cardList[0].forgeMatList.Add(mat1);
				
				mat2.ForgeNeedCnt = count2;
				cardList.Add(mat2);
				cardList[0].forgeMatList.Add(mat2);
				
				mat3.ForgeNeedCnt = count3;
				cardList.Add(mat3);
				cardList[0].forgeMatList.Add(mat3);
				
				return cardList;
			}
		}
		
		return null;
	}
	
	/// get forge recipes that use the material, keyed by first material id
	public static Dictionary<int, List<Share.CardInfo>> GetCardsFromMaterial(int mat_id)
	{
		Dictionary<int, List<Share.CardInfo>> dict = new Dictionary<int, List<Share.CardInfo>>();
		DataProperty.DataList listEquipForge = DataProperty.DataListManager.inst.GetDataList("EquipForge");
		
		foreach(var forgeData in listEquipForge.AllData.Values)
		{
			if( mat_id == forgeData.GetInt("item1") ||
				mat_id == forgeData.GetInt("item2") ||
				mat_id == forgeData.GetInt("item3"))
			{
				List<Share.CardInfo> cardList = new List<Share.CardInfo>();
				DataProperty.Data cardData = DataProperty.DataListManager.inst.GetData("Card", forgeData.ID);
				
				// As in CheckShowForge, the job limit is checked only for Equipment results with
				// ItemType 0, whereas GetCardsFromScroll checks it for every result.
				if(cardData.GetInt("Type") == (int)Share.CardType.Equipment && cardData.GetInt("ItemType") == 0 && !CurrentActorInfo.CheckJobLimit(cardData.GetString("jobLimit")))
					continue;
				
				Share.CardInfo Result = new Share.CardInfo(cardData);
				Result.Evolution_Price = forgeData.GetInt("price");
				cardList.Add(Result);
				
				Share.CardInfo mat1 = GetForgeMaterial(forgeData.GetInt("item1"), forgeData.GetInt("count1"));
				cardList.Add(mat1);
				cardList[0].forgeMatList.Add(mat1);
				
				Share.CardInfo mat2 = GetForgeMaterial(forgeData.GetInt("item2"), forgeData.GetInt("count2"));
				cardList.Add(mat2);
				cardList[0].forgeMatList.Add(mat2);
				
				Share.CardInfo mat3 = GetForgeMaterial(forgeData.GetInt("item3"), forgeData.GetInt("count3"));
				cardList.Add(mat3);
				cardList[0].forgeMatList.Add(mat3);
				
				// Keyed by the first material's type_id. When two matching recipes share item1,
				// the first one found is kept.
				if(!dict.ContainsKey(cardList[1].type_id))
					dict.Add(cardList[1].type_id, cardList);
			}
		}
		
		return dict;
	}
	
	#endregion
	
	#region Quck equip
	
/// <summary>
/// CheckFastList has branches for OnUpgrade, OnLine and UnEquip only. The other values just process
/// whatever equipDic and fastList already hold.
/// </summary>
public enum QuickEquipMode
{
	OnUpgrade = 0,
	OnNewEquip,
	OnLine,
	UnEquip,
	NewItem
}

// get FastEquip List
static public void CheckFastList(QuickEquipMode mode, List<Share.CardInfo> item = null)
{
	// With no current actor, the check is queued as a delayed QUICKEQUIP UI refresh. Otherwise
	// equipDic is filled according to the mode, the best card per slot is moved into fastList, and
	// the quick-equip and quick-forge panels may open.
	if (CurrentActor != null)
	{
		if(mode==QuickEquipMode.OnUpgrade)
			NewItemEquip(item);
		else if(mode==QuickEquipMode.OnLine){
			OnNormalQuickEquip();
			NewItemNeedUnLock();
		}
		else if(mode==QuickEquipMode.UnEquip)
			OnNormalQuickEquip(item[0].ItemType);

		// 장착 리스트 중 교체되는 대상에 대해서만
		foreach(KeyValuePair<int, List<Share.CardInfo>> equipItem in equipDic)
		{
			// equipDic is emptied after this loop so the next call starts fresh. fastList is not
			// cleared here, and the Contains check keeps duplicates out.
			equipBest = GetBest(equipItem.Value);
			
			if(equipBest != null && !fastList.Contains(equipBest))
				fastList.Add(equipBest);		
		}
		equipDic.Clear();
		
		/// show tooltip page
		if (fastList.Count > 0 && IsInDungeon == false && !UI.IsPanelVisible<Panel_EquipFast>())
		{
			// Panels open only outside a dungeon and when not already visible, and only
			// fastList[0] is shown.
			Panel_EquipFast panelQuickEquip = UI.GetPanel<Panel_EquipFast>();
			panelQuickEquip.Init(fastList[0], 0);
			panelQuickEquip.SetVisible(true, false, false);
		}
		/// show forge ui page
		if (matForgeList.Count > 0 && IsInDungeon == false && !UI.IsPanelVisible<Panel_ForgeFast>())
		{
			// A null result returns early, which skips only the forge panel, since nothing
			// follows.
			List<Share.CardInfo> checkList = CheckShowForge(matForgeList);
			if(checkList==null) {
				return;
			}
			Panel_ForgeFast panelQuickForge = UI.GetPanel<Panel_ForgeFast>();
			panelQuickForge.Init(checkList);
			panelQuickForge.SetVisible(true, false, false);
		}
	}
	else
	{
		UI.DelayReflushUIMsg msg = new UI.DelayReflushUIMsg(UI.DelayType.QUICKEQUIP, null);
		UI.DelayReflushQue.Enqueue(msg);
	}
}

//including equip items check
static void OnNormalQuickEquip(int slotID = -1)
{
	// reset check queue
	InitPackage();
	// Adds every Equipment card in cardDic that meets LevelCondition to equipDic under its
	// ItemType, or only cards of slotID when one is given. Entries add to any lists already in
	// equipDic until CheckFastList clears it.
	if(cardDic.ContainsKey((int)Share.CardType.Equipment))
	{
		foreach(Share.CardInfo c in cardDic[(int)Share.CardType.Equipment])
		{
			if(slotID != -1)
			{
				if(c.ItemType == slotID && c.LevelCondition == true)
				{
					if(!equipDic.ContainsKey(slotID))
						equipDic.Add(slotID, new List<Share.CardInfo>());					
					equipDic[slotID].Add(c);
				}
			}
			else if(c.LevelCondition == true)
			{
				if (equipDic.ContainsKey(c.ItemType))
				{
					equipDic[c.ItemType].Add(c);
				}
				else
				{
					List<Share.CardInfo> equipList = new List<Share.CardInfo>();
					equipList.Add(c);
					
					equipDic.Add(c.ItemType, equipList);
				}
			}
		}
	}
}

static void NewItemEquip(List<Share.CardInfo> items)
{
	// if equip
	foreach(var item in items)
	{
		if (item.Type == (int)Share.CardType.Equipment)
		{
			if (equipSlots[item.ItemType] != 0)
			{
				// A nonzero slot uid is expected to resolve to a card, because alreadyEquipped is
				// read without a null check.
				Share.CardInfo alreadyEquipped = GetCardByUID(equipSlots[item.ItemType]);
				
				if (item.EquipScore > alreadyEquipped.EquipScore && item.LevelCondition)
				{
					if (equipDic.ContainsKey(item.ItemType) == false)
						equipDic.Add(item.ItemType, new List<Share.CardInfo>());
					equipDic[item.ItemType].Add(item);
				}
			}
			else
			{
				// An empty slot (uid 0) accepts the new item without checking LevelCondition.
				if (equipDic.ContainsKey(item.ItemType) == false)
					equipDic.Add(item.ItemType, new List<Share.CardInfo>());
				equipDic[item.ItemType].Add(item);
			}
		}
		else if(item.Type == (int)Share.CardType.Consumable && item.IsConsumableCanUse == true && item.ItemType != (int)Share.ConsumableKind.Document &&
		item.NeedUnlock == false && item.ID != 54001 && item.ItemType != (int)Share.ConsumableKind.Summon2 && item.ItemType != (int)Share.ConsumableKind.Summon3 ||
		item.Type == (int)Share.CardType.Currency)
		{
			// Because && binds tighter than ||, any Currency card reaches here and skips every
			// consumable check, leaving LevelCondition as its only test.
			if(item.LevelCondition == true)
			{
				fastList.Add(item);				
			}
		}
	}
}

static void NewItemNeedUnLock()
{
	// Adds treasures that meet LevelCondition, need unlocking, and whose TotalUnlockTime the
	// synced server time has reached. Cards already in fastList are skipped.
	if(cardDic.ContainsKey((int)Share.CardType.Treasure))
	{
		foreach(Share.CardInfo c in cardDic[(int)Share.CardType.Treasure])
		{
			if(c.LevelCondition == true && c.NeedUnlock == true && Singleton<RefreshTimer>.inst.GetSyncTime() >= c.TotalUnlockTime)
			{
				if (fastList.Contains(c) == false)
					fastList.Add(c);
			}
		}
	}
}
#endregion

}
