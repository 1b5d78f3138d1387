/*
 * Pairs a required uid integer with a repeated uidList of integers in a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_STRANGER_LIST")]
public class PKS_CZ_STRANGER_LIST : ProtoBuf.IExtensible
{
	#region Define
        private int _uid;
		/// <summary>
		/// Created once and never replaced; protobuf-net appends decoded elements through the
		/// getter-only property, so an instance reused for deserialization keeps its earlier items.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _uidList = new System.Collections.Generic.List<int>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
			
		/// <summary>
		/// Unpacked repeated field: each entry is written with its own tag 2 key and varint, and an
		/// empty list contributes no bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"uidList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> uidList
		{
			get { return _uidList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
