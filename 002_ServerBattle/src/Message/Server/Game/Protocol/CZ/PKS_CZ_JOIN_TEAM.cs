/*
 * Packs four required values into protobuf fields 1 to 4 through protobuf-net: the bool help and
 * the ints memberUid, teamID and teamType. Because each is required, all four are written even
 * when left at false or 0.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_JOIN_TEAM")]
public class PKS_CZ_JOIN_TEAM : ProtoBuf.IExtensible
{
	#region Define
        private bool _help;
		private int _memberUid;
		private int _teamID;
		private int _teamType;
	#endregion
		

	#region Property
			
		/// <summary>
		/// A bool travels as a varint, so help set to true becomes 0x08 0x01.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"help", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool help 
		{
			get { return _help;}
			set { _help = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"memberUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int memberUid 
		{
			get { return _memberUid;}
			set { _memberUid = value;}
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"teamID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int teamID 
		{
			get { return _teamID;}
			set { _teamID = value;}
		}
			
		/// <summary>
		/// Field 4 uses the tag byte 0x20, so a teamType of 1 encodes as 0x20 0x01.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"teamType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int teamType 
		{
			get { return _teamType;}
			set { _teamType = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
