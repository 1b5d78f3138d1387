/*
 * Carries a repeated collection of simple character records under protobuf-net field 1. The list
 * is created once with the object and filled in place, so encoders and decoders share that one
 * instance.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHARACTER_ENTERList")]
public class PKS_ZC_CHARACTER_ENTERList : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_CHAR_SIMPLE_INFO> _character_list = new System.Collections.Generic.List<PKS_ZC_CHAR_SIMPLE_INFO>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"character_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_CHAR_SIMPLE_INFO> character_list
		{
			// There is no setter, so protobuf-net appends decoded items to this existing list. An
			// empty list writes no bytes at all.
			get { return _character_list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
