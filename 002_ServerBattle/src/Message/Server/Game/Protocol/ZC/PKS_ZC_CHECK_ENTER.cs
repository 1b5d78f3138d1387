/*
 * Defines a protobuf-net message of three required integer-encoded fields, Rank, Result and Time,
 * where Result is typed by the nested RESULT enum.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHECK_ENTER")]
public class PKS_ZC_CHECK_ENTER : ProtoBuf.IExtensible
{
	#region Define
        private int _Rank;
		private PKS_ZC_CHECK_ENTER.RESULT _Result;
		private int _Time;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired makes protobuf-net write the field even when it holds 0, so the receiver
		/// always sees all three tags.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Rank 
		{
			get { return _Rank;}
			set { _Rank = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_CHECK_ENTER.RESULT Result 
		{
			get { return _Result;}
			set { _Result = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Time 
		{
			get { return _Time;}
			set { _Time = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru lets wire values outside this one-member enum come through as raw numbers.
		/// For example, 3 reads as (RESULT)3 instead of failing.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"NO_JJC", Value=0)]
			NO_JJC = 0
			}
	
	#endregion
}
}
