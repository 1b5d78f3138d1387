/*
 * Carries two strings, CAPTCHA and account_id, at tags 1 and 2, written length-prefixed, and two
 * ints, account_uid and character_uid, at tags 3 and 4, written as varints. All four are required,
 * so each is written even when it holds a default. Unknown fields are preserved in the extension
 * object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ENTER_WORLD")]
public class PKS_CZ_ENTER_WORLD : ProtoBuf.IExtensible
{
	#region Define
        private string _CAPTCHA;
		private string _account_id;
		private int _account_uid;
		private int _character_uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CAPTCHA", DataFormat = ProtoBuf.DataFormat.Default)]
		public string CAPTCHA 
		{
			get { return _CAPTCHA;}
			set { _CAPTCHA = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"account_id", DataFormat = ProtoBuf.DataFormat.Default)]
		public string account_id 
		{
			get { return _account_id;}
			set { _account_id = value;}
		}
			
		/// <summary>
		/// The tag 3 key byte is 18. An account_uid of 1000 serializes as 18 E8 07.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"account_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int account_uid 
		{
			get { return _account_uid;}
			set { _account_uid = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"character_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int character_uid 
		{
			get { return _character_uid;}
			set { _character_uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
