/*
 * Wraps one required InstanceId integer in a protobuf-net message, encoded as a varint under field
 * 1.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_OPEN_TAVERN_BOX")]
public class PKS_CZ_OPEN_TAVERN_BOX : ProtoBuf.IExtensible
{
	#region Define
        private int _InstanceId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Values from 0 to 127 take one byte after the key, so InstanceId = 100 encodes as 08 64.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"InstanceId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int InstanceId 
		{
			get { return _InstanceId;}
			set { _InstanceId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
