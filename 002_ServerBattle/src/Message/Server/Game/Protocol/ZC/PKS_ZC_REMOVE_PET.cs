/*
 * Lists pet uids as a repeated ulong field in a protobuf-net message.
 */
using System;
using System.Collections.Generic;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_REMOVE_PET")]
public class PKS_ZC_REMOVE_PET : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<ulong> _PetUids = new System.Collections.Generic.List<ulong>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// For ulong, TwosComplement gives the plain uint64 varint. The getter-only list is filled
		/// in place, and an empty list writes no bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"PetUids", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<ulong> PetUids
		{
			get { return _PetUids; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
