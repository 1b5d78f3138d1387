/*
 * Bundle message that nests seven other messages, one per property under tags 1 to 7, each of its
 * own contract type. No field is created here, so every property starts null until it is set or
 * filled by protobuf-net on reading, and each one is encoded as a length-prefixed submessage under
 * its tag.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_WELFARE")]
public class PKS_ZC_WELFARE : ProtoBuf.IExtensible
{
	#region Define
        private PKS_ZC_CHRISTMAS_SEVEN_DAILY _ChristmasSeven;
		private PKS_ZC_FIRST_SEVEN_DAILY _FirstSeven;
		private PKS_ZC_GODDESS_POOL _GoddessPool;
		private PKS_ZC_LEVEL_REWARD _Level;
		private PKS_ZC_ONLINE_REWARD _Online;
		private PKS_ZC_REDPACKET_WALL _RedPacketWall;
		private PKS_ZC_SIGNING_DAILY _Signing;
	#endregion
		

	#region Property
			
		/// <summary>
		/// If tag 1 appears twice in one payload, protobuf-net merges the second copy into the
		/// first, as protobuf does for nested messages, rather than replacing it.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ChristmasSeven", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_CHRISTMAS_SEVEN_DAILY ChristmasSeven 
		{
			get { return _ChristmasSeven;}
			set { _ChristmasSeven = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"FirstSeven", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_FIRST_SEVEN_DAILY FirstSeven 
		{
			get { return _FirstSeven;}
			set { _FirstSeven = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"GoddessPool", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_GODDESS_POOL GoddessPool 
		{
			get { return _GoddessPool;}
			set { _GoddessPool = value;}
		}
			
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Level", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_LEVEL_REWARD Level 
		{
			get { return _Level;}
			set { _Level = value;}
		}
			
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Online", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_ONLINE_REWARD Online 
		{
			get { return _Online;}
			set { _Online = value;}
		}
			
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"RedPacketWall", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_REDPACKET_WALL RedPacketWall 
		{
			get { return _RedPacketWall;}
			set { _RedPacketWall = value;}
		}
			
		/// <summary>
		/// Tags 1 to 7 fix the layout: reusing a number for a different type would make a reader
		/// decode those bytes into the wrong class.
		/// </summary>
		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"Signing", DataFormat = ProtoBuf.DataFormat.Default)]
		public PKS_ZC_SIGNING_DAILY Signing 
		{
			get { return _Signing;}
			set { _Signing = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
