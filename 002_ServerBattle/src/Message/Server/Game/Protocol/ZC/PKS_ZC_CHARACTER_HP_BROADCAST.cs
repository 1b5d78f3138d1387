/*
 * Wraps a repeated list of HP records under protobuf-net field 1. The list is allocated at
 * construction, so a freshly built or decoded instance never has a null list.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHARACTER_HP_BROADCAST")]
public class PKS_ZC_CHARACTER_HP_BROADCAST : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_CHARACTER_HP> _list = new System.Collections.Generic.List<PKS_ZC_CHARACTER_HP>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// Each element is encoded as its own length-delimited entry with tag 1.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_CHARACTER_HP> list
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
