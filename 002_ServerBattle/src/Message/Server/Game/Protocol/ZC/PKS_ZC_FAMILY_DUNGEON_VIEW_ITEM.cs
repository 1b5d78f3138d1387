/*
 * Declares a protobuf-net record of four required fields: an int, a ulong, a string and another
 * int. It is the element type of both lists in PKS_ZC_FAMILY_DUNGEON_VIEW.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_DUNGEON_VIEW_ITEM")]
public class PKS_ZC_FAMILY_DUNGEON_VIEW_ITEM : ProtoBuf.IExtensible
{
	#region Define
        private int _camp;
		private ulong _damage;
		private string _name;
		private int _uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"camp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int camp 
		{
			get { return _camp;}
			set { _camp = value;}
		}
			
		/// <summary>
		/// The damage field is an unsigned varint. The value 128 needs two bytes, 0x80 0x01,
		/// because each byte carries only seven value bits.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"damage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong damage 
		{
			get { return _damage;}
			set { _damage = value;}
		}
			
		/// <summary>
		/// The name field is length-prefixed UTF-8, so its byte count, not its character count,
		/// sets the prefix.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name 
		{
			get { return _name;}
			set { _name = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
