/*
 * Lists warp destinations from the WARP table as selectable rows, sends the chosen one through
 * INTERACTION.Response, and hides itself once the player actor starts and then stops moving.
 * OnAwake builds the rows once, OnOpen refreshes the gold label and clears the highlight and
 * selection, OnBtnClick records and highlights a row, and OnWarpClick acts on it.
 */
using UnityEngine;
using DataProperty;

public class Panel_Interaction_WarpList : IPanel
{
	public UIGrid gridObj;
	public GameObject warpList_prefab;
	public UILabel label_gold;

	protected override void OnAwake() 
	{
        UI.AddPanel(this);

		DataList datalist = DataListManager.inst.GetDataList("WARP");
		int count = 1;
				
		label_gold.text = PLAYER.Currrencise[CurrenciesType.GOLD].ToString();

		foreach (var item in datalist)
		{
            Data data = item.Value;
			if (data != null)
			{

				GameObject warpObj = NGUITools.AddChild(gridObj.gameObject, warpList_prefab);
				warpObj.transform.Find("Label_ZoneName").GetComponent<UILabel>().text = DataListManager.inst.GetData("Zone", data.GetInt("TargetZone")).GetString("mapName");
				warpObj.transform.Find("Label_MSG").GetComponent<UILabel>().text = "[ " + TEXT.MESSAGE("UI_COST") + data.GetInt("Gold").ToString() + " ]";

				// Rows are named 1, 2, 3 and so on, in iteration order of the non-null entries;
				// that name becomes selectZone and its integer value is passed to Response.
				warpObj.name = count.ToString();
				count++;
				
				UIEventListener.Get(warpObj).onClick = OnBtnClick;
			}
		}
		
		gridObj.Reposition();
	}

	protected override void OnOpen()
	{
		label_gold.text = PLAYER.Currrencise[CurrenciesType.GOLD].ToString();
		for (int i = 0; i < gridObj.transform.childCount; i++ )
			gridObj.transform.GetChild(i).GetComponentInChildren<UISprite>().spriteName = "img_warp_bg1";
		
		selectZone = string.Empty;
	}

	/// <summary>
	/// After Bind clears it, OnUpdate sets it when the actor starts moving and hides the panel once
	/// the actor stops.
	/// </summary>
	bool m_isNeedCheck;
	public void Bind()
	{
		m_isNeedCheck = false;
	}
	protected override void OnUpdate()
	{
		if (PLAYER.CurrentActor != null)
		{
			if (m_isNeedCheck)
			{
				if (PLAYER.CurrentActor.State != EntityState.MOVE)
				{
					// 최초로 액터가 움직이지 않으면 숨김
					SetVisible(false);
					m_isNeedCheck = false;
				}
			}
			else
			{
				if (PLAYER.CurrentActor.State == EntityState.MOVE)
				{
					// 최초로 액터가 움직이면 체크모드로 진입
					m_isNeedCheck = true;
				}
			}
		}
	}

	string selectZone = string.Empty;

	void OnBtnClick(GameObject go)
	{
		selectZone = go.name;
		
		for (int i = 0; i < gridObj.transform.childCount; i++)
			gridObj.transform.GetChild(i).GetComponentInChildren<UISprite>().spriteName = "img_warp_bg1";
		
		go.GetComponentInChildren<UISprite>().spriteName = "img_warp_bg1_on";
	}
	
	public void OnWarpClick()
	{
		// Nothing happens until a row is selected, and the selection is cleared after each warp.
		if (selectZone != string.Empty)
		{
			SetVisible(false);
			INTERACTION.Response(selectZone, string.Empty, selectZone.ToInt());

			selectZone = string.Empty;
		}
	}

	public void OnButton_Close()
	{
		SetVisible(false);
	}
}
