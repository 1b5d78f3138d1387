/*
 * Defines the protobuf-net contract for PKS_ZC_INTERACTION_UIOPEN, which carries a single required
 * integer id under tag 1. Unrecognised fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_INTERACTION_UIOPEN")]
public class PKS_ZC_INTERACTION_UIOPEN : ProtoBuf.IExtensible
{
	#region Define
        private int _id;
	#endregion
		

	#region Property
			
		/// <summary>
		/// id is written even when 0, encoded as a plain varint.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int id 
		{
			get { return _id;}
			set { _id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
