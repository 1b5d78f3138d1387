/*
 * Returns a pass/fail RESULT together with two ints, Num and TypeId, as a three-field protobuf-net
 * message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PET_GAIN_REINFORCE_EXP")]
public class PKS_ZC_PET_GAIN_REINFORCE_EXP : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_PET_GAIN_REINFORCE_EXP.RESULT _Result;
		private int _Num;
		private int _TypeId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_PET_GAIN_REINFORCE_EXP.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		/// <summary>
		/// Num and TypeId are both required, so zero is still written. With TwosComplement each is
		/// an int32 varint; for example, 300 takes two bytes and -1 takes ten.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Num 
		{
			get { return _Num;}
			set { _Num = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"TypeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TypeId 
		{
			get { return _TypeId;}
			set { _TypeId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// Only SUCCESS (0) and FAIL (1) are defined. Other integers have no named constant in this
		/// enum.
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
