/*
 * Describes one card entry with four required ints, CardId, Exp, SlotIndex and Uid, at tags 1 to
 * 4; PKS_ZC_MONSTERCARD_INFO and PKS_ZC_MONSTERCARD_UPDATE embed it in their Cards lists.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_MONSTERCARD_ITEM")]
public class PKS_ZC_MONSTERCARD_ITEM : ProtoBuf.IExtensible
{
	#region Define
        private int _CardId;
		private int _Exp;
		private int _SlotIndex;
		private int _Uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CardId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int CardId 
		{
			get { return _CardId;}
			set { _CardId = value;}
		}
			
		/// <summary>
		/// A TwosComplement varint: 50 takes one byte and 20000 takes three, and because it is
		/// required, a value of 0 is still written with its tag.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Exp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Exp 
		{
			get { return _Exp;}
			set { _Exp = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SlotIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SlotIndex 
		{
			get { return _SlotIndex;}
			set { _SlotIndex = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Uid 
		{
			get { return _Uid;}
			set { _Uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
