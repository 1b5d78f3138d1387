/*
 * Defines a protobuf-net message with three repeated fields: DungeonStates of PKS_ZC_DUNGEON_STATE
 * at tag 1, and two lists of the nested AreaRewardInfo at tags 2 and 3. AreaRewardInfo is itself a
 * small message of two required ints, areaId and step. The same type serves both eliteAreaReward
 * and normalAreaReward, so only the tag tells the two lists apart.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_DUNGEONSTATES")]
public class PKS_ZC_DUNGEONSTATES : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// All three lists are readonly and created up front, so none is ever null. An empty list
        /// writes nothing and reads back as empty.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_DUNGEON_STATE> _DungeonStates = new System.Collections.Generic.List<PKS_ZC_DUNGEON_STATE>();
		private readonly System.Collections.Generic.List<PKS_ZC_DUNGEONSTATES.AreaRewardInfo> _eliteAreaReward = new System.Collections.Generic.List<PKS_ZC_DUNGEONSTATES.AreaRewardInfo>();
		private readonly System.Collections.Generic.List<PKS_ZC_DUNGEONSTATES.AreaRewardInfo> _normalAreaReward = new System.Collections.Generic.List<PKS_ZC_DUNGEONSTATES.AreaRewardInfo>();
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"DungeonStates", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_DUNGEON_STATE> DungeonStates
		{
			get { return _DungeonStates; }
		}
			
		/// <summary>
		/// eliteAreaReward and normalAreaReward share one element type, so swapping tags 2 and 3
		/// would silently move entries between the lists instead of failing.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"eliteAreaReward", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_DUNGEONSTATES.AreaRewardInfo> eliteAreaReward
		{
			get { return _eliteAreaReward; }
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"normalAreaReward", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_DUNGEONSTATES.AreaRewardInfo> normalAreaReward
		{
			get { return _normalAreaReward; }
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// This nested contract has its own extension store, so unknown fields inside each entry
		/// are kept separately from those of the outer message.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"AreaRewardInfo")]
		public class AreaRewardInfo : ProtoBuf.IExtensible
		{
			#region Define
		        private int _areaId;
				private int _step;
			#endregion
				

			#region Property
					
				[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"areaId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int areaId 
				{
					get { return _areaId;}
					set { _areaId = value;}
				}
					
				[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"step", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
				public int step 
				{
					get { return _step;}
					set { _step = value;}
				}
			#endregion
			
			#region ExtensionObject Members

				private ProtoBuf.IExtension extensionObject;
				
				ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

			#endregion
				
		}
	
	#endregion
}
}
