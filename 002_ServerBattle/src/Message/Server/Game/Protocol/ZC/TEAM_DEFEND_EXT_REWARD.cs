/*
 * Carries a protobuf-net result of three required integers and two repeated lists, one of
 * PKS_ZC_REWARD_ITEM and one of PKS_ZC_DAMAGE_RANK. The lists are created with the object and
 * exposed only through getters, so a reader fills them in place and callers add entries rather
 * than assign a new list. Each field is matched by its number, 1 to 5, not by the order of the
 * declarations.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"TEAM_DEFEND_EXT_REWARD")]
public class TEAM_DEFEND_EXT_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private int _Count;
		private int _Kill;
		private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _Rewards = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
		private int _Score;
		/// <summary>
		/// The wire name here is the lower-case rankList, matching the property. Renaming the
		/// property leaves field number 5 unchanged, and the binary format depends only on that
		/// number.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_DAMAGE_RANK> _rankList = new System.Collections.Generic.List<PKS_ZC_DAMAGE_RANK>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Count 
		{
			get { return _Count;}
			set { _Count = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Kill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Kill 
		{
			get { return _Kill;}
			set { _Kill = value;}
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"Rewards", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> Rewards
		{
			get { return _Rewards; }
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Score", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Score 
		{
			get { return _Score;}
			set { _Score = value;}
		}
			
		[ProtoBuf.ProtoMember(5, Name=@"rankList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_DAMAGE_RANK> rankList
		{
			get { return _rankList; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
