/*
 * Defines a protobuf-net contract carrying one required int, Level, on tag 1, with an extension
 * store for any other tags.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_GET_GROWTH_FUND")]
public class PKS_CZ_GET_GROWTH_FUND : ProtoBuf.IExtensible
{
	#region Define
        private int _Level;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Level is stored without checks and written after key 0x08. For example, 10 becomes 0x08
		/// 0x0A, and 0 is still sent because the field is required.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Level 
		{
			get { return _Level;}
			set { _Level = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
