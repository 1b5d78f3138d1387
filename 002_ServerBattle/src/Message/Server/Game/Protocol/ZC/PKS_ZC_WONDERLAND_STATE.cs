/*
 * Carries a protobuf-net reply made of four required integer or string fields and a repeated field
 * of PKS_ZC_WONDERLAND_STAGE messages. Each stage nests its own list of PKS_ZC_WONDERLAND_INFO, so
 * one message holds a two-level tree. Unknown fields met while reading are held in the extension
 * object.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_WONDERLAND_STATE")]
public class PKS_ZC_WONDERLAND_STATE : ProtoBuf.IExtensible
{
	#region Define
        private int _ChallengeCount;
		private string _MonsterState;
		private int _RedemptionNumber;
		private int _RewardCount;
		/// <summary>
		/// Field 5 has no setter, so a read fills this same list; reading into a reused instance
		/// adds to the stages already there.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_WONDERLAND_STAGE> _Stages = new System.Collections.Generic.List<PKS_ZC_WONDERLAND_STAGE>();
	#endregion
		

	#region Property
			
		/// <summary>
		/// IsRequired makes the serializer write this field even when it is 0. TwosComplement
		/// encodes it as a plain varint, so a negative count takes ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ChallengeCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ChallengeCount 
		{
			get { return _ChallengeCount;}
			set { _ChallengeCount = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"MonsterState", DataFormat = ProtoBuf.DataFormat.Default)]
		public string MonsterState 
		{
			get { return _MonsterState;}
			set { _MonsterState = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"RedemptionNumber", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int RedemptionNumber 
		{
			get { return _RedemptionNumber;}
			set { _RedemptionNumber = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"RewardCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int RewardCount 
		{
			get { return _RewardCount;}
			set { _RewardCount = value;}
		}
			
		[ProtoBuf.ProtoMember(5, Name=@"Stages", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_WONDERLAND_STAGE> Stages
		{
			get { return _Stages; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
