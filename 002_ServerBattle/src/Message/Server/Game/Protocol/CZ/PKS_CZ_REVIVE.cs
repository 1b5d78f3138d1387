/*
 * Carries a single integer named type as the required tag 1 of a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_REVIVE")]
public class PKS_CZ_REVIVE : ProtoBuf.IExtensible
{
	#region Define
        private int _type;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Only tag 1 appears on the wire, not the name; IsRequired means the value is sent even
		/// when it is 0, and a negative value costs ten bytes as a varint.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int type 
		{
			get { return _type;}
			set { _type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
