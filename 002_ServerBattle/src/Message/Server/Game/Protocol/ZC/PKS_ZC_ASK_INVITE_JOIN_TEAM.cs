/*
 * Carries the captain's name, uid and level as a three-field protobuf-net message with plain
 * get/set properties.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ASK_INVITE_JOIN_TEAM")]
public class PKS_ZC_ASK_INVITE_JOIN_TEAM : ProtoBuf.IExtensible
{
	#region Define
        private string _captainName;
		private int _captainUid;
		private int _captainLevel;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Field number 1 ties this string to the peer's schema, so renumbering it breaks
		/// compatibility with already encoded data.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captainName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string captainName 
		{
			get { return _captainName;}
			set { _captainName = value;}
		}
			
		/// <summary>
		/// Ints use TwosComplement, the ordinary int32 varint: small positive uids take few bytes,
		/// but any negative value costs ten.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"captainUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int captainUid 
		{
			get { return _captainUid;}
			set { _captainUid = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"captainLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int captainLevel 
		{
			get { return _captainLevel;}
			set { _captainLevel = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
