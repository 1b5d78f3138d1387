/*
 * Associates one instance_id with a repeated list of property entries. protobuf-net writes them as
 * a required varint at tag 1 and repeated sub-messages at tag 2, and the type is embedded as the
 * stat field of the all-info message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHARACTER_STAT")]
public class PKS_ZC_CHARACTER_STAT : ProtoBuf.IExtensible
{
	#region Define
        private int _instance_id;
		private readonly System.Collections.Generic.List<PKS_ZC_PROPERTY> _property_list = new System.Collections.Generic.List<PKS_ZC_PROPERTY>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		/// <summary>
		/// The list is readonly and has only a getter, so decoding appends to the list created
		/// here.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"property_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_PROPERTY> property_list
		{
			get { return _property_list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
