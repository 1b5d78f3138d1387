/*
 * Pairs an invited uid with a plain int result code in a two-field protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_INVITE_JOIN_TEAM")]
public class PKS_ZC_INVITE_JOIN_TEAM : ProtoBuf.IExtensible
{
	#region Define
        private int _inviteUid;
		private int _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"inviteUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int inviteUid 
		{
			get { return _inviteUid;}
			set { _inviteUid = value;}
		}
			
		/// <summary>
		/// Unlike the enum-typed Result members elsewhere in this namespace, result is a bare int,
		/// so this class fixes no meaning for its values. Any int value round-trips unchanged.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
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
		
}
}
