/*
 * Declares a protobuf-net message of six required fields: two ulong counters, two ints, a nested
 * PKS_ZC_FAMILY_DUNGEON_PC record and a bool. The nested record is written as a length-delimited
 * sub-message under tag 5, so its own tags 1 to 10 do not clash with the tags here.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_DUNGEON_LEAVE_REWARD")]
public class PKS_ZC_FAMILY_DUNGEON_LEAVE_REWARD : ProtoBuf.IExtensible
{
	#region Define
        private ulong _AccumulateDamage;
		private ulong _Damage;
		private int _DamageRank;
		private int _DeadCount;
		private PKS_ZC_FAMILY_DUNGEON_PC _Info;
		private bool _IsBreak;
	#endregion
		

	#region Property
			
		/// <summary>
		/// A ulong with TwosComplement is a plain unsigned varint. For example, 300 encodes as 0xAC
		/// 0x02 after the tag byte 0x08.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AccumulateDamage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong AccumulateDamage 
		{
			get { return _AccumulateDamage;}
			set { _AccumulateDamage = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Damage", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong Damage 
		{
			get { return _Damage;}
			set { _Damage = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"DamageRank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DamageRank 
		{
			get { return _DamageRank;}
			set { _DamageRank = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"DeadCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DeadCount 
		{
			get { return _DeadCount;}
			set { _DeadCount = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Info", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_FAMILY_DUNGEON_PC Info 
		{
			get { return _Info;}
			set { _Info = value;}
		}
			
		/// <summary>
		/// A bool is a one-byte varint. Because of IsRequired, false is still written, as tag 0x30
		/// followed by 0x00.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"IsBreak", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool IsBreak 
		{
			get { return _IsBreak;}
			set { _IsBreak = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
