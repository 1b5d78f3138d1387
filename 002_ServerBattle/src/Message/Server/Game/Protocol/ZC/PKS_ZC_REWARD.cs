/*
 * Protobuf-net message with required ints OwnerId at tag 1 and TargetId at tag 4, and two repeated
 * int lists, RewardId and RewardNum, at tags 2 and 3.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_REWARD")]
public class PKS_ZC_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private int _OwnerId;
		/// <summary>
		/// The two lists are independent repeated fields. The type itself neither ties an entry in
		/// one to an entry in the other nor requires equal lengths.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _RewardId = new System.Collections.Generic.List<int>();
		private readonly System.Collections.Generic.List<int> _RewardNum = new System.Collections.Generic.List<int>();
		private int _TargetId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"OwnerId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int OwnerId 
		{
			get { return _OwnerId;}
			set { _OwnerId = value;}
		}
			
		/// <summary>
		/// Without IsPacked, each int is written as its own tag-and-varint pair; for example, three
		/// ids cost three tags plus their values.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"RewardId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> RewardId
		{
			get { return _RewardId; }
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"RewardNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> RewardNum
		{
			get { return _RewardNum; }
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"TargetId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TargetId 
		{
			get { return _TargetId;}
			set { _TargetId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
