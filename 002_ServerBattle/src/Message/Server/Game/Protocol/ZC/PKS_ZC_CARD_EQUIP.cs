/*
 * Defines a protobuf-net message with five required fields: an integer type id, a 64-bit unsigned
 * uid, an integer character uid, an integer slot index and a result enum. Each property maps
 * straight onto its private field with no checks. The field numbers 1 to 5 fix the wire layout, so
 * reordering declarations is harmless but renumbering is not.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CARD_EQUIP")]
public class PKS_ZC_CARD_EQUIP : ProtoBuf.IExtensible
{
	#region Define
        private int _card_type_id;
		private ulong _card_uid;
		private int _character_uid;
		private int _equip_index;
		private PKS_ZC_CARD_EQUIP.RESULT _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"card_type_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int card_type_id 
		{
			get { return _card_type_id;}
			set { _card_type_id = value;}
		}
			
		/// <summary>
		/// For a ulong, TwosComplement is a plain unsigned varint, so the full 64-bit range
		/// round-trips. The character_uid beside it is only a 32-bit int.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"card_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong card_uid 
		{
			get { return _card_uid;}
			set { _card_uid = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"character_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int character_uid 
		{
			get { return _character_uid;}
			set { _character_uid = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"equip_index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int equip_index 
		{
			get { return _equip_index;}
			set { _equip_index = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_CARD_EQUIP.RESULT result 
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
		
	#region Nested Types
		/// <summary>
		/// Values 0 to 3 are named. EnumPassthru also lets unnamed numbers through on read and
		/// write.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_NOTFOUND_CARD", Value=1)]
			FAILED_NOTFOUND_CARD = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"FAILED_NOTENOUGH_COST", Value=2)]
			FAILED_NOTENOUGH_COST = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"SUCCEES", Value=3)]
			SUCCEES = 3
			}
	
	#endregion
}
}
