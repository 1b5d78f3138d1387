/*
 * Groups a captainUid, a teamID, a teamType and a repeated list of PKS_ZC_TEAM_MEMBER entries,
 * serialized by protobuf-net in tag order 1 to 4. Extra fields are kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TEAM_INFO")]
public class PKS_ZC_TEAM_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _captainUid;
		/// <summary>
		/// members has no setter; protobuf-net appends decoded entries to this list. Reading a
		/// second payload into the same instance therefore adds to the old entries rather than
		/// replacing them.
		/// </summary>
		private readonly System.Collections.Generic.List<PKS_ZC_TEAM_MEMBER> _members = new System.Collections.Generic.List<PKS_ZC_TEAM_MEMBER>();
		private int _teamID;
		private int _teamType;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captainUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int captainUid 
		{
			get { return _captainUid;}
			set { _captainUid = value;}
		}
			
		/// <summary>
		/// A repeated message field: each member is its own tag-2 entry, so zero members sends
		/// nothing and the list reads back empty.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"members", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PKS_ZC_TEAM_MEMBER> members
		{
			get { return _members; }
		}
			
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"teamID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int teamID 
		{
			get { return _teamID;}
			set { _teamID = value;}
		}
			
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
