/*
 * Carries a repeated list of ulong PetUids and one required ulong Uid as a protobuf-net message.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_PET_GAIN_REINFORCE_EXP")]
public class PKS_CZ_PET_GAIN_REINFORCE_EXP : ProtoBuf.IExtensible
{
	#region Define
        /// <summary>
        /// The list is readonly and its property has only a getter, so deserialization can only
        /// fill it by adding to this list, never by replacing it.
        /// </summary>
        private readonly System.Collections.Generic.List<ulong> _PetUids = new System.Collections.Generic.List<ulong>();
		private ulong _Uid;
	#endregion
		

	#region Property
			
		/// <summary>
		/// The list is neither packed nor required, so each entry gets its own 08 key: {3, 7}
		/// encodes as 08 03 08 07, and an empty list writes nothing.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"PetUids", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<ulong> PetUids
		{
			get { return _PetUids; }
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Uid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public ulong Uid 
		{
			get { return _Uid;}
			set { _Uid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
