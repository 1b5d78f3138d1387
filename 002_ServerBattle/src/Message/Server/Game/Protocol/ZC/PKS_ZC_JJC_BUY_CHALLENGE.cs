/*
 * Protobuf-net contract carrying one required RESULT code as field 1, with four named outcomes
 * from 0 to 3.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JJC_BUY_CHALLENGE")]
public class PKS_ZC_JJC_BUY_CHALLENGE : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_JJC_BUY_CHALLENGE.RESULT _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_JJC_BUY_CHALLENGE.RESULT result 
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
		/// EnumPassthru keeps numbers outside 0 to 3 as raw values instead of rejecting the
		/// message.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_DIAMOND", Value=1)]
			NOT_ENOUGH_DIAMOND = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"WRONG_COST_DIAMOND", Value=2)]
			WRONG_COST_DIAMOND = 2,

			
			/// <summary>
			/// IS_BUY_LIMIT, value 3, is the highest named code; a reader that switches on RESULT
			/// needs a default branch for passed-through values.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name=@"IS_BUY_LIMIT", Value=3)]
			IS_BUY_LIMIT = 3
			}
	
	#endregion
}
}
