/*
 * Carries one required int, TypeId, as protobuf field 1 in plain varint form; unknown fields are
 * kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ACTIVATE_MOUNTS")]
public class PKS_CZ_ACTIVATE_MOUNTS : ProtoBuf.IExtensible
{
	#region Define
        private int _TypeId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// TypeId 127 fits in one byte (08 7F), while 128 needs two (08 80 01).
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"TypeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TypeId 
		{
			get { return _TypeId;}
			set { _TypeId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
