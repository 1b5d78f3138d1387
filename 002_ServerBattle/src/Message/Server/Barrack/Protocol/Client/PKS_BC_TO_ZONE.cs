/*
 * Carries a line number, an ip and port, a RESULT code and a tempmima string as a protobuf-net
 * message with all five fields required. Unknown fields are kept in extensionObject, and RESULT
 * numbers that are not defined pass through as raw values.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_BC_TO_ZONE")]
public class PKS_BC_TO_ZONE : ProtoBuf.IExtensible
{
	#region Define
        private int _currentlinenum;
		private string _ip;
		private int _port;
		/// <summary>
		/// Defaults to SUCCESS (0) when not assigned.
		/// </summary>
		private PKS_BC_TO_ZONE.RESULT _result;
		private string _tempmima;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currentlinenum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currentlinenum 
		{
			get { return _currentlinenum;}
			set { _currentlinenum = value;}
		}
			
		/// <summary>
		/// String field 2 is length-delimited UTF-8: the key byte 12 (hex), then the byte length,
		/// then the text.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ip", DataFormat = ProtoBuf.DataFormat.Default)]
		public string ip 
		{
			get { return _ip;}
			set { _ip = value;}
		}
			
		/// <summary>
		/// port is held as a plain int and written as a varint; for example, 8080 encodes as 18 90
		/// 3F.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"port", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int port 
		{
			get { return _port;}
			set { _port = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_BC_TO_ZONE.RESULT result 
		{
			get { return _result;}
			set { _result = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"tempmima", DataFormat = ProtoBuf.DataFormat.Default)]
		public string tempmima 
		{
			get { return _tempmima;}
			set { _tempmima = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// Values 0 to 4 are named. The numbers, not the names, go on the wire, so renumbering a
		/// member breaks peers that decode with the current numbers.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"RESULT", EnumPassthru = true)]
		public enum RESULT
		{
			
			[ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
			SUCCESS = 0,

			
			[ProtoBuf.ProtoEnum(Name=@"WAIT", Value=1)]
			WAIT = 1,

			
			[ProtoBuf.ProtoEnum(Name=@"ALREADY_LOGIN", Value=2)]
			ALREADY_LOGIN = 2,

			
			[ProtoBuf.ProtoEnum(Name=@"SERVER_CLOSE", Value=3)]
			SERVER_CLOSE = 3,

			
			[ProtoBuf.ProtoEnum(Name=@"FULL", Value=4)]
			FULL = 4
			}
	
	#endregion
}
}
