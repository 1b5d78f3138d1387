/*
 * Defines a protobuf-net message carrying a repeated list of 64-bit unsigned ids under field 1.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_CARD_REMOVE")]
public class PKS_ZC_CARD_REMOVE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Never null and starts empty. Since IsPacked is not set, each id is written as its own
        /// tagged varint entry.
        /// </summary>
        private readonly System.Collections.Generic.List<ulong> _card_uid_list = new System.Collections.Generic.List<ulong>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"card_uid_list", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<ulong> card_uid_list
		{
			get { return _card_uid_list; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
