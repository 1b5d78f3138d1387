/*
 * Sends two required int identifiers, captainUid at tag 1 and memberUid at tag 2, as a
 * protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_MEMBER_QUIT_TEAM")]
public class PKS_ZC_MEMBER_QUIT_TEAM : ProtoBuf.IExtensible
{
	#region Define
        private int _captainUid;
		private int _memberUid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Required, so both tags are written even for a uid of 0; with both values under 128 the
		/// whole body is four bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captainUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int captainUid 
		{
			get { return _captainUid;}
			set { _captainUid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"memberUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int memberUid 
		{
			get { return _memberUid;}
			set { _memberUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
