/*
 * One required int, Money, at tag 1 as a plain varint. A 0 is still sent as 08 00, and a negative
 * amount costs ten bytes on the wire. Unknown fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_DAILY_COST")]
public class PKS_CZ_DAILY_COST : ProtoBuf.IExtensible
{
	#region Define
        private int _Money;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Money", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Money 
		{
			get { return _Money;}
			set { _Money = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
