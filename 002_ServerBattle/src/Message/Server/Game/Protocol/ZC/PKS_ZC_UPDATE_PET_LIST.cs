/*
 * Wraps a repeated list of PKS_ZC_PET sub-messages, numbered 2 on the wire, in a protobuf-net
 * message.
 */
using System;
using System.Collections.Generic;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_UPDATE_PET_LIST")]
public class PKS_ZC_UPDATE_PET_LIST : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_PET> _Pets = new System.Collections.Generic.List<PKS_ZC_PET>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// The property is getter-only over a readonly list, so callers add pets rather than assign
		/// a new list. Deserializing into a reused instance appends to the existing entries.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"Pets", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_PET> Pets
		{
			get { return _Pets; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
