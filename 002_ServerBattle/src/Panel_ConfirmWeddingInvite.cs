/*
 * Shows a wedding invite confirmation with the partner's name, if any, and the wedding time over
 * an NPC portrait loaded at awake. Init must be called before OnOpen, which reads the stored name
 * and date. The only button closes and destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ConfirmWeddingInvite : IPanel {
	
	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;

	string partnerName;
	string date;

	UITexture npcTexture;
	#region unity functions

	protected override void OnAwake()
	{
		UI.AddPanel<Panel_ConfirmWeddingInvite>(this);
		
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		
		npcTexture = transform.Find("Texture").GetComponent<UITexture>();
		npcTexture.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/npc_lihui/soulclergy_b", typeof(Material)) as Material;
		
		UIEventListener.Get(mSprites["Acknowledged"].gameObject).onClick = OnClickClose;
	}
	#endregion
	
	#region UI Functions
	public void Init(string name, string date) {
		this.partnerName = name;
		this.date= date;
	}

	protected override void OnOpen() {
		string dateString = date;
		// Only a null name hides "Name1" and blanks "Name". An empty string still counts as a
		// name.
		if (partnerName != null)
		{
			mLabels["Name"].text = partnerName;
			mLabels["Name1"].gameObject.SetActive(true);
		}
		else
		{
			mLabels["Name"].text = string.Empty;
			mLabels["Name1"].gameObject.SetActive(false);
		}
		// The date is split on ':' and its first two parts fill the localized format, so a date
		// with no ':' throws here.
		mLabels["Time"].text = string.Format(TEXT.LABEL ("WeddingTimeListEntity"),dateString.Split(':')[0],dateString.Split(':')[1]);
	}
	#endregion
	
	#region callbacks
	public void OnClickClose(GameObject go) {
		Close();
	}
	
	void Close() {
		UI.RemovePanel<Panel_ConfirmWeddingInvite>(this);
		Object.Destroy(gameObject);
	}
	#endregion
}
