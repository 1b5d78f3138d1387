/*
 * Models a card-purchase message for protobuf-net. It has scalar fields for the card type, count,
 * shop id and an outcome code, plus two repeated lists of PKS_ZC_ITEM entries. The scalars are
 * required and always written. The lists are optional repeated fields, so an empty list
 * contributes no bytes. The outcome uses the nested RESULT enum, in which two names share the
 * value 0.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CC_CARD_BUY")]
public class PKS_CC_CARD_BUY : ProtoBuf.IExtensible
{
	#region Define
        private int _card_type_id;
		/// <summary>
		/// Both lists are readonly and exposed without setters. Deserialization appends decoded
		/// items to the existing list, so merging a second payload into the same instance adds to
		/// the earlier entries rather than replacing them.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_ITEM> _itemsadd = new System.Collections.Generic.List<PKS_ZC_ITEM>();
		private readonly System.Collections.Generic.List<PKS_ZC_ITEM> _itemsupdate = new System.Collections.Generic.List<PKS_ZC_ITEM>();
		private int _num;
		private PKS_CC_CARD_BUY.RESULT _result;
		private int _shopid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_type_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int card_type_id 
		{
			get { return _card_type_id;}
			set { _card_type_id = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"itemsadd", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_ITEM> itemsadd
		{
			get { return _itemsadd; }
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"itemsupdate", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_ITEM> itemsupdate
		{
			get { return _itemsupdate; }
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int num 
		{
			get { return _num;}
			set { _num = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_CC_CARD_BUY.RESULT result 
		{
			get { return _result;}
			set { _result = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"shopid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int shopid 
		{
			get { return _shopid;}
			set { _shopid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru lets values outside this list be read and written as raw numbers instead of
		/// failing. SUCCESS and RESULT_OK both equal 0, so a received 0 compares equal to either
		/// name.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"RESULT_OK", Value=0)]
			RESULT_OK = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_NOTENOUGH_GOLD", Value=1)]
			FAILED_NOTENOUGH_GOLD = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_NOTFOUND_CARD", Value=2)]
			FAILED_NOTFOUND_CARD = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_INVENTORY_FULL", Value=3)]
			FAILED_INVENTORY_FULL = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_BUY_FULL", Value=4)]
			FAILED_BUY_FULL = 4,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_TIME_OUT", Value=5)]
			FAILED_TIME_OUT = 5
			}
	
	#endregion
}
}
