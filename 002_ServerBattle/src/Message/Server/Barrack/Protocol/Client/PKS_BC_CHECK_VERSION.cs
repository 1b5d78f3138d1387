/*
 * A protobuf-net reply to the client's version check. It carries a message text and a result whose
 * only declared value is TRUE, equal to 0.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_BC_CHECK_VERSION")]
public class PKS_BC_CHECK_VERSION : ProtoBuf.IExtensible
{
	#region Define
        private string _Message;
		private PKS_BC_CHECK_VERSION.Result _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Message", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Message 
		{
			get { return _Message;}
			set { _Message = value;}
		}
			
		/// <summary>
		/// A new instance's result is 0, which is TRUE, until it is set or decoded.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_BC_CHECK_VERSION.Result result 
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
		/// With EnumPassthru, a value the server sends that is not declared here is kept as a raw
		/// integer instead of failing the decode.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"Result", EnumPassthru = true)]
		public enum Result
		{
			
			[ProtoBuf.ProtoEnum(Name=@"TRUE", Value=0)]
			TRUE = 0
			}
	
	#endregion
}
}
