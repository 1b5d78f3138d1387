/*
 * A protobuf-net message carrying a required integer, buff_id, under tag 1 and a required string,
 * buff_name, under tag 2. Unknown fields are preserved via the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CHARACTER_BUFF")]
public class PKS_CZ_CHARACTER_BUFF : ProtoBuf.IExtensible
{
	#region Define
        private int _buff_id;
		private string _buff_name;
	#endregion
		

	#region Property
			
		/// <summary>
		/// buff_id is a varint, while buff_name under tag 2 is length-prefixed. Both are written
		/// even when they hold 0 or an empty string.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"buff_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int buff_id 
		{
			get { return _buff_id;}
			set { _buff_id = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"buff_name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string buff_name 
		{
			get { return _buff_name;}
			set { _buff_name = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
