/*
 * Protobuf-net reply with a required int ResetNum at tag 1 and a required Result at tag 2. The
 * nested enum for Result lists SUCCESS and three FAIL codes.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_RESET_DUNGEON_NUMBER")]
public class PKS_ZC_RESET_DUNGEON_NUMBER : ProtoBuf.IExtensible
{
	#region Define
        private int _ResetNum;
		/// <summary>
		/// Result defaults to SUCCESS (0) in a new instance, and because it is required it is still
		/// written in that case.
		/// </summary>
		private PKS_ZC_RESET_DUNGEON_NUMBER.RESULT _Result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ResetNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ResetNum 
		{
			get { return _ResetNum;}
			set { _ResetNum = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_RESET_DUNGEON_NUMBER.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// Codes are fixed by Value, so renumbering one would change what existing peers decode.
		/// Unlisted numbers pass through unchanged.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_NO_DIAMOND", Value=1)]
			FAIL_NO_DIAMOND = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_REST_COUNT_MAX", Value=2)]
			FAIL_REST_COUNT_MAX = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_NUMBER_MAX", Value=3)]
			FAIL_NUMBER_MAX = 3
			}
	
	#endregion
}
}
