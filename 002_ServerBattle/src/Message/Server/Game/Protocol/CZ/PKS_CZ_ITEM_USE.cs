/*
 * Protobuf-net contract carrying required Num (int, field 1), Uid (ulong, field 2) and UseType
 * (int, field 3), with unknown fields kept by the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ITEM_USE")]
public class PKS_CZ_ITEM_USE : ProtoBuf.IExtensible
{
	#region Define
        private int _Num;
		private ulong _Uid;
		private int _UseType;
	#endregion
		

	#region Property
			
		/// <summary>
		/// All three are required, so every encoding includes all three tags, even for zero values.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Num 
		{
			get { return _Num;}
			set { _Num = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong Uid 
		{
			get { return _Uid;}
			set { _Uid = value;}
		}
			
		/// <summary>
		/// A UseType of 1 appears as 0x18 0x01 after the other two fields.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"UseType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int UseType 
		{
			get { return _UseType;}
			set { _UseType = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
