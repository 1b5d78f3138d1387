/*
 * Sends two required ints through protobuf-net, channel as field 1 and mapId as field 2, and keeps
 * any undeclared fields for round tripping.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_MAP_LOADING_DONE")]
public class PKS_CZ_MAP_LOADING_DONE : ProtoBuf.IExtensible
{
	#region Define
        private int _channel;
		private int _mapId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Written even when 0, since the member is required.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"channel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int channel 
		{
			get { return _channel;}
			set { _channel = value;}
		}
			
		/// <summary>
		/// With channel 1 and mapId 10, the message body is 0x08 0x01 0x10 0x0A.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mapId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int mapId 
		{
			get { return _mapId;}
			set { _mapId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
