/*
 * Defines the protobuf-net contract for PKS_ZC_GET_REDPACKET_WALL, which carries a nested
 * PKS_ZC_REDPACKET_WALL as Info under tag 1 and a RESULT enum under tag 2. The nested message goes
 * through its own contract. Unrecognised fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GET_REDPACKET_WALL")]
public class PKS_ZC_GET_REDPACKET_WALL : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_REDPACKET_WALL _Info;
		private PKS_ZC_GET_REDPACKET_WALL.RESULT _Result;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Info is written as a length-delimited sub-message whose contents are defined by
		/// PKS_ZC_REDPACKET_WALL.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Info", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_REDPACKET_WALL Info 
		{
			get { return _Info;}
			set { _Info = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_GET_REDPACKET_WALL.RESULT Result 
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
		/// SUCCESS, with value 0, is the only named value and matches the default of _Result.
		/// EnumPassthru admits other numbers unchanged.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0
			}
	
	#endregion
}
}
