/*
 * Carries a zone-entry reply as a protobuf-net contract: a RESULT code, the channel and total
 * channel count, a zone id and a nested PKS_ZC_CHAR_ALL_INFO record. All five members are marked
 * required, so protobuf-net writes each scalar even when it holds its default. Fields the contract
 * does not know are kept in the extension object and written back on serialization.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ENTER_ZONE")]
public class PKS_ZC_ENTER_ZONE : ProtoBuf.IExtensible
{
	#region Define
        private int _channel;
		private PKS_ZC_CHAR_ALL_INFO _myself;
		private PKS_ZC_ENTER_ZONE.RESULT _result;
		private int _totalchannel;
		private int _zoneID;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Field 1 is a plain varint, so channel = 3 is sent as tag byte 0x08 followed by 0x03.
		/// TwosComplement does not zigzag-encode, so any negative value takes ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"channel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int channel 
		{
			get { return _channel;}
			set { _channel = value;}
		}
			
		/// <summary>
		/// The nested record is written as length-delimited field 2 (tag byte 0x12), with its own
		/// serialized fields after the length.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"myself", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHAR_ALL_INFO myself 
		{
			get { return _myself;}
			set { _myself = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_ZC_ENTER_ZONE.RESULT result 
		{
			get { return _result;}
			set { _result = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"totalchannel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int totalchannel 
		{
			get { return _totalchannel;}
			set { _totalchannel = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"zoneID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int zoneID 
		{
			get { return _zoneID;}
			set { _zoneID = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru lets a number outside SUCCESS to TICKET, such as 7, be read as a raw cast
		/// of RESULT instead of causing an error.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"FULLPC", Value=1)]
			FULLPC = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"LEVEL", Value=2)]
			LEVEL = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"TICKET", Value=3)]
			TICKET = 3
			}
	
	#endregion
}
}
