/*
 * Carries a character uid and a Result code as a protobuf-net message; any field this contract
 * does not define is kept in extensionObject so it survives a round trip.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_BC_DELETE_CHARACTER")]
public class PKS_BC_DELETE_CHARACTER : ProtoBuf.IExtensible
{
	#region Define
        private int _deleted_char_uid;
		/// <summary>
		/// Starts at 0, which is SUCCESS, so a reply built without setting result reports success.
		/// </summary>
		private PKS_BC_DELETE_CHARACTER.Result _result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Field 1 is written as a plain varint, so uid 5 goes on the wire as the hex bytes 08 05.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"deleted_char_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int deleted_char_uid 
		{
			get { return _deleted_char_uid;}
			set { _deleted_char_uid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_BC_DELETE_CHARACTER.Result result 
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
		/// With EnumPassthru, a number outside SUCCESS and FAILED_NOTFOUND_UID arrives as its raw
		/// value instead of failing.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"Result", EnumPassthru = true)]
		public enum Result
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_NOTFOUND_UID", Value=1)]
			FAILED_NOTFOUND_UID = 1
			}
	
	#endregion
}
}
