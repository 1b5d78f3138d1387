/*
 * A protobuf-net message with a single required integer, positionid, under tag 1. It has the same
 * wire shape as the other one-field position messages, so only the type tells them apart.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_AbilityOpenSlot2And3")]
public class PKS_CZ_AbilityOpenSlot2And3 : ProtoBuf.IExtensible
{
	#region Define
        private int _positionid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The value is written even when it is 0. A negative id such as -1 would cost ten varint
		/// bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"positionid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int positionid 
		{
			get { return _positionid;}
			set { _positionid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
