/*
 * Reply message with an integer result under tag 1 and a nested FAIL_CAUSE enum listing the values
 * 0 to 4; result is typed int, so nothing ties it to FAIL_CAUSE beyond the code that sets or reads
 * it, and its default 0 equals NONE only numerically.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_USE_SPEAKER")]
public class PKS_ZC_USE_SPEAKER : ProtoBuf.IExtensible
{
	#region Define
        private int _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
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
		/// EnumPassthru lets protobuf-net read and write FAIL_CAUSE values outside the five
		/// declared members without throwing.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"FAIL_CAUSE", EnumPassthru = true)]
		public enum FAIL_CAUSE
		{
			
			[ProtoBuf.ProtoEnum(Name=@"NONE", Value=0)]
			NONE = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"CANT_USE", Value=1)]
			CANT_USE = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_DIAMOND", Value=2)]
			NOT_ENOUGH_DIAMOND = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"NO_ITEM", Value=3)]
			NO_ITEM = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"CONTENT_TOO_LONG", Value=4)]
			CONTENT_TOO_LONG = 4
			}
	
	#endregion
}
}
