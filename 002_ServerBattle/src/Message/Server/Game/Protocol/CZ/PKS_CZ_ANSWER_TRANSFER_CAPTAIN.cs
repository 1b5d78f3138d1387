/*
 * Carries a required bool, agree, and a required int, captainUid, as protobuf fields 1 and 2, the
 * same layout as PKS_CZ_ANSWER_INVITE_JOIN_TEAM; unknown fields are kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ANSWER_TRANSFER_CAPTAIN")]
public class PKS_CZ_ANSWER_TRANSFER_CAPTAIN : ProtoBuf.IExtensible
{
	#region Define
        private bool _agree;
		private int _captainUid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Both fields are always written, so even agree false with captainUid 0 yields 08 00 10
		/// 00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"agree", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool agree 
		{
			get { return _agree;}
			set { _agree = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"captainUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int captainUid 
		{
			get { return _captainUid;}
			set { _captainUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
