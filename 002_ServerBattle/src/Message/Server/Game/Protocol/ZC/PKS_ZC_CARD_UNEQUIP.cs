/*
 * Defines a protobuf-net message with four required fields, numbered 1 to 4 in this order: a
 * 64-bit unsigned uid, an integer character uid, a result enum and an integer slot index. Each
 * property is a plain get/set over its private field.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CARD_UNEQUIP")]
public class PKS_ZC_CARD_UNEQUIP : ProtoBuf.IExtensible
{
	#region Define
        private ulong _card_uid;
		private int _character_uid;
		private PKS_ZC_CARD_UNEQUIP.RESULT _result;
		private int _unequip_index;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong card_uid 
		{
			get { return _card_uid;}
			set { _card_uid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"character_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int character_uid 
		{
			get { return _character_uid;}
			set { _character_uid = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_CARD_UNEQUIP.RESULT result 
		{
			get { return _result;}
			set { _result = value;}
		}
			
		/// <summary>
		/// Required, so zero is still written. A reader cannot tell an explicit slot 0 from one
		/// left at its default by checking whether the field is present.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"unequip_index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int unequip_index 
		{
			get { return _unequip_index;}
			set { _unequip_index = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// SUCCESS and RESULT_OK share the value 0, so a received 0 compares equal to both. The
		/// first failure code is 1, and EnumPassthru lets any other number through unchanged.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"RESULT_OK", Value=0)]
			RESULT_OK = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_NOTFOUND_CARD", Value=1)]
			FAILED_NOTFOUND_CARD = 1
			}
	
	#endregion
}
}
