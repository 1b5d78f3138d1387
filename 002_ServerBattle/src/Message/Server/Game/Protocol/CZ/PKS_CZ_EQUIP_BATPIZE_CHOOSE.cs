/*
 * Three required varint fields: a 64-bit item id at tag 1, a grade at tag 2, and num at tag 3.
 * Defaults are still written, and unknown fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_EQUIP_BATPIZE_CHOOSE")]
public class PKS_CZ_EQUIP_BATPIZE_CHOOSE : ProtoBuf.IExtensible
{
	#region Define
        private ulong _ItemUid;
		private int _grade;
		private int _num;
	#endregion
		

	#region Property
			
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
		/// The tag 3 key byte is 18, so a num of 2 serializes as 18 02.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int num 
		{
			get { return _num;}
			set { _num = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
