/*
 * Sends two required ints through protobuf-net, gate_id in field 1 and zone_id in field 2, and
 * keeps unknown fields aside.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_MOVE_ZONE")]
public class PKS_CZ_MOVE_ZONE : ProtoBuf.IExtensible
{
	#region Define
        private int _gate_id;
		private int _zone_id;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gate_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int gate_id 
		{
			get { return _gate_id;}
			set { _gate_id = value;}
		}
			
		/// <summary>
		/// gate_id 3 with zone_id 12 encodes as 0x08 0x03 0x10 0x0C; both are written even when 0.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"zone_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int zone_id 
		{
			get { return _zone_id;}
			set { _zone_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
