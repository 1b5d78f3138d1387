/*
 * Carries one required string, CodeString, as protobuf field 1 in length-delimited UTF-8 form;
 * unknown fields are kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_ACTIVATION_CODE")]
public class PKS_CZ_ACTIVATION_CODE : ProtoBuf.IExtensible
{
	#region Define
        private string _CodeString;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The length prefix counts UTF-8 bytes rather than characters; a code of "A1" encodes as
		/// 0A 02 41 31.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CodeString", DataFormat = ProtoBuf.DataFormat.Default)]
		public string CodeString 
		{
			get { return _CodeString;}
			set { _CodeString = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
