/*
 * Carries a required string, EndTime, at tag 1 and a required int, Id, at tag 2. The end time is
 * passed as text without parsing, so both sides must agree on its format. Unknown fields ride
 * along in the extension store.
 */
using System;
namespace Message.Server.Game.Protocol.ZC{ 
[System.Serializable] 
[ProtoBuf.ProtoContract(Name=@"PKS_ZC_ADD_GIFT_SHOP")]
public class PKS_ZC_ADD_GIFT_SHOP : ProtoBuf.IExtensible
{
	#region Define
        private string _EndTime;
		private int _Id;
	#endregion
		

	#region Property
			
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"EndTime", DataFormat = ProtoBuf.DataFormat.Default)]
		public string EndTime 
		{
			get { return _EndTime;}
			set { _EndTime = value;}
		}
			
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int Id 
		{
			get { return _Id;}
			set { _Id = value;}
		}
	#endregion
	
	#region ExtensionObject Members

		private ProtoBuf.IExtension extensionObject;
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	#endregion
		
}
}
