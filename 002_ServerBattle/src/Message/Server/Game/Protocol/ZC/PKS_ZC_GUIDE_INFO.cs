/*
 * Defines the protobuf-net contract for PKS_ZC_GUIDE_INFO, which carries a single required GuideId
 * integer under tag 1. Unrecognised fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_GUIDE_INFO")]
public class PKS_ZC_GUIDE_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _GuideId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// GuideId is always written, including 0, as a plain varint.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"GuideId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int GuideId 
		{
			get { return _GuideId;}
			set { _GuideId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
