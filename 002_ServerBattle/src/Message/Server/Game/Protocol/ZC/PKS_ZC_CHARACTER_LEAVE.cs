/*
 * Carries a repeated list of integer instance ids under protobuf-net field 1. The list is
 * allocated with the object and filled in place.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHARACTER_LEAVE")]
public class PKS_ZC_CHARACTER_LEAVE : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<int> _instance_id_list = new System.Collections.Generic.List<int>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// The list is not packed, so each id is written with its own key byte 0x08 followed by its
		/// varint. Duplicates are kept as they are.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"instance_id_list", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> instance_id_list
		{
			get { return _instance_id_list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
