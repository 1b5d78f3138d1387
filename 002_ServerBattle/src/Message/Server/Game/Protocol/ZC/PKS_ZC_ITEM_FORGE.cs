/*
 * Protobuf-net contract carrying one required RESULT code as field 1. Unknown fields survive a
 * read and write round trip through the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ITEM_FORGE")]
public class PKS_ZC_ITEM_FORGE : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_ITEM_FORGE.RESULT _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ITEM_FORGE.RESULT result 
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
			/// SUCCESS and RESULT_OK are both 0, so testing against either name gives the same
			/// answer.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name=@"RESULT_OK", Value=0)]
			RESULT_OK = 0,

			
			/// <summary>
			/// FAIL, value 1, is the only named non-zero code; other numbers pass through without a
			/// name.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name=@"FAIL", Value=1)]
			FAIL = 1
			}
	
	#endregion
}
}
