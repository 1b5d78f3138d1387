/*
 * Shows one result of a ten-time refine roll as three attribute lines. Each line is coloured by
 * its level code and gets a star and a "full" suffix when that code is 3. The row's toggle is put
 * in group 2 and the callback is added to its change events. Awake caches the widgets, so it must
 * run before Init.
 */
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;

public class ListItem_XiLian10Times : MonoBehaviour
{
	public int ID { get; set; }

	public void Init(PKS_ZC_AbilityBook xiLianInfo, EventDelegate.Callback callback)
	{
		// Only level code 3 gets the extra suffix text; every other code gets an empty string.
		string str = (xiLianInfo.A1.color != 3) ? string.Empty : TEXT.LABEL("PetXiLianFull");
		string str2 = (xiLianInfo.A2.color != 3) ? string.Empty : TEXT.LABEL("PetXiLianFull");
		string str3 = (xiLianInfo.A3.color != 3) ? string.Empty : TEXT.LABEL("PetXiLianFull");
		this.mLabels["Attr1"].color = this.GetColor(xiLianInfo.A1.color);
		this.mLabels["Attr2"].color = this.GetColor(xiLianInfo.A2.color);
		this.mLabels["Attr3"].color = this.GetColor(xiLianInfo.A3.color);
		// The attribute type is mapped to a property index and then to its display name. When that
		// name equals the fixed marker string compared below, the line is left empty instead of
		// showing "name+count".
		string text = DataProperty.DataListManager.inst.QureyPropCNNameById(AbiltyBook.AbilityType2Index(xiLianInfo.A1.type.AbilityType));
		this.mLabels["Attr1"].text = ((!("未开启" != text)) ? string.Empty : (text + "+" + xiLianInfo.A1.count + str));
		text = DataProperty.DataListManager.inst.QureyPropCNNameById(AbiltyBook.AbilityType2Index(xiLianInfo.A2.type.AbilityType));
		this.mLabels["Attr2"].text = ((!("未开启" != text)) ? string.Empty : (text + "+" + xiLianInfo.A2.count + str2));
		text = DataProperty.DataListManager.inst.QureyPropCNNameById(AbiltyBook.AbilityType2Index(xiLianInfo.A3.type.AbilityType));
		this.mLabels["Attr3"].text = ((!("未开启" != text)) ? string.Empty : (text + "+" + xiLianInfo.A3.count + str3));
		this.mSprites["Star1"].gameObject.SetActive(xiLianInfo.A1.color == 3);
		this.mSprites["Star2"].gameObject.SetActive(xiLianInfo.A2.color == 3);
		this.mSprites["Star3"].gameObject.SetActive(xiLianInfo.A3.color == 3);
		UIToggle component = base.GetComponent<UIToggle>();
		// Toggles that share a nonzero NGUI group act as a radio set, so only one result in group
		// 2 stays selected.
		component.group = 2;
		EventDelegate.Add(component.onChange, callback);
	}

	private Color GetColor(int color)
	{
		// Codes 0–3 map to four fixed colours, and any other value falls back to the colour for
		// code 0.
		switch (color)
		{
		case 0:
			return new Color(0.24705882f, 1f, 0.20784314f);
		case 1:
			return new Color(0.20784314f, 0.63529414f, 1f);
		case 2:
			return new Color(0.91764706f, 0.20784314f, 1f);
		case 3:
			return new Color(1f, 0.9529412f, 0.20784314f);
		default:
			return new Color(0.24705882f, 1f, 0.20784314f);
		}
	}

	private void Awake()
	{
		this.mLabels = UI.GetUIElement<UILabel>(base.transform);
		this.mSprites = UI.GetUIElement<UISprite>(base.transform);
	}

	private Dictionary<string, UILabel> mLabels;

	private Dictionary<string, UISprite> mSprites;
}
