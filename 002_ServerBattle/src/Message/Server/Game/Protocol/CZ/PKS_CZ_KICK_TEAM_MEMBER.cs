/*
 * Holds a single kickUid that protobuf-net encodes as required field 1; unknown fields are kept in
 * the extension holder.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_KICK_TEAM_MEMBER")]
public class PKS_CZ_KICK_TEAM_MEMBER : ProtoBuf.IExtensible
{
	#region Define
        private int _kickUid;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"kickUid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int kickUid 
		{
			get { return _kickUid;}
			set { _kickUid = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		/// <summary>
		/// Passed by ref to protobuf-net through GetExtensionObject, so the library can fill it on
		/// first use.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
