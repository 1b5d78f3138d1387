/*
 * Carries an account id and uid, a list of PKS_BC_CHARACTER_INFO entries and a RESULT code as a
 * protobuf-net message. The scalar fields are required and always written. The list is repeated
 * and is appended into the instance's own list on read. Unknown RESULT numbers pass through, and
 * unknown fields land in extensionObject.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_BC_USER_LOGIN")]
public class PKS_BC_USER_LOGIN : ProtoBuf.IExtensible
{
	#region Define
        private string _account_id;
		private int _account_uid;
		private readonly System.Collections.Generic.List<PKS_BC_CHARACTER_INFO> _character_list = new System.Collections.Generic.List<PKS_BC_CHARACTER_INFO>();
		/// <summary>
		/// The default of 0 is SUCCESS, so an instance with no result set reads as a success.
		/// </summary>
		private PKS_BC_USER_LOGIN.RESULT _result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Field 1 is a string; an account_id of "ab" encodes as 0A 02 61 62.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"account_id", DataFormat = ProtoBuf.DataFormat.Default)]
		public string account_id 
		{
			get { return _account_id;}
			set { _account_id = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"account_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int account_uid 
		{
			get { return _account_uid;}
			set { _account_uid = value;}
		}
			
		/// <summary>
		/// Repeated field 3 with no setter. An empty list writes nothing, so a receiver cannot tell
		/// an empty list from an absent one.
		/// </summary>
		[ProtoBuf.ProtoMember(3, Name=@"character_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_BC_CHARACTER_INFO> character_list
		{
			get { return _character_list; }
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_BC_USER_LOGIN.RESULT result 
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
		/// Codes run from 0 to 6 with SUCCESS as 0, and the wire carries these numbers rather than
		/// the names.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_WRONG_VERSION", Value=1)]
			FAILED_WRONG_VERSION = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_NO_CERTIFIED", Value=2)]
			FAILED_NO_CERTIFIED = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_NOTFOUND_ID", Value=3)]
			FAILED_NOTFOUND_ID = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_CREATE_ACCOUNT", Value=4)]
			FAILED_CREATE_ACCOUNT = 4,

			
			[ProtoBuf.ProtoEnum(Name=@"BAD_WORD", Value=5)]
			BAD_WORD = 5,

			
			[ProtoBuf.ProtoEnum(Name=@"SERVER_NOT_OPEN", Value=6)]
			SERVER_NOT_OPEN = 6
			}
	
	#endregion
}
}
