/*
 * Protobuf-net contract holding a required int Rank and a required Result code, numbered 1 and 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JJC_ENABLE")]
public class PKS_ZC_JJC_ENABLE : ProtoBuf.IExtensible
{
	#region Define
        private int _Rank;
		private PKS_ZC_JJC_ENABLE.Result _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Rank 
		{
			get { return _Rank;}
			set { _Rank = value;}
		}
			
		/// <summary>
		/// The field is named result, while its enum type is named Result; the wire name is
		/// "result".
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_JJC_ENABLE.Result result 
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
		/// Yes, value 0, is the only named value, so any other number read through EnumPassthru has
		/// no name.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"Result", EnumPassthru = true)]
		public enum Result
		{
			
			[ProtoBuf.ProtoEnum(Name=@"Yes", Value=0)]
			Yes = 0
			}
	
	#endregion
}
}
