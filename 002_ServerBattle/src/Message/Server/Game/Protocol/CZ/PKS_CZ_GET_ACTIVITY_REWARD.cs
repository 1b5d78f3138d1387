/*
 * Defines a protobuf-net contract with one required field, Type, on tag 1, whose values come from
 * the nested ActivityType enum. The enum is sent as its integer varint.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_GET_ACTIVITY_REWARD")]
public class PKS_CZ_GET_ACTIVITY_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private PKS_CZ_GET_ACTIVITY_REWARD.ActivityType _Type;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Type = Box is written as 0x08 0x02. The default, DiamondMonth, is still written as 0x08
		/// 0x00 because the field is required.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_CZ_GET_ACTIVITY_REWARD.ActivityType Type 
		{
			get { return _Type;}
			set { _Type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// With EnumPassthru, an incoming number outside 0 to 4 is kept as that integer instead of
		/// failing, so code reading Type may see values no member names.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"ActivityType", EnumPassthru = true)]
		public enum ActivityType
		{
			
			[ProtoBuf.ProtoEnum(Name=@"DiamondMonth", Value=0)]
			DiamondMonth = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"DiamondWeek", Value=1)]
			DiamondWeek = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"Box", Value=2)]
			Box = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"Physical", Value=3)]
			Physical = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"DiamondPermanent", Value=4)]
			DiamondPermanent = 4
			}
	
	#endregion
}
}
