/*
 * Protobuf-net message with a required int Number at tag 1 and a required int RewardId at tag 2.
 * Protobuf-net orders them on the wire by tag number, not by name.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_REWARD_ITEM")]
public class PKS_ZC_REWARD_ITEM : ProtoBuf.IExtensible
{
	#region Define
        private int _Number;
		private int _RewardId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Both members are written even at 0, so a Number of 0 is sent explicitly.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Number", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Number 
		{
			get { return _Number;}
			set { _Number = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RewardId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int RewardId 
		{
			get { return _RewardId;}
			set { _RewardId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
