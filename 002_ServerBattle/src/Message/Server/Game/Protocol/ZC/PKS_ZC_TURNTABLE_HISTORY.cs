/*
 * Wire message pairing a Group number with a repeated list of turntable items; protobuf-net fills
 * and reads both properties, and unknown tags are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TURNTABLE_HISTORY")]
public class PKS_ZC_TURNTABLE_HISTORY : ProtoBuf.IExtensible
{
	#region Define
        private int _Group;
		/// <summary>
		/// Created once and never replaced, so Infos is never null; having no setter, protobuf-net
		/// adds decoded items to this list, and a message without tag 2 leaves it empty.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_TURNTABLE_ITEM> _Infos = new System.Collections.Generic.List<PKS_ZC_TURNTABLE_ITEM>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Group", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Group 
		{
			get { return _Group;}
			set { _Group = value;}
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"Infos", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_TURNTABLE_ITEM> Infos
		{
			get { return _Infos; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
