/*
 * Defines the protobuf-net contract for PKS_ZC_HAS_NEW_HEART, which carries one required boolean,
 * hasNew, under tag 1. Unrecognised fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_HAS_NEW_HEART")]
public class PKS_ZC_HAS_NEW_HEART : ProtoBuf.IExtensible
{
	#region Define
        private bool _hasNew;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The bool is written as a varint 0 or 1, and false is still sent because the field is
		/// required.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hasNew", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool hasNew 
		{
			get { return _hasNew;}
			set { _hasNew = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
