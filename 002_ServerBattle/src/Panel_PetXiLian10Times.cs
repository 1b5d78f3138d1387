/*
 * Shows the results of a ten-times recast of a pet skill book and lets the player keep one of
 * them. Init runs once: it caches the named labels, sprites and grid and wires up the buttons, so
 * it must run before Open. Open then draws the book icon, stars, attribute labels and lock
 * toggles, and adds one list item per result. Selecting an item sets curSelectedItem, and Save
 * sends its index through ChooseAbilityRecast; a successful reply sets isSaved and switches the
 * buttons to show only the re-roll cost. Changing a lock toggle recomputes that cost and reports
 * the lock to the parent panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;


//宠物技能书十连洗练的panel
public class Panel_PetXiLian10Times : MonoBehaviour
{
	/// <summary>
	/// Parent panel, assigned in Init; it supplies the star count and receives lock changes,
	/// re-roll requests and reset calls.
	/// </summary>
	private Panel_PetBookChildren parentPanel;

	/// <summary>
	/// Filled by name from this transform's children in Init, with keys such as "Save", "IQValue"
	/// and "Prop1"; a missing key throws KeyNotFoundException.
	/// </summary>
	private Dictionary<string, UILabel> mLabels;
	private Dictionary<string, UISprite> mSprites;

	private UIGrid grid;
	
	/// <summary>
	/// Replaced on each Open; its costs, stars and attributes are read again after a successful
	/// save.
	/// </summary>
	private IAbiltyBook myBook;



	/// <summary>
	/// The result item whose toggle was last switched on; Save does nothing but show a message
	/// while this is null.
	/// </summary>
	private ListItem_XiLian10Times curSelectedItem;
	//十连需要消耗的智魔
	private int cost10t;

	/// <summary>
	/// Cleared by Open and set only on CHOOSE_SUCCESS; while false, Close and Reset ask for
	/// confirmation first.
	/// </summary>
	private bool isSaved; //玩家是否保存了本次十连洗练结果
	/// <summary>
	/// Index 0, 1 and 2 match Prop1, Prop2 and Prop3; InitToggleGroup reads boolList by the same
	/// index, so boolList needs at least this many entries.
	/// </summary>
	public List<UIToggle> lockAttrTogList = new List<UIToggle>();
	private Dictionary<ListItem_XiLian10Times, int> itemDic = new Dictionary<ListItem_XiLian10Times, int>();
	public void Open(List<PKS_ZC_AbilityBook> bookValueList, IAbiltyBook myBook, List<bool> boolList)
	{
		isSaved = false;
		gameObject.SetActive(true);

		this.myBook = myBook;
		ClearStar();
		ClearItems();
		
		

		//initBookIcon
		Data data = DataListManager.inst.GetData("Card", myBook.SlotData.GetInt("BookID"));
		UI.UpdateItemIconSprite(mSprites["BookICO"], data.GetString("AtlasName"), data.GetString("icon"));
		UpdateStar();

		InitAttrs();
		
		InitToggleGroup(boolList);

		itemDic.Clear();
		for (int i = 0; i < bookValueList.Count; i++)
		{
			var item = UI.CreateListItem<ListItem_XiLian10Times>(grid.transform, Vector3.zero);
			item.Init(bookValueList[i], OnAttrItemChanged);
			// ID is the position in bookValueList, and OnSaveBtnClick sends it to
			// ChooseAbilityRecast, so items keep the list's order.
			item.ID = i;
			itemDic.Add(item, bookValueList[i].recastResultNum);
		}
		
		// A new result set is unsaved, so the save button is restored even if the previous set was
		// saved.
		EnableSaveBtn();
		
		transform.localPosition = Vector3.forward * -400;
		// Repositioning waits for the end of the frame so the items created above are included in
		// the layout.
		StartCoroutine(DoResetGridPos());
	}



	/// <summary>
	/// The background depends on how many attributes are castable: one, plus one each for A2 and
	/// A3. For example, A2 castable and A3 not gives 2, so "IconBg2_big" is used with the size at
	/// iconBgSizeAry[1].
	/// </summary>
	private void UpdateStar()
	{
		int inlayedStarNum = 1;
		if (myBook.A2.CanCast)
		{
			inlayedStarNum++;
		}
		if (myBook.A3.CanCast)
		{
			inlayedStarNum++;
		}
		
		//初始化底图色号
		var bg = mSprites["BookICOBg"];
		bg.spriteName = string.Format("IconBg{0}_big", inlayedStarNum);
		bg.SetDimensions((int)Panel_PetBookChildren.iconBgSizeAry[inlayedStarNum - 1].x,
						(int)Panel_PetBookChildren.iconBgSizeAry[inlayedStarNum - 1].y);
		
		ClearStar();
		// The template star counts as the first star: starLv 3 keeps the template and adds two
		// clones, starLv 1 shows only the template, and 0 hides it.
		var starLv = parentPanel.GetStarCnt(myBook.Stars);

		//初始化星星
		if (starLv > 1)
		{
			mSprites["Star"].alpha = 1;
			for (int i = 1; i < starLv; i++)
			{
				var s = ((GameObject)GameObject.Instantiate(mSprites["Star"].gameObject));
				s.transform.parent = mSprites["Star"].transform.parent;
				s.transform.localScale = Vector3.one;
				s.transform.localPosition = Vector3.zero;
				s.GetComponent<UISprite>().alpha = 1;
			}
		}
		else
		{
			mSprites["Star"].alpha = starLv == 1 ? 1 : 0;
		}
		mSprites["Star"].transform.parent.GetComponent<UIGrid>().Reposition();
	}





	private IEnumerator DoResetGridPos()
	{
		yield return new WaitForEndOfFrame();
		grid.Reposition();
	}

	//当某属性lock状态发生变化时，刷新十连花费
	public void OnLockTogChanged()
	{
		// UIToggle.current is set only while a toggle's change callback runs, so a call from
		// anywhere else does nothing.
		if (UIToggle.current)
		{
			UpdateXiLian10TCost();

			var name = UIToggle.current.transform.parent.name;
			// The last character of the toggle parent's name is read as a 1-based digit; a name
			// ending in "3" reports index 2, and a non-digit makes int.Parse throw.
			var idx = int.Parse(name.Substring(name.Length - 1, 1));
			parentPanel.LockToggleOnChange(idx - 1, UIToggle.current.value);
		}
	}

	/// <summary>
	/// 改变某个列表项时
	/// </summary>
	void OnAttrItemChanged()
	{
		// Only a toggle switching on changes the selection; switching one off keeps the previous
		// item.
		if (UIToggle.current && UIToggle.current.value)
		{
			curSelectedItem = UIToggle.current.GetComponent<ListItem_XiLian10Times>();
		}
	}



	//解析属性值，初始化属性lable
	void InitAttrs()
	{
		//属性1
		var p1 = DataListManager.inst.QureyPropCNNameById(AbiltyBook.AbilityType2Index(myBook.A1.Type));
		mLabels["Prop1"].text = p1 + " + " + myBook.A1.Count;
		mLabels["Prop1"].color = myBook.A1.Color;
		//属性2
		var p2 = DataListManager.inst.QureyPropCNNameById(AbiltyBook.AbilityType2Index(myBook.A2.Type));
		// When an attribute is not castable, its label shows the disabled text and its lock toggle
		// is hidden.
		mLabels["Prop2"].text = myBook.A2.CanCast ? p2 + " + " + myBook.A2.Count : TEXT.LABEL("PetPropDisabled");
		mLabels["Prop2"].color = myBook.A2.Color;
		lockAttrTogList[1].gameObject.SetActive(myBook.A2.CanCast);
		//属性3
		var p3 = DataListManager.inst.QureyPropCNNameById(AbiltyBook.AbilityType2Index(myBook.A3.Type));
		mLabels["Prop3"].text = myBook.A3.CanCast ? p3 + " + " + myBook.A3.Count : TEXT.LABEL("PetPropDisabled");
		mLabels["Prop3"].color = myBook.A3.Color;
		lockAttrTogList[2].gameObject.SetActive(myBook.A3.CanCast);
	}



	//初始化complex Toggle
	void InitToggleGroup(List<bool> boolList)
	{
		for (int i = 0; i < lockAttrTogList.Count; i++)
		{
			lockAttrTogList[i].value = boolList[i];
		}
	}



	/// <summary>
	/// Destroys children from the last one backward until only the first remains. DestroyImmediate
	/// is needed because childCount must drop within the loop.
	/// </summary>
	private void ClearStar()
	{
		var starParent = mSprites["Star"].transform.parent;
		while (starParent.childCount > 1)
		{
			var child = starParent.GetChild(starParent.childCount - 1);
			if (child && "Sprite_Star" != child.name)
			{
				DestroyImmediate(child.gameObject);
			}
		}
	}

	/// <summary>
	/// Uses DestroyImmediate for the same reason: Destroy is deferred, so childCount would never
	/// reach zero and the loop would not end.
	/// </summary>
	void ClearItems()
	{
		while (grid.transform.childCount > 0)
		{
			DestroyImmediate(grid.transform.GetChild(0).gameObject);
		}
	}



	//init固定显示元素
	public void Init(Panel_PetBookChildren parentPanel)
	{
		this.parentPanel = parentPanel;
		gameObject.SetActive(true);

		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		grid = transform.Find("Grid").GetComponent<UIGrid>();

		// The panel stays hidden after setup until Open activates it.
		gameObject.SetActive(false);

		//init按钮text
		mLabels["Save"].text = TEXT.LABEL("PetSaveXiLianResult");
		mLabels["Reset"].text = TEXT.LABEL("PetReXiLian10T");
		mLabels["Lock1"].text = mLabels["Lock2"].text = mLabels["Lock3"].text = TEXT.LABEL("PetPropLock");
		
		mSprites["CostIQ"].alpha = 0;

		//button注册
		UIEventListener.Get(mSprites["Save"].gameObject).onClick = OnSaveBtnClick;
		UIEventListener.Get(mSprites["Reset"].gameObject).onClick = OnResetBtnClick;
		UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseBtnClick;

		foreach (var attr in lockAttrTogList)
		{
			// Lets a lock toggle be switched off again, so zero locks is a valid state.
			attr.optionCanBeNone = true;
		}
		
	}



	void OnCloseBtnClick(GameObject go)
	{
		if (isSaved)
		{
			Exit();
		}
		else
		{
			UI.MessageBox_YesNo(TEXT.MESSAGE("DropResultExit"), IsExit, "UI");
		}
	}

	void IsExit(bool isYes)
	{
		if (isYes)
		{
			Exit();
		}
	}

	private void Exit()
	{
		ClearStar();
		ClearItems();
		gameObject.SetActive(false);
		parentPanel.ResetAbilityBookPos();
		parentPanel.ResetDepth();
	}

	void OnSaveBtnClick(GameObject go)
	{
		if (curSelectedItem)
		{
			myBook.ChooseAbilityRecast(curSelectedItem.ID, OnSaveXiLianResult);
		}
		else
		{
			UI.FloatingBox(TEXT.MESSAGE("PET_CHOOSE_NULL"), parentPanel.Depth + 2);
		}
		
	}

	void OnResetBtnClick(GameObject go)
	{
		if (isSaved)
		{
			// After a save, the re-roll goes straight to the parent; otherwise the player first
			// confirms that the unsaved results will be dropped.
			parentPanel.OnXiLian10TBtnClick(go);
		}
		else
		{
			UI.MessageBox_YesNo(TEXT.MESSAGE("DropResultXiLian"), ResetXiLian10T, "UI");
		}
	}

	void ResetXiLian10T(bool isYes)
	{
		if (isYes)
		{
			parentPanel.OnXiLian10TBtnClick(gameObject);
		}
		
	}




	
	//禁用save按钮，将十连重置按钮放置中心点，并展示重置按钮消耗
	private void DisableSaveBtn()
	{
		mSprites["Save"].alpha = 0;
		mSprites["Save"].transform.collider.enabled = false;
		mLabels["IQ"].text = TEXT.LABEL("PetXiLian10T");
		mLabels["IQValue"].text = cost10t.ToString();
		mSprites["CostIQ"].alpha = 1;
		
		mLabels["Reset"].alpha = 0;
		var pos = mSprites["Reset"].transform.localPosition;
		pos.x = 0;
		mSprites["Reset"].transform.localPosition = pos;
	}

	private void EnableSaveBtn()
	{
		mSprites["Save"].alpha = 1f;
		mSprites["Save"].transform.collider.enabled = true;
		mLabels["IQ"].text = TEXT.LABEL("PetReXiLian10T");
		mSprites["CostIQ"].alpha = 0;

		mLabels["Reset"].alpha = 1;
		var pos = mSprites["Reset"].transform.localPosition;
		// Puts the reset button back beside the save button, undoing the centering done by
		// DisableSaveBtn.
		pos.x = 151.2f;
		mSprites["Reset"].transform.localPosition = pos;
	}










	//更新重置按钮消耗
	void UpdateXiLian10TCost()
	{
		int lockNum = 0;
		for (int i = 0; i < lockAttrTogList.Count; i++)
		{
			if (lockAttrTogList[i].value)
				lockNum++;
		}

		// The lock count chooses the price: 0 gives CostLock0X10, 1 gives CostLock1X10, and 2 or
		// more give CostLock2X10. For example, toggles [true, false, true] count 2.
		cost10t = lockNum == 0 ? myBook.CostLock0X10 
				: lockNum == 1 ? myBook.CostLock1X10 
				: myBook.CostLock2X10;
		mLabels["IQValue"].text = cost10t.ToString();
	}

	void OnSaveXiLianResult(PKS_ZC_RecastResult msg)
	{
		// On success, attributes and stars are redrawn from myBook and the parent invalidates its
		// book view; the three failure codes open a message box, and any other result is ignored.
		if (msg.result == PKS_ZC_RecastResult.RESULT.CHOOSE_SUCCESS)
		{
			isSaved = true;
			DisableSaveBtn();
			
			InitAttrs();
			UpdateStar();
			parentPanel.InvalidateAbilityBook();
		}
		else if (msg.result == PKS_ZC_RecastResult.RESULT.FAIL_UNKNOWN)
		{
			UI.MessageBox_YesNo(TEXT.LABEL("FAIL_UNKNOWN"));
		}
		else if (msg.result == PKS_ZC_RecastResult.RESULT.NOT_BOOK_EXIST)
		{
			UI.MessageBox_YesNo(TEXT.LABEL("NOT_BOOK_EXIST"));
		}
		else if (msg.result == PKS_ZC_RecastResult.RESULT.NOT_ENOUGH_INTELLIGENCE)
		{
			UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_INTELLIGENCE"));
		}
	}

}
