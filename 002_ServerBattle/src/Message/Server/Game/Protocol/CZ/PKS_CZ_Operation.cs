/*
 * Holds a single required integer, operationNum, as a protobuf-net message; serializing always
 * emits field 1.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_Operation")]
public class PKS_CZ_Operation : ProtoBuf.IExtensible
{
	#region Define
        private int _operationNum;
	#endregion
		

	#region Property
			
		/// <summary>
		/// operationNum = 300 needs two varint bytes, 08 AC 02, because 300 is above the one-byte
		/// limit of 127.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"operationNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int operationNum 
		{
			get { return _operationNum;}
			set { _operationNum = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
