/*
 * Declares a protobuf-net message holding a repeated list of PKS_ZC_FAMILY_SINGLE_DAMAGE entries
 * and one more entry of that type under a separate tag.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_DUNGEON_SINGLE_DAMAGE_LIST")]
public class PKS_ZC_FAMILY_DUNGEON_SINGLE_DAMAGE_LIST : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_FAMILY_SINGLE_DAMAGE> _Infos = new System.Collections.Generic.List<PKS_ZC_FAMILY_SINGLE_DAMAGE>();
		/// <summary>
		/// Myself sits apart from Infos under tag 2, so the same record type can travel both inside
		/// the list and alone. Nothing here links it to any list entry.
		/// </summary>
		private PKS_ZC_FAMILY_SINGLE_DAMAGE _Myself;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Infos", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_FAMILY_SINGLE_DAMAGE> Infos
		{
			get { return _Infos; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Myself", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_FAMILY_SINGLE_DAMAGE Myself 
		{
			get { return _Myself;}
			set { _Myself = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
