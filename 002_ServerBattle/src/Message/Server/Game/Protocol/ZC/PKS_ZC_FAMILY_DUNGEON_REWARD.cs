/*
 * Declares a protobuf-net message with three repeated PKS_ZC_REWARD_ITEM lists under tags 1 to 3
 * and one required int under tag 4. The three lists share an element type, so a reader tells them
 * apart only by tag number.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_FAMILY_DUNGEON_REWARD")]
public class PKS_ZC_FAMILY_DUNGEON_REWARD : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// All three lists are readonly and start empty. Any of them may arrive with no entries,
        /// which leaves it empty rather than null.
        /// </summary>
        private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _Damage = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
		private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _First = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
		private readonly System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> _Pass = new System.Collections.Generic.List<PKS_ZC_REWARD_ITEM>();
		private int _rank;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, Name=@"Damage", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> Damage
		{
			get { return _Damage; }
		}
			
		[ProtoBuf.ProtoMember(2, Name=@"First", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> First
		{
			get { return _First; }
		}
			
		[ProtoBuf.ProtoMember(3, Name=@"Pass", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_REWARD_ITEM> Pass
		{
			get { return _Pass; }
		}
			
		/// <summary>
		/// The rank field is written even when it is 0, since IsRequired forces default values onto
		/// the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rank 
		{
			get { return _rank;}
			set { _rank = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
