/*
 * Shows a tip listing the bonus attributes an equipment set gets from raising stars or from
 * inlaying jewels. Init picks the mode and position and keeps the optional equipment list. OnOpen
 * then asks PLAYER for two data rows and the counts toward each, filling an upper section from the
 * first row and a lower one from the next. Without a next row only the upper section shows, on a
 * shorter background. Any left mouse press while the tip is open closes it.
 */
using System.Collections.Generic;
using UnityEngine;
using Share;
using static NET;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// 装备强化/镶嵌附加属性提示Panel
/// </summary>
public class Panel_EquipInfoTip : IPanel
{
	// Tip的两种模式，强化和镶嵌
	public enum Mode
	{
		RaiseStar,
		Inlay
	}

	// Tip界面的基本元素
	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;

	// 界面长度定义
	public int FullHeight = 414;
	/// <summary>
	/// Background heights: FullHeight when both sections are shown, HalfHeight when only the upper
	/// one is.
	/// </summary>
	public int HalfHeight = 234;

	// 界面的原始长度
	int mOriginHeight;

	// 界面的坐标原点定义
	public int InlayXOffset = -96;
	/// <summary>
	/// Show position used in Inlay mode; XOffset and YOffset serve RaiseStar.
	/// </summary>
	public int InlayYOffset = -6;

	public int XOffset = -25;
	public int YOffset = -6;

	// 界面tip的上下两个Item
	Transform mAbove;
	Transform mBelow;

	// 当前界面的模式
	Mode mMode;

    //进行装备镶嵌时的装备属性信息
    List<PKS_ZC_EQUIP_SIMPLE_INFO> equipList=null;

