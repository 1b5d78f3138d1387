/*
 * Defines the protobuf-net contract for PKS_ZC_ITEM, which carries seven required fields under
 * tags 1 to 7. These are a nested PKS_ZC_ITEM_STRENGTHEN sub-message followed by equip_index,
 * owner_uid, pileNum, type_id, a 64-bit unsigned uid and generateTime. Every field is written even
 * when zero. Unrecognised fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ITEM")]
public class PKS_ZC_ITEM : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_ITEM_STRENGTHEN _Strengthen;
		private int _equip_index;
		private int _owner_uid;
		private int _pileNum;
		private int _type_id;
		private ulong _uid;
		private int _generateTime;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Strengthen is serialized as a length-delimited sub-message through
		/// PKS_ZC_ITEM_STRENGTHEN's own contract.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Strengthen", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_ITEM_STRENGTHEN Strengthen 
		{
			get { return _Strengthen;}
			set { _Strengthen = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"equip_index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int equip_index 
		{
			get { return _equip_index;}
			set { _equip_index = value;}
		}
			
		/// <summary>
		/// owner_uid is an int, unlike the ulong uid below, so it cannot hold values above
		/// int.MaxValue (2147483647).
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"owner_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int owner_uid 
		{
			get { return _owner_uid;}
			set { _owner_uid = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pileNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int pileNum 
		{
			get { return _pileNum;}
			set { _pileNum = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int type_id 
		{
			get { return _type_id;}
			set { _type_id = value;}
		}
			
		/// <summary>
		/// uid is a ulong written as a varint, so small ids stay short. A value at or above 2^63,
		/// for example, takes ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
			
		/// <summary>
		/// generateTime is a plain int varint, with the same 32-bit signed range as the other int
		/// fields.
		/// </summary>
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"generateTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int generateTime 
		{
			get { return _generateTime;}
			set { _generateTime = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
