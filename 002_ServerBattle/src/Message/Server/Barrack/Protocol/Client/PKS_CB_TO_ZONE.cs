/*
 * Carries one required int, character_uid, as protobuf field 1 in plain varint form; unknown
 * fields are kept in extensionObject.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CB_TO_ZONE")]
public class PKS_CB_TO_ZONE : ProtoBuf.IExtensible
{
	#region Define
        private int _character_uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// A uid of 300 encodes as 08 AC 02, since each varint byte holds seven bits of the value.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"character_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int character_uid 
		{
			get { return _character_uid;}
			set { _character_uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
