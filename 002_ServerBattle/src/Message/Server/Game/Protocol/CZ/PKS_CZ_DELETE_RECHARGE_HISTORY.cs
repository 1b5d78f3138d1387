/*
 * Single required string, OrderId, at tag 1, written length-prefixed as UTF-8. For example "A1" is
 * written as 0A 02 41 31. Unknown fields are kept in the extension object.
 */
using System;
namespace Message.Server.Game.Protocol.CZ{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_CZ_DELETE_RECHARGE_HISTORY")]
public class PKS_CZ_DELETE_RECHARGE_HISTORY : ProtoBuf.IExtensible
{
	#region Define
        private string _OrderId;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"OrderId", DataFormat = ProtoBuf.DataFormat.Default)]
		public string OrderId 
		{
			get { return _OrderId;}
			set { _OrderId = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
