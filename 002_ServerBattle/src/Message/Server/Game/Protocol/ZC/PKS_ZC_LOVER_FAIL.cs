/*
 * Reports one FAILCODE as required field 1. FAILCODE defines eight values, 0 through 7;
 * MATERIALNOTENOUGH holds 0, so it is also what a new, unset instance carries.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_LOVER_FAIL")]
public class PKS_ZC_LOVER_FAIL : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_LOVER_FAIL.FAILCODE _FailCode;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"FailCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_LOVER_FAIL.FAILCODE FailCode 
		{
			get { return _FailCode;}
			set { _FailCode = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru lets a code above 7 survive decoding as a raw number.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"FAILCODE", EnumPassthru = true)]
		public enum FAILCODE
		{
			
			[ProtoBuf.ProtoEnum(Name=@"MATERIALNOTENOUGH", Value=0)]
			MATERIALNOTENOUGH = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"NOTATEAM", Value=1)]
			NOTATEAM = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"ONEMARRIED", Value=2)]
			ONEMARRIED = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"TIMEOUT", Value=3)]
			TIMEOUT = 3,

			
			/// <summary>
			/// Enum values travel as varints, so WRONGMENBERCOUT goes out as 0x08 0x04 when it
			/// fills field 1.
			/// </summary>
			[ProtoBuf.ProtoEnum(Name=@"WRONGMENBERCOUT", Value=4)]
			WRONGMENBERCOUT = 4,

			
			[ProtoBuf.ProtoEnum(Name=@"NOMARRIEDINFO", Value=5)]
			NOMARRIEDINFO = 5,

			
			[ProtoBuf.ProtoEnum(Name=@"LOVERMATERIALNOTENOUGH", Value=6)]
			LOVERMATERIALNOTENOUGH = 6,

			
			[ProtoBuf.ProtoEnum(Name=@"NOTMEETLOVERCONDITION", Value=7)]
			NOTMEETLOVERCONDITION = 7
			}
	
	#endregion
}
}
