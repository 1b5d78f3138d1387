/*
 * A protobuf-net message carrying one required destUid integer under field 1.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_PVP_CHALLENGE")]
public class PKS_CZ_PVP_CHALLENGE : ProtoBuf.IExtensible
{
	#region Define
        private int _destUid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// destUid is a signed 32-bit int, so destUid = 42 encodes as 08 2A and a negative value
		/// takes ten bytes after the key.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"destUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int destUid 
		{
			get { return _destUid;}
			set { _destUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
