/*
 * Carries six required login fields as a protobuf-net message: four strings and two ints, numbered
 * 1 to 6 in the alphabetical order of their names. Strings travel as length-delimited UTF-8 and
 * ints as plain varints. Unknown fields are kept in extensionObject.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CB_USER_LOGIN")]
public class PKS_CB_USER_LOGIN : ProtoBuf.IExtensible
{
	#region Define
        private string _account_id;
		private string _device_id;
		private int _mainId;
		/// <summary>
		/// password is field 4, written under key byte 22.
		/// </summary>
		private string _password;
		/// <summary>
		/// token is an int, not a string, so it is written as a varint under field 5, with key byte
		/// 28.
		/// </summary>
		private int _token;
		private string _version;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"account_id", DataFormat = ProtoBuf.DataFormat.Default)]
		public string account_id 
		{
			get { return _account_id;}
			set { _account_id = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"device_id", DataFormat = ProtoBuf.DataFormat.Default)]
		public string device_id 
		{
			get { return _device_id;}
			set { _device_id = value;}
		}
			
		/// <summary>
		/// mainId sits between the strings device_id and password as field 3, with key byte 18.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"mainId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int mainId 
		{
			get { return _mainId;}
			set { _mainId = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"password", DataFormat = ProtoBuf.DataFormat.Default)]
		public string password 
		{
			get { return _password;}
			set { _password = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"token", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int token 
		{
			get { return _token;}
			set { _token = value;}
		}
			
		/// <summary>
		/// version is the last field, 6, with key byte 32.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"version", DataFormat = ProtoBuf.DataFormat.Default)]
		public string version 
		{
			get { return _version;}
			set { _version = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
