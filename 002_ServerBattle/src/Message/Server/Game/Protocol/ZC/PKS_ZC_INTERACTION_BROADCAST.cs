/*
 * Defines the protobuf-net contract for PKS_ZC_INTERACTION_BROADCAST, which wraps one required
 * PKS_ZC_INTERACTION under tag 1. The inner message's five fields are serialized through its own
 * contract.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_INTERACTION_BROADCAST")]
public class PKS_ZC_INTERACTION_BROADCAST : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_INTERACTION _interaction;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The nested interaction is written as a length-delimited sub-message under tag 1.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"interaction", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_INTERACTION interaction 
		{
			get { return _interaction;}
			set { _interaction = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
