/*
 * Sends a repeated list of PKS_ZC_FAMILY_WAR_MEMBER_INFO entries under tag 1, with each element
 * encoded as its own tagged, length-prefixed sub-message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_WAR_MEMVER_LIST")]
public class PKS_ZC_FAMILY_WAR_MEMVER_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The list is never null, and an empty list serializes to zero bytes and decodes back to
        /// an empty list rather than to null.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_MEMBER_INFO> _list = new System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_MEMBER_INFO>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_WAR_MEMBER_INFO> list
		{
			get { return _list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
