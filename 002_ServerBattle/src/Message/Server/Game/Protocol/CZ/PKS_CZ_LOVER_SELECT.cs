/*
 * Carries one required SelectIndex int as protobuf field 1 through protobuf-net, with a holder for
 * fields not in the contract.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_LOVER_SELECT")]
public class PKS_CZ_LOVER_SELECT : ProtoBuf.IExtensible
{
	#region Define
        private int _SelectIndex;
	#endregion
		

	#region Property
			
		/// <summary>
		/// No range is enforced here, and a SelectIndex of 0 is still sent as 0x08 0x00 because the
		/// member is required.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SelectIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int SelectIndex 
		{
			get { return _SelectIndex;}
			set { _SelectIndex = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
