/*
 * A protobuf-net message carrying one required integer, CampId, under tag 1. Unknown fields are
 * preserved through the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CAMP_LEADERBOARD")]
public class PKS_CZ_CAMP_LEADERBOARD : ProtoBuf.IExtensible
{
	#region Define
        private int _CampId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// This field is always written as a varint. Small non-negative ids cost one byte, while
		/// negative ids cost ten.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CampId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int CampId 
		{
			get { return _CampId;}
			set { _CampId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
