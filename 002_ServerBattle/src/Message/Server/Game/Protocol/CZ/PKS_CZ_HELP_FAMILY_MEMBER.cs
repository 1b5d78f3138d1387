/*
 * Protobuf-net contract carrying two required ints (channel, mapId) and two required floats (posX,
 * posY) as fields 1 to 4, with unknown fields kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_HELP_FAMILY_MEMBER")]
public class PKS_CZ_HELP_FAMILY_MEMBER : ProtoBuf.IExtensible
{
	#region Define
        private int _channel;
		private int _mapId;
		private float _posX;
		private float _posY;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Both int fields use plain varints, so negative values cost ten bytes each.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"channel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int channel 
		{
			get { return _channel;}
			set { _channel = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mapId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int mapId 
		{
			get { return _mapId;}
			set { _mapId = value;}
		}
			
		/// <summary>
		/// FixedSize writes each float as four little-endian bytes regardless of value, and
		/// IsRequired means 0.0 is still written, so all four fields are always emitted.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"posX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float posX 
		{
			get { return _posX;}
			set { _posX = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"posY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float posY 
		{
			get { return _posY;}
			set { _posY = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
