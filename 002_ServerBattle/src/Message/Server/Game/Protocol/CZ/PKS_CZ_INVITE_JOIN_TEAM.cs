/*
 * Protobuf-net contract carrying a single required int, inviteUid, as field 1, plus the extension
 * store for undeclared fields.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_INVITE_JOIN_TEAM")]
public class PKS_CZ_INVITE_JOIN_TEAM : ProtoBuf.IExtensible
{
	#region Define
        private int _inviteUid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Written even when 0; non-negative values take one to five varint bytes, negatives ten.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"inviteUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int inviteUid 
		{
			get { return _inviteUid;}
			set { _inviteUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
