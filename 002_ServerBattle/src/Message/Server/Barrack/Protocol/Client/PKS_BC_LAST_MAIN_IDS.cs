/*
 * Carries a list of int ids as repeated protobuf field 1. The property has no setter, so
 * deserialization appends into the list created here.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_BC_LAST_MAIN_IDS")]
public class PKS_BC_LAST_MAIN_IDS : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<int> _lastMainIds = new System.Collections.Generic.List<int>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// The field is not packed, so each id gets its own 08 key byte, and an empty list writes
		/// nothing.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"lastMainIds", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> lastMainIds
		{
			get { return _lastMainIds; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
