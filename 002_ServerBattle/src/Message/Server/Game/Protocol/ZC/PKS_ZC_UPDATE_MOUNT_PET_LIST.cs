/*
 * Wraps a repeated list of PKS_ZC_MOUNT_PET sub-messages under field 2 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_UPDATE_MOUNT_PET_LIST")]
public class PKS_ZC_UPDATE_MOUNT_PET_LIST : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_MOUNT_PET> _Pets = new System.Collections.Generic.List<PKS_ZC_MOUNT_PET>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// Each element is written as a separate length-prefixed field-2 entry. The list is created
		/// once and only its contents change, so the property never returns null.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"Pets", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_MOUNT_PET> Pets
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
