/*
 * Holds three required ints, captainCamp, kickUid and result, numbered 1 to 3 on the wire and each
 * written as a plain varint.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_KICK_TEAM_MEMBER")]
public class PKS_ZC_KICK_TEAM_MEMBER : ProtoBuf.IExtensible
{
	#region Define
        private int _captainCamp;
		private int _kickUid;
		private int _result;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captainCamp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int captainCamp 
		{
			get { return _captainCamp;}
			set { _captainCamp = value;}
		}
			
		/// <summary>
		/// kickUid is field 2, so its key byte is 0x10 ((2&lt;&lt;3)|0). On the wire, field numbers
		/// identify values, not property names.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"kickUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int kickUid 
		{
			get { return _kickUid;}
			set { _kickUid = value;}
		}
			
		/// <summary>
		/// This field is written even at 0, because of IsRequired.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result 
		{
			get { return _result;}
			set { _result = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
