/*
 * Protobuf-net contract with three required int counts and a required RESULT code, in field order
 * 1 to 4. Every field is written on each message, so a count of 0 still appears on the wire.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ITEM_RANDOM_COMBIN")]
public class PKS_ZC_ITEM_RANDOM_COMBIN : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// These three counters are independent ints; nothing in this class checks or fixes a total
        /// across them.
        /// </summary>
        private int _FailNum;
		private int _NormalNum;
		private int _SpecialNum;
		private PKS_ZC_ITEM_RANDOM_COMBIN.RESULT _result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// TwosComplement writes the int as a plain varint, so a small positive count such as 5
		/// takes one byte, while any negative value takes ten.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"FailNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int FailNum 
		{
			get { return _FailNum;}
			set { _FailNum = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"NormalNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int NormalNum 
		{
			get { return _NormalNum;}
			set { _NormalNum = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SpecialNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SpecialNum 
		{
			get { return _SpecialNum;}
			set { _SpecialNum = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ITEM_RANDOM_COMBIN.RESULT result 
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
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			/// <summary>
			/// Both names map to 0, so a success check works with either; other numbers pass
			/// through unnamed.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name=@"RESULT_OK", Value=0)]
			RESULT_OK = 0
			}
	
	#endregion
}
}
