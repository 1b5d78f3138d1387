/*
 * Protobuf-net reply with a required int camp at tag 1 and a required nested FAMILY_SIMPLE_INFO
 * message at tag 2.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_SEARCH_FAMILY")]
public class PKS_ZC_SEARCH_FAMILY : ProtoBuf.IExtensible
{
	#region Define
        private int _camp;
		private PKS_ZC_FAMILY_SIMPLE_INFO _info;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"camp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int camp 
		{
			get { return _camp;}
			set { _camp = value;}
		}
			
		/// <summary>
		/// info is a reference that starts null, unlike camp, which starts at 0, and it is encoded
		/// as a length-prefixed sub-message.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"info", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_FAMILY_SIMPLE_INFO info 
		{
			get { return _info;}
			set { _info = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
