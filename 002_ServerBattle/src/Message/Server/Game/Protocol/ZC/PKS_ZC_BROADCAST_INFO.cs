/*
 * Aggregates fifteen submessages under tags 1 to 15, each of a different message type from this
 * namespace, such as attack, buffs, move and stop. Every field is a reference that starts null,
 * and every one is marked IsRequired. protobuf-net writes them in tag order, each as a
 * length-prefixed submessage, so every part that is set adds its own bytes plus a tag and a length
 * prefix.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_BROADCAST_INFO")]
public class PKS_ZC_BROADCAST_INFO : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// Fields are declared in ordinal alphabetical order of their names, and the tags follow
        /// that order. A new part needs an unused tag above 15 rather than an alphabetical slot, or
        /// existing peers would misread the later tags.
        /// </summary>
        private PKS_ZC_CHARACTER_ATTACK _attack;
		private PKS_ZC_CHARACTER_BUFFDAMAGE _buffDamage;
		private PKS_ZC_BUFFS _buffs;
		private PKS_ZC_CHARACTER_LEAVE _charLeave;
		private PKS_ZC_CHAR_SIMPLE_INFO _charSimpleInfo;
		private PKS_ZC_CHARACTER_SKILL _characterSkill;
		private PKS_ZC_DERIVE_REMOVE _deriveRemove;
		private PKS_ZC_DERIVE_SIMPLE_INFO _deriveSimpleInfo;
		private PKS_ZC_MONSTER_REMOVE _monsterRemove;
		private PKS_ZC_MONSTER_SIMPLE_INFO _monsterSimpleInfo;
		private PKS_ZC_FieldObject_MOVE _move;
		private PKS_ZC_PET_REMOVE _petRemove;
		private PKS_ZC_PET_SIMPLE_INFO _petSimpleInfo;
		private PKS_ZC_SKILL_SKILLPROCESS _skillProcess;
		private PKS_ZC_CHARACTER_STOP _stop;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Tags 1 to 15 fit in a one-byte key: tag 15 with the length-delimited wire type gives
		/// 15*8+2 = 122, which is under 128. Tag 16 would give 130 and need two bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"attack", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHARACTER_ATTACK attack 
		{
			get { return _attack;}
			set { _attack = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"buffDamage", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHARACTER_BUFFDAMAGE buffDamage 
		{
			get { return _buffDamage;}
			set { _buffDamage = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"buffs", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_BUFFS buffs 
		{
			get { return _buffs;}
			set { _buffs = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"charLeave", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHARACTER_LEAVE charLeave 
		{
			get { return _charLeave;}
			set { _charLeave = value;}
		}
			
		/// <summary>
		/// charSimpleInfo, deriveSimpleInfo, monsterSimpleInfo and petSimpleInfo are independent
		/// fields, so setting one does not clear another, and a single instance can hold several at
		/// once.
		/// </summary>
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"charSimpleInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHAR_SIMPLE_INFO charSimpleInfo 
		{
			get { return _charSimpleInfo;}
			set { _charSimpleInfo = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"characterSkill", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHARACTER_SKILL characterSkill 
		{
			get { return _characterSkill;}
			set { _characterSkill = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"deriveRemove", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_DERIVE_REMOVE deriveRemove 
		{
			get { return _deriveRemove;}
			set { _deriveRemove = value;}
		}
			
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"deriveSimpleInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_DERIVE_SIMPLE_INFO deriveSimpleInfo 
		{
			get { return _deriveSimpleInfo;}
			set { _deriveSimpleInfo = value;}
		}
			
		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"monsterRemove", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_MONSTER_REMOVE monsterRemove 
		{
			get { return _monsterRemove;}
			set { _monsterRemove = value;}
		}
			
		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"monsterSimpleInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_MONSTER_SIMPLE_INFO monsterSimpleInfo 
		{
			get { return _monsterSimpleInfo;}
			set { _monsterSimpleInfo = value;}
		}
			
		[ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"move", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_FieldObject_MOVE move 
		{
			get { return _move;}
			set { _move = value;}
		}
			
		[ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"petRemove", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_PET_REMOVE petRemove 
		{
			get { return _petRemove;}
			set { _petRemove = value;}
		}
			
		[ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"petSimpleInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_PET_SIMPLE_INFO petSimpleInfo 
		{
			get { return _petSimpleInfo;}
			set { _petSimpleInfo = value;}
		}
			
		[ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"skillProcess", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_SKILL_SKILLPROCESS skillProcess 
		{
			get { return _skillProcess;}
			set { _skillProcess = value;}
		}
			
		[ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"stop", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHARACTER_STOP stop 
		{
			get { return _stop;}
			set { _stop = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// extensionObject stays null until GetExtensionObject is asked to create it. It then holds
		/// any tags this class does not declare, such as a tag 16 sent by a peer with more fields,
		/// so those survive a read-and-write round trip.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
