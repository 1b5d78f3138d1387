/*
 * Carries two required integers, DealNum at tag 1 and InviteIndex at tag 2, in a protobuf-net
 * message whose unknown fields are kept in extensionObject.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_TAVERN_INFO")]
public class PKS_ZC_TAVERN_INFO : ProtoBuf.IExtensible
{
	#region Define
        private int _DealNum;
		private int _InviteIndex;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"DealNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int DealNum 
		{
			get { return _DealNum;}
			set { _DealNum = value;}
		}
			
		/// <summary>
		/// Both values are written even when 0, so a reader cannot tell an unset value from a real
		/// zero.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"InviteIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int InviteIndex 
		{
			get { return _InviteIndex;}
			set { _InviteIndex = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
