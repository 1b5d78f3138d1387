/*
 * Declares a protobuf-net message of nine required fields: three strings, two signed longs, one
 * ulong and three ints. It is the element type of the dungeons list in PKS_ZC_FAMILY_NOTIFY, where
 * each entry is written as a length-delimited sub-message. The three strings are opaque text to
 * this class; nothing here parses them.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_DUNGEON_STATE")]
public class PKS_ZC_FAMILY_DUNGEON_STATE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// AccumulateDamage is a string here, while the same name is a ulong in
        /// PKS_ZC_FAMILY_DUNGEON_LEAVE_REWARD. Copying a value between the two needs a conversion.
        /// </summary>
        private string _AccumulateDamage;
		private long _CurrentHp;
		private ulong _Damage;
		private int _DungeonId;
		private string _FirstWin;
		private long _MaxHp;
		private int _RewardState;
		private string _SingleDamage;
		private int _playerNum;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AccumulateDamage", DataFormat = ProtoBuf.DataFormat.Default)]
		public string AccumulateDamage 
		{
			get { return _AccumulateDamage;}
			set { _AccumulateDamage = value;}
		}
			
		/// <summary>
		/// CurrentHp and MaxHp are signed longs. With TwosComplement, -1 takes ten bytes, while
		/// 1000 takes two (0xE8 0x07).
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CurrentHp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public long CurrentHp 
		{
			get { return _CurrentHp;}
			set { _CurrentHp = value;}
		}
			
		/// <summary>
		/// Damage is unsigned, unlike the two HP fields, so it cannot hold a negative value.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Damage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong Damage 
		{
			get { return _Damage;}
			set { _Damage = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"DungeonId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DungeonId 
		{
			get { return _DungeonId;}
			set { _DungeonId = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"FirstWin", DataFormat = ProtoBuf.DataFormat.Default)]
		public string FirstWin 
		{
			get { return _FirstWin;}
			set { _FirstWin = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"MaxHp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public long MaxHp 
		{
			get { return _MaxHp;}
			set { _MaxHp = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"RewardState", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int RewardState 
		{
			get { return _RewardState;}
			set { _RewardState = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"SingleDamage", DataFormat = ProtoBuf.DataFormat.Default)]
		public string SingleDamage 
		{
			get { return _SingleDamage;}
			set { _SingleDamage = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"playerNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int playerNum 
		{
			get { return _playerNum;}
			set { _playerNum = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
