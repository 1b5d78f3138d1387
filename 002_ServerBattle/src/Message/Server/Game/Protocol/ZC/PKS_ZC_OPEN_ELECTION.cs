/*
 * Protobuf-net message wrapping one repeated field of PKS_ZC_CAMP_CANDIDATES sub-messages,
 * Candidates, as field 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_OPEN_ELECTION")]
public class PKS_ZC_OPEN_ELECTION : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Readonly and created at construction, so callers fill it with Add. Decoding into an
        /// existing instance appends to whatever the list already holds.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_CAMP_CANDIDATES> _Candidates = new System.Collections.Generic.List<PKS_ZC_CAMP_CANDIDATES>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Candidates", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_CAMP_CANDIDATES> Candidates
		{
			get { return _Candidates; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
