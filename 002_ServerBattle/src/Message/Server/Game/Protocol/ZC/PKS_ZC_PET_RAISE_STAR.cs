/*
 * Reports a pet star-raise outcome as a RESULT plus an int Num in a two-field protobuf-net
 * message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_RAISE_STAR")]
public class PKS_ZC_PET_RAISE_STAR : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_PET_RAISE_STAR.RESULT _Result;
		private int _Num;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_PET_RAISE_STAR.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		/// <summary>
		/// Num is required, so it is written even when zero. The class itself places no range on
		/// it.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Num 
		{
			get { return _Num;}
			set { _Num = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// This RESULT is scoped to this class, so it must be referenced as
		/// PKS_ZC_PET_RAISE_STAR.RESULT. The same names in sibling messages are separate types.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT")]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,
			
			[ProtoBuf.ProtoEnum(Name=@"FAIL", Value=1)]
			FAIL = 1
			}
	
	#endregion
}
}
