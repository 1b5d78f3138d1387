using System;
namespace Message.Server.Game.Protocol.ZC{ 
/// <summary>
/// Inventory groups of an item; the numbers are the Type values of CardInfo (1 equipment, 2 material).
/// </summary>
[ProtoBuf.ProtoContract(Name=@"GS_ZC_NOTIFY_INVEN_CHANGE", EnumPassthru = true)]
public enum GS_ZC_NOTIFY_INVEN_CHANGE
{
	
	[ProtoBuf.ProtoEnum(Name=@"INVEN_EQUIP", Value=1)]
	INVEN_EQUIP = 1,

	
	[ProtoBuf.ProtoEnum(Name=@"INVEN_MATERIAL", Value=2)]
	INVEN_MATERIAL = 2
	}
}
