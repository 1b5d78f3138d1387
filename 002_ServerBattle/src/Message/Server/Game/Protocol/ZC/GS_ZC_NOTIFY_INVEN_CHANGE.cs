using System;
namespace Message.Server.Game.Protocol.ZC{ 
[ProtoBuf.ProtoContract(Name=@"GS_ZC_NOTIFY_INVEN_CHANGE")]
public enum GS_ZC_NOTIFY_INVEN_CHANGE
{
	
	[ProtoBuf.ProtoEnum(Name=@"INVEN_EQUIP", Value=0)]
	INVEN_EQUIP = 0,

	
	[ProtoBuf.ProtoEnum(Name=@"INVEN_MATERIAL", Value=1)]
	INVEN_MATERIAL = 1
	}
}
