/*
 * Pairs an ep value with its maximum and an instance_id, encoded by protobuf-net as three required
 * varint fields. The same type is the element of the eplist collection in the combined HP/EP
 * message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHARACTER_EP")]
public class PKS_ZC_CHARACTER_EP : ProtoBuf.IExtensible
{
	#region Define
        private int _ep;
		private int _instance_id;
		private int _max_ep;
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired makes protobuf-net write the field even when it is 0. TwosComplement is a
		/// plain varint, so a negative value such as -1 takes ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ep", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ep 
		{
			get { return _ep;}
			set { _ep = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"max_ep", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int max_ep 
		{
			get { return _max_ep;}
			set { _max_ep = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
