/*
 * Defines the protobuf-net contract for PKS_ZC_HEART_LIST, which pairs a repeated list of
 * FRIEND_SIMPLE_INFO under tag 1 with required receiveCnt and sendCnt integers under tags 2 and 3.
 * The list has a getter only, so deserialization fills the existing instance. The two counts are
 * separate fields and are not derived from the list's length.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_HEART_LIST")]
public class PKS_ZC_HEART_LIST : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Readonly and created at construction, so list is never null. Entries read from the wire
        /// are appended to it.
        /// </summary>
        private readonly System.Collections.Generic.List<FRIEND_SIMPLE_INFO> _list = new System.Collections.Generic.List<FRIEND_SIMPLE_INFO>();
		private int _receiveCnt;
		private int _sendCnt;
	#endregion
		

	#region Property
			
		/// <summary>
		/// This repeated field is not packed: each FRIEND_SIMPLE_INFO is written as its own
		/// length-delimited tag-1 entry.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<FRIEND_SIMPLE_INFO> list
		{
			get { return _list; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"receiveCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int receiveCnt 
		{
			get { return _receiveCnt;}
			set { _receiveCnt = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"sendCnt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int sendCnt 
		{
			get { return _sendCnt;}
			set { _sendCnt = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
