/*
 * Protobuf-net message carrying a single required int, instanceId, as field 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_NEW_INSTANCE_ID")]
public class PKS_ZC_NEW_INSTANCE_ID : ProtoBuf.IExtensible
{
	#region Define
        private int _instanceId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// TwosComplement writes a plain varint. A negative id takes ten bytes on the wire, while
		/// small positive ids take one or two.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instanceId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instanceId 
		{
			get { return _instanceId;}
			set { _instanceId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
