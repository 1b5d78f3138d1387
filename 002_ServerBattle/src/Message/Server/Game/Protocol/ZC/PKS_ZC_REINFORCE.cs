/*
 * Protobuf-net message pairing an item uid at tag 1 with six required int slots at tags 2 through
 * 7. The slots are separate fields, not a repeated list, so a receiver always gets all six. A
 * seventh slot would need a new member and tag.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_REINFORCE")]
public class PKS_ZC_REINFORCE : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// ItemUid is a ulong sent as a varint, so uids up to 127 take one byte and the largest
        /// take ten.
        /// </summary>
        private ulong _ItemUid;
		private int _Slot1;
		private int _Slot2;
		private int _Slot3;
		private int _Slot4;
		private int _Slot5;
		private int _Slot6;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ItemUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong ItemUid 
		{
			get { return _ItemUid;}
			set { _ItemUid = value;}
		}
			
		/// <summary>
		/// Each slot is written even at 0, so an unset slot arrives as an explicit 0 rather than a
		/// missing field.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Slot1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Slot1 
		{
			get { return _Slot1;}
			set { _Slot1 = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Slot2", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Slot2 
		{
			get { return _Slot2;}
			set { _Slot2 = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Slot3", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Slot3 
		{
			get { return _Slot3;}
			set { _Slot3 = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Slot4", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Slot4 
		{
			get { return _Slot4;}
			set { _Slot4 = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Slot5", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Slot5 
		{
			get { return _Slot5;}
			set { _Slot5 = value;}
		}
			
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"Slot6", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Slot6 
		{
			get { return _Slot6;}
			set { _Slot6 = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
