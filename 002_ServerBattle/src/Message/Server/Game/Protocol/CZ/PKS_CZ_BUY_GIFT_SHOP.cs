/*
 * A protobuf-net message carrying one required integer, Id, under tag 1. Undeclared fields are
 * retained via the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_BUY_GIFT_SHOP")]
public class PKS_CZ_BUY_GIFT_SHOP : ProtoBuf.IExtensible
{
	#region Define
        private int _Id;
	#endregion
		

	#region Property
			
		/// <summary>
		/// This field is encoded as a varint and always written. For example, an Id of 5 costs one
		/// byte plus the tag.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Id 
		{
			get { return _Id;}
			set { _Id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
