/*
 * Returns a RESULT code and a PKS_ZC_PET_INFO as required fields 2 and 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PetHatch")]
public class PKS_ZC_PetHatch : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// pet_info has no default instance, so a fresh reader gets null back unless the field was
        /// present on the wire.
        /// </summary>
        private PKS_ZC_PET_INFO _pet_info;
		private PKS_ZC_PetHatch.RESULT _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pet_info", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_PET_INFO pet_info 
		{
			get { return _pet_info;}
			set { _pet_info = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_PetHatch.RESULT result 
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
		/// Only three codes are named, 0 to 2. With EnumPassthru, an unnamed number read from the
		/// wire is kept as a plain cast value, so a switch over RESULT needs a default branch.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FAIL_UNKNOWN", Value=1)]
			FAIL_UNKNOWN = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_MATERIAL", Value=2)]
			NOT_ENOUGH_MATERIAL = 2
			}
	
	#endregion
}
}