	/// <summary>
	/// 初始化界面, 0 -- 强化   1 -- 镶嵌
	/// </summary>
	/// <param name="mode">Mode.</param>
    public void Init(Mode mode,List<PKS_ZC_EQUIP_SIMPLE_INFO> equipList=null )
	{
        // Cleared first, so an Init call without a list does not keep the list from an earlier
        // call.
        this.equipList = null;

		mMode = mode;
		
		if (mMode == Mode.RaiseStar)
		{
			SetShowPosition(new Vector2(XOffset, YOffset));
		}
		else if (mMode == Mode.Inlay)
		{
			SetShowPosition(new Vector2(InlayXOffset, InlayYOffset));
		}

        if (equipList != null)
        {
            this.equipList = equipList;
        }
	}

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);

		mAbove = transform.FindChild("Above");
		mBelow = transform.FindChild("Below");	

	}

    /// <summary>
    /// 界面内容更新
    /// </summary>
    protected override void OnOpen()
	{
		// 当界面激活时，更新界面内容
		if (mMode == Mode.RaiseStar)
		{
			int above,belowlimit;
			int aboveLimit,below;
			DataProperty.Data data, nexdata;
            PLAYER.GetRaiseStarExt(out above, out aboveLimit, out below, out belowlimit, out data, out nexdata, equipList);
			DataProperty.DataList list = DataProperty.DataListManager.inst.GetDataList("EquipRaiseStarExt");

			mLabels["Title"].text = TEXT.LABEL("StarAttachProp");

            mBelow.transform.gameObject.SetActive(true);
            // With no next row, the upper section shows the current row on the half-height
            // background and the lower section is hidden. Otherwise both sections show. If there
            // is no current row, the upper section is filled from the block lookup with its own
            // count and limit.
            if (nexdata == null)
			{
				mSprites["Bg"].height = HalfHeight;
				SetStarProp(data, true, false, above, aboveLimit, below, belowlimit);
                mBelow.gameObject.SetActive(false);

            }
			else
			{
				if (data == null)
				{
					int blockAbove,blockBelowLimit;
					DataProperty.Data blockData;
                    PLAYER.GetRasieStartExtBlock(out blockAbove, out blockBelowLimit, out blockData, equipList);
					SetStarProp(blockData, true, true, blockAbove, blockBelowLimit, below, belowlimit);
				}
				else
				{
					SetStarProp(data, true, true, above, aboveLimit, below, belowlimit);	
				}
					
				SetStarProp(nexdata, false, true, above, aboveLimit, below, belowlimit);		
                mBelow.gameObject.SetActive(true);

                mSprites["Bg"].height = FullHeight;

            }
		}
		else if (mMode == Mode.Inlay)
		{
			int above, belowlimit;
			int aboveLimit, below;
			DataProperty.Data data, nexdata;
            PLAYER.GetInlayExt(out above, out aboveLimit, out below, out belowlimit, out data, out nexdata, equipList);
			DataProperty.DataList list = DataProperty.DataListManager.inst.GetDataList("EquipMosaicExt");

			mLabels["Title"].text = TEXT.LABEL("InlayAttachProp");

            mBelow.transform.gameObject.SetActive(true);
            // Same layout rule as star mode, using the inlay lookups.
            if (nexdata == null)
			{
				mSprites["Bg"].height = HalfHeight;

				SetInlayProp(data, true, false, above, aboveLimit, below, belowlimit);
                mBelow.gameObject.SetActive(false);

            }
			else
			{
				if (data == null)
				{
					int blockAbove,blockBelowLimit;
					DataProperty.Data blockData;
                    PLAYER.GetInlayExtBlock(out blockAbove, out blockBelowLimit, out blockData, equipList);
					SetInlayProp(blockData, true, true, blockAbove, blockBelowLimit, below, belowlimit);
				}
                else
                {
                    SetInlayProp(data, true, false, above, aboveLimit, below, belowlimit);
                }
					
				SetInlayProp(nexdata, false, true, above, aboveLimit, below, belowlimit);
                mBelow.gameObject.SetActive(true);


                mSprites["Bg"].height = FullHeight;
			}
		}
		
		// Each open sets z to -800 while keeping the x and y it already has.
		Vector3 pos = transform.localPosition;
		pos.z = -800;
		transform.localPosition = pos;
	}
	

	void SetStarProp( DataProperty. Data data , bool isAbove ,bool isLock , int above , int aboveLimit,int below, int belowLimit)
	{
		// Names for max HP, attack and defence come from the NatureORM list, and their values come
		// from the given row, so the row must not be null. isAbove picks the upper or the lower
		// section.
		DataProperty.DataList propertyList = DataProperty.DataListManager.inst.GetDataList("NatureORM");
		string prop1Name = propertyList.Get("PRO_MAX_HP").GetString("NameCN");
		string prop2Name = propertyList.Get("PRO_ATK").GetString("NameCN");
		string prop3Name = propertyList.Get("PRO_DEF").GetString("NameCN");
		
		int value1 = data.GetInt("PRO_MAX_HP");
		int value2 = data.GetInt("PRO_ATK");
		int value3 = data.GetInt("PRO_DEF");

		if ( isAbove )
		{
			UpdateAbove(isLock, GetStarWord(data), GetStarColor(data), prop1Name, value1, prop2Name, value2, prop3Name, value3, above, aboveLimit);
		}
		else
		{
			UpdateBelow( GetStarWord( data) , GetStarColor( data) , prop1Name , value1 ,prop2Name , value2,prop3Name, value3, below, belowLimit );
		}
	}
	
	void SetInlayProp(DataProperty.Data data, bool isAbove, bool isLock, int above, int aboveLimit, int below, int belowLimit)
	{
		DataProperty.DataList propertyList = DataProperty.DataListManager.inst.GetDataList("NatureORM");
		
		string prop1Name = propertyList.Get("PRO_MAX_HP").GetString("NameCN");
		string prop2Name = propertyList.Get("PRO_ATK").GetString("NameCN");
		string prop3Name = propertyList.Get("PRO_DEF").GetString("NameCN");
		
		int value1 = data.GetInt("PRO_MAX_HP");
		int value2 = data.GetInt("PRO_ATK");
		int value3 = data.GetInt("PRO_DEF");

		if ( isAbove )
		{
			UpdateAbove(isLock, GetInlayWord(data), GetStarColor(data), prop1Name, value1, prop2Name, value2, prop3Name, value3, above, aboveLimit);
		}
		else
		{
			UpdateBelow( GetInlayWord( data) , GetStarColor( data) , prop1Name , value1 ,prop2Name , value2,prop3Name, value3 , below, belowLimit);
		}
	}

	string GetStarWord( DataProperty. Data data)
	{
		// Fills the AttachProp text with the row's EquipNum as the first argument and the star
		// name for StarLv as the second.
		string num = PLAYER.GetStarName(data. GetInt("StarLv"));
		int starNum = data.GetInt("EquipNum");
		return  string.Format(TEXT.LABEL("AttachProp"), starNum, num);
	}
	

	string GetInlayWord( DataProperty. Data data)
	{
		int starNum = data.GetInt("JewelLv");
		int holeNum = data.GetInt("EquipNum");
		// Here EquipNum is the first argument and JewelLv the second.
		return  string.Format(TEXT.LABEL("AttachInlayProp"), holeNum, starNum);
	}

	string GetStarColor( DataProperty. Data data)
	{
		// The row's FontColor becomes a quality prefix, which the sections use as the tip
		// background sprite name with "_star" appended.
		int damageType = data.GetInt( "FontColor"); 
		return COLOR_CARD.GetQualityTipTitle(damageType, false);
	}
	
	void UpdateAbove( bool isLock , string title ,string tipcolor ,string prop1 ,int value1 , string prop2 ,int value2, string prop3 ,int value3  , int above , int aboveLimit)
	{
		mLabels["AboveTitle"].text = title;
		
		// Reaching the limit shows the activated text. Otherwise it shows progress: above 3 with
		// limit 6 fills InlayCurNum with 3 and 6.
		if ( above >= aboveLimit )
		{
			mLabels["AboveStatus"].text = TEXT.LABEL("InlayActivity");
		}
		else
		{
			mLabels["AboveStatus"].text = string.Format(TEXT.LABEL("InlayCurNum"),above, aboveLimit);
		}

		// Each line reads "+ name : value".
		mLabels["AboveProp1"].text = "+ " + prop1 + " : " + value1;
		mLabels["AboveProp2"].text =  "+ " + prop2  + " : " + value2;
		mLabels["AboveProp3"].text =  "+ " + prop3  + " : " + value3;
		
		mSprites["AboveTipbg"].spriteName = tipcolor + "_star";
	}
	
	void UpdateBelow(string title , string tipcolor , string prop1 ,int value1 , string prop2, int value2
			, string prop3, int value3 , int below , int belowLimit )
	{

		// Same status rule as the upper section, using below and belowLimit.
		if ( below >= belowLimit )
		{
			mLabels["BelowStatus"].text = TEXT.LABEL("InlayActivity");
		}
		else
		{
			mLabels["BelowStatus"].text = string.Format(TEXT.LABEL("InlayCurNum"), below, belowLimit);
		}

		mLabels["BelowTitle"].text = title;
		mLabels["BelowProp1"].text =  "+ " + prop1  + " : " + value1;
		mLabels["BelowProp2"].text =  "+ " + prop2  + " : " + value2;
		mLabels["BelowProp3"].text =  "+ " + prop3  + " : " + value3;
		mSprites["BelowTipbg"].spriteName = tipcolor + "_star";
		
	}
	
	void Close()
	{
		mSprites["Bg"].height = mOriginHeight;
		SetVisible(false);
	}

    /// <summary>
    /// 收集鼠标的动作，对界面进行更新操作
    /// </summary>
	protected override void OnUpdate()
	{
		// Any left click, on the tip or elsewhere, closes it; the check runs on each panel update.
		if ( Input.GetMouseButtonDown(0) )
		{
			Close();
		}
	}
}
