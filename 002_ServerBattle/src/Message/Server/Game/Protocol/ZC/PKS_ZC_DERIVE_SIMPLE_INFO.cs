/*
 * Defines a protobuf-net message that wraps a single required PKS_ZC_DERIVE_INFO as an embedded
 * message at tag 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DERIVE_SIMPLE_INFO")]
public class PKS_ZC_DERIVE_SIMPLE_INFO : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Starts null. The wrapper adds nothing but a length prefix around the inner message's own
        /// fields.
        /// </summary>
        private PKS_ZC_DERIVE_INFO _deriveInfo;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"deriveInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_DERIVE_INFO deriveInfo 
		{
			get { return _deriveInfo;}
			set { _deriveInfo = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
