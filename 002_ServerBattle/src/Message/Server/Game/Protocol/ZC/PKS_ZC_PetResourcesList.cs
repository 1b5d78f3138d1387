/*
 * Wraps many PKS_ZC_PetResource messages as repeated field 1, so each ResourceInfo entry sits two
 * nesting levels below this message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_PetResourcesList")]
public class PKS_ZC_PetResourcesList : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_PetResource> _ResourcesList = new System.Collections.Generic.List<PKS_ZC_PetResource>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// Each element is length-prefixed on its own. An empty ResourcesList makes an empty
		/// message body.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"ResourcesList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_PetResource> ResourcesList
		{
			get { return _ResourcesList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
