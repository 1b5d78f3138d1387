/*
 * Holds a card-sell request for protobuf-net with two required ints, card_uid and sellnum, at tags
 * 1 and 2. Both are always written, so a zero is sent explicitly rather than omitted. Unknown
 * fields are preserved through the extension store.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CC_CARD_SELL")]
public class PKS_CC_CARD_SELL : ProtoBuf.IExtensible
{
	#region Define
        private int _card_uid;
		private int _sellnum;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int card_uid 
		{
			get { return _card_uid;}
			set { _card_uid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sellnum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int sellnum 
		{
			get { return _sellnum;}
			set { _sellnum = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
