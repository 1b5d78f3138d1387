/*
 * Sends a friend uid together with an outcome, both required, at tags 1 and 2 through
 * protobuf-net. The nested enum is named Result, while the property holding it is the lower-case
 * result.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ADD_FRIEND")]
public class PKS_ZC_ADD_FRIEND : ProtoBuf.IExtensible
{
	#region Define
        private int _friendUid;
		private PKS_ZC_ADD_FRIEND.Result _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"friendUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int friendUid 
		{
			get { return _friendUid;}
			set { _friendUid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ADD_FRIEND.Result result 
		{
			get { return _result;}
			set { _result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// The values are SUCCESS 0, FAILED 1 and DELETED 2. An unset result defaults to SUCCESS,
		/// and EnumPassthru lets any other number through as a raw value.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"Result", EnumPassthru = true)]
		public enum Result
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED", Value=1)]
			FAILED = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"DELETED", Value=2)]
			DELETED = 2
			}
	
	#endregion
}
}
