/*
 * Holds two repeated fields: full PKS_ZC_MONSTERCARD_ITEM entries under tag 1 and plain int uids
 * under tag 2. Both lists are readonly and filled in place by protobuf-net.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_MONSTERCARD_UPDATE")]
public class PKS_ZC_MONSTERCARD_UPDATE : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_MONSTERCARD_ITEM> _Cards = new System.Collections.Generic.List<PKS_ZC_MONSTERCARD_ITEM>();
		/// <summary>
		/// Unpacked, so each uid is its own tag-2 varint; three uids under 128 cost six bytes.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _RemoveUids = new System.Collections.Generic.List<int>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Cards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_MONSTERCARD_ITEM> Cards
		{
			get { return _Cards; }
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"RemoveUids", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> RemoveUids
		{
			get { return _RemoveUids; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
