/*
 * Protobuf-net contract holding an item's unique id, a RESULT code, a slot id and a slot state,
 * all required and numbered 1 to 4. The slot values are plain ints, and this class does not limit
 * their range.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ITEM_REINFORCE")]
public class PKS_ZC_ITEM_REINFORCE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The ulong uid is written as an unsigned varint, so the full 64-bit range round-trips
        /// without sign loss.
        /// </summary>
        private ulong _item_uid;
		private PKS_ZC_ITEM_REINFORCE.RESULT _result;
		private int _slot_id;
		private int _slot_state;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"item_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong item_uid 
		{
			get { return _item_uid;}
			set { _item_uid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ITEM_REINFORCE.RESULT result 
		{
			get { return _result;}
			set { _result = value;}
		}
			
		/// <summary>
		/// slot_id and slot_state are separate required ints; their meaning and their valid values
		/// are set by the code that fills them.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"slot_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int slot_id 
		{
			get { return _slot_id;}
			set { _slot_id = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"slot_state", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int slot_state 
		{
			get { return _slot_state;}
			set { _slot_state = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			/// <summary>
			/// RESULT_OK, value 0, is the only named code; EnumPassthru lets any other number
			/// arrive as an unnamed value.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name=@"RESULT_OK", Value=0)]
			RESULT_OK = 0
			}
	
	#endregion
}
}
