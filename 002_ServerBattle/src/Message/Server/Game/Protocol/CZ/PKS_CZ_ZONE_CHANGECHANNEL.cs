/*
 * Carries a single channel number as the required field of a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ZONE_CHANGECHANNEL")]
public class PKS_CZ_ZONE_CHANGECHANNEL : ProtoBuf.IExtensible
{
	#region Define
        private int _channel;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Encoded as a tag 1 varint even when 0; a channel of 2 becomes the two bytes 0x08 0x02.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"channel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int channel 
		{
			get { return _channel;}
			set { _channel = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
