/*
 * Two required int fields, instanceId at tag 1 and type at tag 2, both plain varints. An
 * instanceId of 0 is therefore still sent as 08 00 rather than skipped.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_COLLECT_ITEM")]
public class PKS_CZ_COLLECT_ITEM : ProtoBuf.IExtensible
{
	#region Define
        private int _instanceId;
		private int _type;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instanceId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instanceId 
		{
			get { return _instanceId;}
			set { _instanceId = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int type 
		{
			get { return _type;}
			set { _type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Holds fields that the contract does not know; protobuf-net creates it lazily, only when
		/// it asks with createIfMissing true.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
