/*
 * Carries one required int, char_uid, as protobuf field 1 in plain varint form, with unknown
 * fields kept in extensionObject.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CB_DELETE_CHARACTER")]
public class PKS_CB_DELETE_CHARACTER : ProtoBuf.IExtensible
{
	#region Define
        private int _char_uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Because the field is required, a uid of 0 is still written, as 08 00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"char_uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int char_uid 
		{
			get { return _char_uid;}
			set { _char_uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
