/*
 * Protobuf-net contract holding one required 64-bit unsigned item_uid at field 1, with unknown
 * fields kept by the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ITEM_CALLREINFORCE")]
public class PKS_CZ_ITEM_CALLREINFORCE : ProtoBuf.IExtensible
{
	#region Define
        private ulong _item_uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// For ulong, TwosComplement is a plain varint: values below 128 take one byte, and the
		/// largest values take ten.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"item_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong item_uid 
		{
			get { return _item_uid;}
			set { _item_uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
