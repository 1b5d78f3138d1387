/*
 * Protobuf-net message contract carrying one bool as field 1, plus an extension store that keeps
 * unknown fields across a read and a re-write.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_GET_OFFLINE_REWARD")]
public class PKS_CZ_GET_OFFLINE_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private bool _free;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Because IsRequired is set, false is still written, so a reader always sees field 1.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"free", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool free 
		{
			get { return _free;}
			set { _free = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
