/*
 * Asks the player to confirm a divorce and shows the price read from the wedding config. On
 * confirm, it either sends the divorce request or, when diamonds fall short, opens the buy-diamond
 * prompt. Cancel and a successful confirm both close and destroy the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_Divorce : IPanel {
	
	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;
	WeddingManager mManager;
	#region unity functions
	protected override void OnAwake()
	{
		UI.AddPanel<Panel_Divorce>(this);
		
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		mManager= WeddingManager.inst;
		
		UIEventListener.Get(mSprites["confirm"].gameObject).onClick = OnClickConfirm;
		UIEventListener.Get(mSprites["cancel"].gameObject).onClick = OnClickCancel;
	}
	
	protected override void OnOpen() {
		// "DivorceCost" is split on ':' and only the part after the first ':' is shown, so the
		// config value needs at least one ':'.
		mLabels["Money"].text = mManager.weddingConfig.GetString("DivorceCost").Split(':')[1];
	}
	#endregion
	
	#region callbacks
	public void OnClickConfirm(GameObject go) {
		SOUND.PlaySound(SOUND_PATH.BtnClick1, false, null, 1);
		// The check compares diamonds with the manager's WeddingCost. When it fails, the panel
		// stays open behind the pay prompt.
		if(PLAYER.Currrencise[CurrenciesType.Diamond] < mManager.WeddingCost)
		{
			UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"),"MESSAGE_PAY","MESSAGE_NO",UI.PayBoxCallBack,SOUND_PATH.BuyFaild);
		}
		else
		{
			WeddingManager.inst.SendDivorceRequest();
			Close();
		}



	}
	
	public void OnClickCancel(GameObject go) {
		SOUND.PlaySound(SOUND_PATH.BtnClick1, false, null, 1);
		
		Close();
	}
	
	void Close() {
		UI.RemovePanel<Panel_Divorce>(this);
		Object.Destroy(gameObject);
	}
	#endregion
}
