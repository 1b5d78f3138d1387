/*
 * Holds an hp value, its max_hp and the instance_id they belong to, serialized by protobuf-net as
 * three required varint fields. The same type is the element of hplist in the HP/EP message and of
 * the list in the HP broadcast.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CHARACTER_HP")]
public class PKS_ZC_CHARACTER_HP : ProtoBuf.IExtensible
{
	#region Define
        private int _hp;
		private int _instance_id;
		private int _max_hp;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int hp 
		{
			get { return _hp;}
			set { _hp = value;}
		}
			
		/// <summary>
		/// Tag 2 with wire type 0 gives the key byte (2&lt;&lt;3)|0 = 0x10 before the varint.
		/// Changing the tag breaks decoding by any peer that still uses the old number.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"instance_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int instance_id 
		{
			get { return _instance_id;}
			set { _instance_id = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"max_hp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int max_hp 
		{
			get { return _max_hp;}
			set { _max_hp = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
