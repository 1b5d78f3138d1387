/*
 * Serializes a single fid integer as required protobuf field 1 through protobuf-net, and keeps any
 * fields it does not declare.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_JOIN_FAMILY")]
public class PKS_CZ_JOIN_FAMILY : ProtoBuf.IExtensible
{
	#region Define
        private int _fid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"fid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int fid 
		{
			get { return _fid;}
			set { _fid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// Passing createIfMissing as false returns null when no unknown fields have been stored.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
