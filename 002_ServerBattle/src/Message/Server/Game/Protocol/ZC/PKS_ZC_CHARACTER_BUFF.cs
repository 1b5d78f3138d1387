/*
 * Defines a protobuf-net message with a repeated list of PKS_ZC_BUFF entries in field 1 and a
 * required integer instance id in field 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHARACTER_BUFF")]
public class PKS_ZC_CHARACTER_BUFF : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Readonly and created here, so buff_list is never null. It is filled by adding items,
        /// never by swapping the list, and an absent field 1 leaves it empty.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_BUFF> _buff_list = new System.Collections.Generic.List<PKS_ZC_BUFF>();
		private int _instance_id;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"buff_list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_BUFF> buff_list
		{
			get { return _buff_list; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
