/*
 * Defines a protobuf-net contract with one required int, camp, on tag 1, plus an extension store
 * for any other tags.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_FAMILY_RANK")]
public class PKS_CZ_FAMILY_RANK : ProtoBuf.IExtensible
{
	#region Define
        private int _camp;
	#endregion
		

	#region Property
			
		/// <summary>
		/// camp is written as a plain varint after key 0x08. A value of 1 becomes 0x08 0x01, and
		/// negative values take ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"camp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int camp 
		{
			get { return _camp;}
			set { _camp = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
