/*
 * Sends a required ANSWER choice in field 1 and a required weddingTime string in field 2 through
 * protobuf-net. The nested ANSWER enum maps AGREE to 0 and REFUSE to 1.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_LOVER_GET_MARRIED_ANSWER")]
public class PKS_CZ_LOVER_GET_MARRIED_ANSWER : ProtoBuf.IExtensible
{
	#region Define
        private PKS_CZ_LOVER_GET_MARRIED_ANSWER.ANSWER _Answer;
		private string _weddingTime;
	#endregion
		

	#region Property
			
		/// <summary>
		/// A new instance defaults to AGREE, because that is the 0 value, and since the member is
		/// required it is written as 0x08 0x00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Answer", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_CZ_LOVER_GET_MARRIED_ANSWER.ANSWER Answer 
		{
			get { return _Answer;}
			set { _Answer = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"weddingTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string weddingTime 
		{
			get { return _weddingTime;}
			set { _weddingTime = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru lets an undefined number such as 2 deserialize as that raw value instead of
		/// failing.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"ANSWER", EnumPassthru = true)]
		public enum ANSWER
		{
			
			[ProtoBuf.ProtoEnum(Name=@"AGREE", Value=0)]
			AGREE = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"REFUSE", Value=1)]
			REFUSE = 1
			}
	
	#endregion
}
}
