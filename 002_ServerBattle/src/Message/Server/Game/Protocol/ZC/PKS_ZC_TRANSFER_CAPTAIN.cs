/*
 * Carries one required integer, captainUid, at tag 1, the same tag and name it has in
 * PKS_ZC_TEAM_INFO, though the two messages are decoded as separate types.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TRANSFER_CAPTAIN")]
public class PKS_ZC_TRANSFER_CAPTAIN : ProtoBuf.IExtensible
{
	#region Define
        private int _captainUid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Written even when 0, so the field is always present in the payload.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captainUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
