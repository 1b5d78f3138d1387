/*
 * A protobuf-net message carrying a required string, targetName, under tag 1 and a required
 * integer, targetType, under tag 2. Undeclared fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_CHARACTER_AUTOPATHFINDING")]
public class PKS_CZ_CHARACTER_AUTOPATHFINDING : ProtoBuf.IExtensible
{
	#region Define
        private string _targetName;
		private int _targetType;
	#endregion
		

	#region Property
			
		/// <summary>
		/// targetName is written as length-prefixed UTF-8. A three-letter ASCII name therefore
		/// takes five bytes: the tag, the length, and three characters.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string targetName 
		{
			get { return _targetName;}
			set { _targetName = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"targetType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int targetType 
		{
			get { return _targetType;}
			set { _targetType = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
