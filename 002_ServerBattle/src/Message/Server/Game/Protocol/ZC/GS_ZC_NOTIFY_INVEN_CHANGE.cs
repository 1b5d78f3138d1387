using System;
namespace Message.Server.Game.Protocol.ZC{ 
/// <summary>
/// Inventory groups of an item; the numbers are the Type values of CardInfo (MAINTYPE_CARD: 4 equipment, 2 material).
/// </summary>
[ProtoBuf.ProtoContract(Name=@"GS_ZC_NOTIFY_INVEN_CHANGE", EnumPassthru = true)]
public enum GS_ZC_NOTIFY_INVEN_CHANGE
{
	
	[ProtoBuf.ProtoEnum(Name=@"INVEN_EQUIP", Value=4)]
	INVEN_EQUIP = 4,

	
	[ProtoBuf.ProtoEnum(Name=@"INVEN_MATERIAL", Value=2)]
	INVEN_MATERIAL = 2
	}
}
