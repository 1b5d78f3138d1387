/*
 * Returns a RESULT enum, a name and a wedding time string as required fields 1 to 3. RESULT
 * defines SUCCESS, REFUSE, MATERIALNOTENOUGH and NOTATEAM as 0 to 3, and both strings are marked
 * IsRequired alongside the result.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_LOVER_GET_MARRIED_ANSWER")]
public class PKS_ZC_LOVER_GET_MARRIED_ANSWER : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT _Result;
		private string _name;
		private string _weddingTime;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"weddingTime", DataFormat = ProtoBuf.DataFormat.Default)]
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
		/// These values differ from the REQUSET enum: MATERIALNOTENOUGH is 2 here but 1 there. The
		/// two enums therefore cannot be converted into each other by number.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"REFUSE", Value=1)]
			REFUSE = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"MATERIALNOTENOUGH", Value=2)]
			MATERIALNOTENOUGH = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"NOTATEAM", Value=3)]
			NOTATEAM = 3
			}
	
	#endregion
}
}
