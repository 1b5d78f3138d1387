/*
 * Protobuf-net message carrying one repeated field of ints, npcList, as field 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_NPC_DISAPPEAR")]
public class PKS_ZC_NPC_DISAPPEAR : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<int> _npcList = new System.Collections.Generic.List<int>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// No IsPacked is set, so each int is written with its own tag and varint. For example,
		/// three ids produce three tagged entries.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"npcList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> npcList
		{
			get { return _npcList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
