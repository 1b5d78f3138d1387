/*
 * Wraps one required instanceID integer in a protobuf-net message, encoded as a varint under field
 * 1.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_QUEST_PLAY_WRAP")]
public class PKS_CZ_QUEST_PLAY_WRAP : ProtoBuf.IExtensible
{
	#region Define
        private int _instanceID;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Both accessors pass the value straight through, so instanceID = 200 encodes as 08 C8 01.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instanceID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instanceID 
		{
			get { return _instanceID;}
			set { _instanceID = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
