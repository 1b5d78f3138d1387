/*
 * Sends a TotemId and a Num as required protobuf-net varint fields, with Num at tag 1 and TotemId
 * at tag 2. Unknown fields are kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TOTEM_CHARGED")]
public class PKS_ZC_TOTEM_CHARGED : ProtoBuf.IExtensible
{
	#region Define
        private int _Num;
		private int _TotemId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Both fields are always written; for example, Num 3 with TotemId 12 encodes as 08 03 10
		/// 0C.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Num 
		{
			get { return _Num;}
			set { _Num = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"TotemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TotemId 
		{
			get { return _TotemId;}
			set { _TotemId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
