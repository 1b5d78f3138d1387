/*
 * Carries one required bool, is_end_game, as protobuf field 1 through protobuf-net, and keeps
 * unknown fields for round tripping.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_LEAVE_WORLD")]
public class PKS_CZ_LEAVE_WORLD : ProtoBuf.IExtensible
{
	#region Define
        private bool _is_end_game;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Because it is required, false is still written as 0x08 0x00 rather than left out.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"is_end_game", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool is_end_game 
		{
			get { return _is_end_game;}
			set { _is_end_game = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
