/*
 * Protobuf-net contract with one required int, index, at field 1, and an extension slot for fields
 * this class does not declare.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_GET_REDPACKET_WALL")]
public class PKS_CZ_GET_REDPACKET_WALL : ProtoBuf.IExtensible
{
	#region Define
        private int _index;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Encoded as a varint without zigzag, so index 300 takes two bytes and -1 takes ten.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int index 
		{
			get { return _index;}
			set { _index = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
