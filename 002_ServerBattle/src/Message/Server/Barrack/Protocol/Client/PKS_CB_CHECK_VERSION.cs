/*
 * Carries one required string, Version, as protobuf field 1 in length-delimited UTF-8 form, with
 * unknown fields kept in extensionObject.
 */
using System;
namespace Message.Server.Barrack.Protocol.Client{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CB_CHECK_VERSION")]
public class PKS_CB_CHECK_VERSION : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Null until set, since no default value is assigned here.
        /// </summary>
        private string _Version;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Version", DataFormat = ProtoBuf.DataFormat.Default)]
		public string Version 
		{
			get { return _Version;}
			set { _Version = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
