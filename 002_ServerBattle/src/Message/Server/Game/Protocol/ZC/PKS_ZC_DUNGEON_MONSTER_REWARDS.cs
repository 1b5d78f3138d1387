/*
 * Wraps a list of PKS_ZC_DUNGEON_MONSTER_REWARD messages as repeated field 1, so several monster
 * reward sets travel in one message, each nesting its own reward item list.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DUNGEON_MONSTER_REWARDS")]
public class PKS_ZC_DUNGEON_MONSTER_REWARDS : ProtoBuf.IExtensible
{
	#region Define
        private readonly System.Collections.Generic.List<PKS_ZC_DUNGEON_MONSTER_REWARD> _monsterRewardList = new System.Collections.Generic.List<PKS_ZC_DUNGEON_MONSTER_REWARD>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"monsterRewardList", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_DUNGEON_MONSTER_REWARD> monsterRewardList
		{
			get { return _monsterRewardList; }
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Holds fields read from the wire whose numbers this contract does not declare;
		/// GetExtensionObject creates it lazily, only when called with createIfMissing true.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
