/*
 * A protobuf-net message carrying a single required enum value, Type, under tag 1. The nested enum
 * currently defines only IDLE. Unknown fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CHANGE_STATE")]
public class PKS_CZ_CHANGE_STATE : ProtoBuf.IExtensible
{
	#region Define
        private PKS_CZ_CHANGE_STATE.CharacterState _Type;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The enum is sent as its integer value in a varint. IDLE, being 0, is still written
		/// because the field is required.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public PKS_CZ_CHANGE_STATE.CharacterState Type 
		{
			get { return _Type;}
			set { _Type = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
	#region Nested Types
		/// <summary>
		/// EnumPassthru lets integer values with no named member be read and kept as-is instead of
		/// rejected.
		/// </summary>
		[ProtoBuf.ProtoContract(Name=@"CharacterState", EnumPassthru = true)]
		public enum CharacterState
		{
			
			[ProtoBuf.ProtoEnum(Name=@"IDLE", Value=0)]
			IDLE = 0
			}
	
	#endregion
}
}
