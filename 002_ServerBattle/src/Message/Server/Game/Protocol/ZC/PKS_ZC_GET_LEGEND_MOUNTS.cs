/*
 * Reports the outcome of a legend-mount request as a single required RESULT enum, field 1, in a
 * protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GET_LEGEND_MOUNTS")]
public class PKS_ZC_GET_LEGEND_MOUNTS : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_GET_LEGEND_MOUNTS.RESULT _Result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// A new instance holds SUCCESS, since that is the enum's zero value.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_GET_LEGEND_MOUNTS.RESULT Result 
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
		/// The enum is declared as its own protobuf contract. Each ProtoEnum Value must equal the
		/// C# constant and the peer's number; for example, TIME_ERROR travels as 2.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT")]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,
			
			[ProtoBuf.ProtoEnum(Name=@"FAIL", Value=1)]
			FAIL = 1,
			
			[ProtoBuf.ProtoEnum(Name=@"TIME_ERROR", Value=2)]
			TIME_ERROR = 2
			}
	
	#endregion
}
}
