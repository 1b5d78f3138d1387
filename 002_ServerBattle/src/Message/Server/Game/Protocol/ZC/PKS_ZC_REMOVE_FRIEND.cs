/*
 * Protobuf-net reply with one required result at tag 1, typed by a nested enum holding only
 * SUCCESS = 0.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_REMOVE_FRIEND")]
public class PKS_ZC_REMOVE_FRIEND : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_REMOVE_FRIEND.Result _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_REMOVE_FRIEND.Result result 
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
		/// With only SUCCESS declared, EnumPassthru is what lets any other number decode as an
		/// undeclared Result value instead of failing.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"Result", EnumPassthru = true)]
		public enum Result
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0
			}
	
	#endregion
}
}
