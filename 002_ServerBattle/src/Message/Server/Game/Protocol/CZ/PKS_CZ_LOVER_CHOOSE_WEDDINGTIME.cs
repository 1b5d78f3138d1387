/*
 * Sends weddingTime as a single required string field through protobuf-net; the type does no
 * parsing or checking of that text.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_LOVER_CHOOSE_WEDDINGTIME")]
public class PKS_CZ_LOVER_CHOOSE_WEDDINGTIME : ProtoBuf.IExtensible
{
	#region Define
        private string _weddingTime;
	#endregion
		

	#region Property
			
		/// <summary>
		/// Strings are written as a length prefix plus UTF-8 bytes under tag 0x0A, so "ab" encodes
		/// as 0x0A 0x02 0x61 0x62.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"weddingTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string weddingTime 
		{
			get { return _weddingTime;}
			set { _weddingTime = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
