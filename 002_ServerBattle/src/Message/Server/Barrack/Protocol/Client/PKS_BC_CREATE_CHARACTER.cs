/*
 * A protobuf-net reply to a character creation request. It pairs a result code with the created
 * character's full info.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_BC_CREATE_CHARACTER")]
public class PKS_BC_CREATE_CHARACTER : ProtoBuf.IExtensible
{
	#region Define
        private PKS_BC_CHARACTER_INFO _character;
		private PKS_BC_CREATE_CHARACTER.Result _result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// DataFormat.Default on a message type nests the PKS_BC_CHARACTER_INFO as a
		/// length-delimited sub-message, and every required field inside it must be present.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"character", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_BC_CHARACTER_INFO character 
		{
			get { return _character;}
			set { _character = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_BC_CREATE_CHARACTER.Result result 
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
		/// Result codes: 0 is success, 1 means the id already exists and 2 is a rejected word.
		/// EnumPassthru keeps any other value as a raw integer.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"Result", EnumPassthru = true)]
		public enum Result
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_EXIST_ID", Value=1)]
			FAILED_EXIST_ID = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_BAD_WORD", Value=2)]
			FAILED_BAD_WORD = 2
			}
	
	#endregion
}
}
