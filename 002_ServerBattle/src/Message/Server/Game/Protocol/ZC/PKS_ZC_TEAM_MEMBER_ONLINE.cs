/*
 * Sends a single required uid at tag 1 (key 0x08), always written even when 0, with unrecognised
 * fields held in extensionObject. The layout is identical to PKS_ZC_TEAM_MEMBER_OFFLINE, so the
 * type alone distinguishes them.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TEAM_MEMBER_ONLINE")]
public class PKS_ZC_TEAM_MEMBER_ONLINE : ProtoBuf.IExtensible
{
	#region Define
        private int _uid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int uid 
		{
			get { return _uid;}
			set { _uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
