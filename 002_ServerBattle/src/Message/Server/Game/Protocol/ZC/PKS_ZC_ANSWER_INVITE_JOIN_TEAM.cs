/*
 * Describes a reply to a team invitation, made of the inviter's name and level plus whether the
 * invitation was accepted, serialized by protobuf-net under field numbers 1 to 3.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ANSWER_INVITE_JOIN_TEAM")]
public class PKS_ZC_ANSWER_INVITE_JOIN_TEAM : ProtoBuf.IExtensible
{
	#region Define
        private string _inviterName;
		private int _inviterLevel;
		private bool _agree;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Strings are UTF-8 and length-prefixed on the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"inviterName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string inviterName 
		{
			get { return _inviterName;}
			set { _inviterName = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"inviterLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int inviterLevel 
		{
			get { return _inviterLevel;}
			set { _inviterLevel = value;}
		}
			
		/// <summary>
		/// A bool is written as a varint 0 or 1. Because of IsRequired, a refusal (false) is still
		/// sent rather than omitted.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"agree", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool agree 
		{
			get { return _agree;}
			set { _agree = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
