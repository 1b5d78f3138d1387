/*
 * Defines a protobuf-net contract that carries one required int, TitleId, on tag 1, plus the usual
 * extension store for unknown tags.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_EQUIP_TITLE")]
public class PKS_CZ_EQUIP_TITLE : ProtoBuf.IExtensible
{
	#region Define
        private int _TitleId;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Because the field is required, TitleId = 0 is still sent as 0x08 0x00 rather than left
		/// out.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"TitleId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int TitleId 
		{
			get { return _TitleId;}
			set { _TitleId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
