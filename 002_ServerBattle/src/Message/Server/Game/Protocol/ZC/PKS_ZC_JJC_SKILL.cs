/*
 * Lists integer skill identifiers in repeated field 1, each int varint-encoded with
 * TwosComplement. The readonly list is never null, so an empty Skills list simply omits the field.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_JJC_SKILL")]
public class PKS_ZC_JJC_SKILL : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<int> _Skills = new System.Collections.Generic.List<int>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Skills", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> Skills
		{
			get { return _Skills; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
