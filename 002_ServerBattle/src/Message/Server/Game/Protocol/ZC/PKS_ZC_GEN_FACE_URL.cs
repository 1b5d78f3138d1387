/*
 * Carries a single required string, faceUrl, under tag 1 as a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GEN_FACE_URL")]
public class PKS_ZC_GEN_FACE_URL : ProtoBuf.IExtensible
{
	#region Define
        private string _faceUrl;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Only a string is carried, and nothing here checks its format or length before it is
		/// written as length-prefixed UTF-8.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"faceUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string faceUrl 
		{
			get { return _faceUrl;}
			set { _faceUrl = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
