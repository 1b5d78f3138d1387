/*
 * Single required int, Diamond, at tag 1, encoded as a varint. For example 150 serializes as 08 96
 * 01. Unknown fields read from the wire are preserved in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_DAILY_COST_DIAMOND")]
public class PKS_CZ_DAILY_COST_DIAMOND : ProtoBuf.IExtensible
{
	#region Define
        private int _Diamond;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Diamond", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Diamond 
		{
			get { return _Diamond;}
			set { _Diamond = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
