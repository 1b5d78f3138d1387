/*
 * Protobuf-net message wrapping a repeated list of REINFORCE entries at tag 1, each encoded as its
 * own length-prefixed sub-message.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_REINFORCE_STATES")]
public class PKS_ZC_REINFORCE_STATES : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Created with the object and never replaced, so Reinforce is never null; an empty list
        /// sends no tag 1.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_REINFORCE> _Reinforce = new System.Collections.Generic.List<PKS_ZC_REINFORCE>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Reinforce", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REINFORCE> Reinforce
		{
			get { return _Reinforce; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
