/*
 * Sends a list of integer uids as repeated field 1 of a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_SAVE_FAMILY_WAR_MEMBER")]
public class PKS_CZ_SAVE_FAMILY_WAR_MEMBER : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Readonly and pre-created, so the list is never null; protobuf-net fills it in place
        /// through the getter because the property has no setter.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _Uids = new System.Collections.Generic.List<int>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// Not packed, so each uid goes out as its own tag-plus-varint pair; an empty list writes
		/// nothing.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"Uids", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> Uids
		{
			get { return _Uids; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
