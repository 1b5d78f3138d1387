/*
 * Pairs a required instance_id integer with a required is_apc flag in one protobuf-net message;
 * both properties are plain backing-field accessors with no checks.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_PC_EQUIP_INFO")]
public class PKS_CZ_PC_EQUIP_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _instance_id;
		private bool _is_apc;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Any int is accepted, including zero and negatives, and field 1 is written for each of
		/// them.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		/// <summary>
		/// is_apc true encodes as 10 01 after the field-1 pair.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_apc", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool is_apc 
		{
			get { return _is_apc;}
			set { _is_apc = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
