/*
 * Carries one required RESULT field whose declared members are FULL = 0 and COUNT_ERROR = 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ENTER_FAMILY_DUNGEON")]
public class PKS_ZC_ENTER_FAMILY_DUNGEON : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The default 0 maps to FULL, so a new message reports FULL until Result is set;
        /// EnumPassthru lets values other than 0 and 1 arrive without an exception.
        /// </summary>
        private PKS_ZC_ENTER_FAMILY_DUNGEON.RESULT _Result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ENTER_FAMILY_DUNGEON.RESULT Result 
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
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"FULL", Value=0)]
			FULL = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"COUNT_ERROR", Value=1)]
			COUNT_ERROR = 1
			}
	
	#endregion
}
}
