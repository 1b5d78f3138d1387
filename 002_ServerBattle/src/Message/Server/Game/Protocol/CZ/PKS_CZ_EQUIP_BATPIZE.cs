/*
 * An item id as a 64-bit varint, a grade, and three lock flags at tags 3 to 5, all required. Bools
 * go out as a single varint byte of 0 or 1, so each flag is always present even when false.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_EQUIP_BATPIZE")]
public class PKS_CZ_EQUIP_BATPIZE : ProtoBuf.IExtensible
{
	#region Define
        private ulong _ItemUid;
		private int _grade;
		private bool _lockindex1;
		private bool _lockindex2;
		private bool _lockindex3;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Written as an unsigned varint, so large ids take up to ten bytes. For example an id of
		/// 300 becomes 08 AC 02.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ItemUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong ItemUid 
		{
			get { return _ItemUid;}
			set { _ItemUid = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"grade", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int grade 
		{
			get { return _grade;}
			set { _grade = value;}
		}
			
		/// <summary>
		/// lockindex1 set to true serializes as 18 01. The flags at tags 4 and 5 use key bytes 20
		/// and 28.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"lockindex1", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool lockindex1 
		{
			get { return _lockindex1;}
			set { _lockindex1 = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lockindex2", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool lockindex2 
		{
			get { return _lockindex2;}
			set { _lockindex2 = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"lockindex3", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool lockindex3 
		{
			get { return _lockindex3;}
			set { _lockindex3 = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
